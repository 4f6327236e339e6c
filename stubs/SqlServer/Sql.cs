// Stand-in for SQL Server: in-memory tables and the part of T-SQL that the KRA pages send (CREATE TABLE, INSERT,
// and SELECT with the expressions and conditions they use). Anything else is answered with an error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

public enum Kind { Text, Int, Date }

public class SqlError(string message) : Exception(message);

public class Column { public string Name = ""; public Kind Kind; public bool Identity; }

public class Table
{
    public string Name = "";
    public List<Column> Columns = new();
    public List<object?[]> Rows = new();
    public int NextIdentity = 1;
}

public class Result
{
    public List<string> Names = new();
    public List<Kind> Kinds = new();
    public List<object?[]> Rows = new();

    public Result(params string[] names) { Names.AddRange(names); Kinds.AddRange(names.Select(_ => Kind.Text)); }
}

// The values of one row (of every table in the FROM list) and the row of the query around it.
class Env(Dictionary<string, object?> values, Env? outer)
{
    public readonly Dictionary<string, object?> Values = values;
    readonly Env? outer = outer;

    public object? Get(string name)
    {
        // The table prefix is dropped, so a.Name and b.Name read the same value, whereas SQL
        // Server resolves a qualified name to that table's column.
        string column = name.Contains('.') ? name[(name.LastIndexOf('.') + 1)..] : name;
        for (Env? env = this; env != null; env = env.outer)
            if (env.Values.TryGetValue(column, out object? value)) return value;
        throw new SqlError("Invalid column name '" + column + "'.");
    }
}

delegate object? Expr(Env env);

public class Database
{
    readonly Dictionary<string, Table> tables = new(StringComparer.OrdinalIgnoreCase);
    List<string> tokens = new();
    int pos;

    public List<Result> Execute(string sql)
    {
        lock (this)
        {
            tokens = Tokenize(sql);
            pos = 0;
            List<Result> results = new();
            while (pos < tokens.Count)
            {
                if (Accept(";")) continue;
                if (Accept("create")) CreateTable();
                else if (Accept("insert")) InsertValues();
                else if (Peek("select")) { Func<Env?, Result> select = ParseSelect(); results.Add(select(null)); }
                else throw new SqlError("Incorrect syntax near '" + tokens[pos] + "'.");
            }
            return results;
        }
    }

    public Table Table(string name) =>
        tables.TryGetValue(name, out Table? table) ? table : throw new SqlError("Invalid object name '" + name + "'.");

    // Inserts a row (missing columns are NULL) and returns its identity value.
    public int Insert(string tableName, Dictionary<string, object?> values)
    {
        lock (this)
        {
            Table table = Table(tableName);
            object?[] row = new object?[table.Columns.Count];
            int identity = 0;
            for (int i = 0; i < row.Length; i++)
            {
                Column column = table.Columns[i];
                // A value given for an identity column is silently dropped and the next identity
                // is used instead, whereas SQL Server rejects it while IDENTITY_INSERT is off.
                if (column.Identity) row[i] = identity = table.NextIdentity++;
                else if (values.TryGetValue(column.Name, out object? value)) row[i] = ToKind(value, column.Kind);
            }
            foreach (string name in values.Keys)
                if (!table.Columns.Any(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    throw new SqlError("Invalid column name '" + name + "'.");
            table.Rows.Add(row);
            return identity;
        }
    }

    static object? ToKind(object? value, Kind kind)
    {
        // Blank text becomes NULL for int and date columns, whereas SQL Server converts '' to 0
        // and to 1900-01-01.
        if (value == null || (kind != Kind.Text && value is string s && s.Trim() == "")) return null;
        return kind switch
        {
            Kind.Int => Convert.ToInt32(value, CultureInfo.InvariantCulture),
            Kind.Date => value is DateTime d ? d : ParseDate(value.ToString()!),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture),
        };
    }

    public static DateTime ParseDate(string text) =>
        DateTime.TryParseExact(text.Trim(), new[] { "MM-dd-yyyy", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "MM/dd/yyyy HH:mm:ss", "MM/dd/yyyy" },
            CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)
        || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date
        : throw new SqlError("Conversion failed when converting date and/or time from character string.");

    void CreateTable()
    {
        Expect("table");
        Table table = new() { Name = Name() };
        Expect("(");
        do
        {
            Column column = new() { Name = Name() };
            string type = tokens[pos++].ToLowerInvariant();
            column.Kind = type.Contains("int") || type == "bit" ? Kind.Int : type.Contains("date") ? Kind.Date : Kind.Text;
            // Everything after the type except IDENTITY is skipped, so lengths, NOT NULL, keys and
            // defaults are not enforced, unlike SQL Server.
            for (int depth = 0; depth > 0 || !(Peek(",") || Peek(")")); pos++)
            {
                if (Peek("(")) depth++;
                if (Peek(")")) depth--;
                if (Peek("identity")) column.Identity = true;
            }
            table.Columns.Add(column);
        } while (Accept(","));
        Expect(")");
        // A table with an existing name is replaced, whereas SQL Server reports that the object
        // already exists.
        tables[table.Name] = table;
    }

    void InsertValues()
    {
        Accept("into");
        string name = Name();
        List<string> columns = new();
        Expect("(");
        do columns.Add(Name()); while (Accept(","));
        Expect(")");
        Expect("values");
        do
        {
            Expect("(");
            Dictionary<string, object?> values = new(StringComparer.OrdinalIgnoreCase);
            foreach (string column in columns)
            {
                if (values.Count > 0) Expect(",");
                values[column] = ParseExpr()(new Env(new(), null));
            }
            Expect(")");
            Insert(name, values);
        } while (Accept(","));
    }

    Func<Env?, Result> ParseSelect()
    {
        Expect("select");
        bool distinct = Accept("distinct");
        int top = Accept("top") ? int.Parse(tokens[pos++]) : int.MaxValue;
        List<(Expr expr, string name)> items = new();
        do
        {
            int start = pos;
            Expr expr = ParseExpr();
            string name = pos == start + 1 && IsName(tokens[start]) ? tokens[start] : "";
            if (Accept("as") || (pos < tokens.Count && IsName(tokens[pos]) && !IsKeyword(tokens[pos]))) name = Name();
            items.Add((expr, name.Contains('.') ? name[(name.LastIndexOf('.') + 1)..] : name));
        } while (Accept(","));
        List<string> from = new();
        if (Accept("from")) do from.Add(Name()); while (Accept(","));
        Expr? where = Accept("where") ? ParseExpr() : null;
        List<(Expr expr, bool desc)> order = new();
        if (Accept("order"))
        {
            Expect("by");
            do
            {
                Expr expr = ParseExpr();
                bool desc = Accept("desc");
                if (!desc) Accept("asc");
                order.Add((expr, desc));
            } while (Accept(","));
        }

        return outer =>
        {
            IEnumerable<Dictionary<string, object?>> rows = new[] { new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase) };
            foreach (string tableName in from)
            {
                Table table = Table(tableName);
                rows = rows.SelectMany(left => table.Rows.Select(row =>
                {
                    Dictionary<string, object?> joined = new(left, StringComparer.OrdinalIgnoreCase);
                    // When two tables in FROM share a column name, the later table's value wins,
                    // whereas SQL Server reports an ambiguous column name.
                    for (int i = 0; i < row.Length; i++) joined[table.Columns[i].Name] = row[i];
                    return joined;
                })).ToList();
            }
            List<(object?[] values, object?[] keys)> output = new();
            foreach (Dictionary<string, object?> row in rows)
            {
                Env env = new(row, outer);
                if (where != null && !True(where(env))) continue;
                object?[] values = items.Select(item => item.expr(env)).ToArray();
                Dictionary<string, object?> named = new(row, StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < items.Count; i++) if (items[i].name != "") named[items[i].name] = values[i];
                Env orderEnv = new(named, outer);
                output.Add((values, order.Select(o => o.expr(orderEnv)).ToArray()));
            }
            if (distinct)
                output = output.GroupBy(o => string.Join("\u0001", o.values.Select(v => v == null ? "\u0002" : Text(v).ToUpperInvariant().TrimEnd())))
                    .Select(g => g.First()).ToList();
            for (int k = order.Count - 1; k >= 0; k--)
            {
                int key = k;
                bool desc = order[k].desc;
                output = output.OrderBy(o => o.keys[key], Comparer<object?>.Create((a, b) => desc ? Compare(b, a) : Compare(a, b))).ToList();
            }
            Result result = new(items.Select(i => i.name).ToArray());
            result.Rows.AddRange(output.Take(top).Select(o => o.values));
            for (int i = 0; i < items.Count; i++)
            {
                // A column's type comes from its first non-NULL value, so an int column holding
                // only NULLs is reported as text, whereas SQL Server takes the type from the
                // column's definition.
                object? sample = result.Rows.Select(r => r[i]).FirstOrDefault(v => v != null);
                result.Kinds[i] = sample is int ? Kind.Int : sample is DateTime ? Kind.Date : Kind.Text;
            }
            return result;
        };
    }

    static readonly string[] Keywords = { "from", "where", "order", "and", "or", "not", "like", "is", "in", "as", "asc", "desc", "by" };
    static bool IsKeyword(string token) => Keywords.Contains(token.ToLowerInvariant());
    static bool IsName(string token) => char.IsLetter(token[0]) || token[0] == '_' || token[0] == '@' || token[0] == '[';

    Expr ParseExpr()
    {
        Expr left = ParseAnd();
        while (Accept("or")) { Expr a = left, b = ParseAnd(); left = env => True(a(env)) || True(b(env)); }
        return left;
    }

    Expr ParseAnd()
    {
        Expr left = ParseNot();
        while (Accept("and")) { Expr a = left, b = ParseNot(); left = env => True(a(env)) && True(b(env)); }
        return left;
    }

    Expr ParseNot()
    {
        // A comparison with NULL is false here, so NOT turns it into true and keeps the row; in
        // SQL Server that comparison is unknown, NOT leaves it unknown and the row is left out.
        if (Accept("not")) { Expr a = ParseNot(); return env => !True(a(env)); }
        return ParseComparison();
    }

    Expr ParseComparison()
    {
        Expr left = ParseAdditive();
        if (Accept("is"))
        {
            bool not = Accept("not");
            Expect("null");
            return env => (left(env) == null) != not;
        }
        bool negate = Accept("not");
        if (Accept("like"))
        {
            Expr pattern = ParseAdditive();
            return env =>
            {
                object? value = left(env), p = pattern(env);
                if (value == null || p == null) return false;
                // Only % and _ act as wildcards; bracket sets are matched literally and ESCAPE is
                // not parsed, unlike SQL Server.
                string regex = "^" + Regex.Escape(Text(p)).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(Text(value), regex, RegexOptions.IgnoreCase | RegexOptions.Singleline) != negate;
            };
        }
        if (Accept("in"))
        {
            Expect("(");
            List<Expr> list = new();
            do list.Add(ParseAdditive()); while (Accept(","));
            Expect(")");
            return env => { object? value = left(env); return value != null && list.Any(e => Compare(value, e(env)) == 0) != negate; };
        }
        foreach (string op in new[] { "=", "<>", "!=", "<=", ">=", "<", ">" })
            if (Accept(op))
            {
                Expr right = ParseAdditive();
                return env =>
                {
                    object? a = left(env), b = right(env);
                    if (a == null || b == null) return false;
                    int c = Compare(a, b);
                    return op switch { "=" => c == 0, "<>" or "!=" => c != 0, "<=" => c <= 0, ">=" => c >= 0, "<" => c < 0, _ => c > 0 };
                };
            }
        return left;
    }

    Expr ParseAdditive()
    {
        Expr left = ParsePrimary();
        while (Peek("+") || Peek("-"))
        {
            bool plus = tokens[pos++] == "+";
            Expr a = left, b = ParsePrimary();
            left = env =>
            {
                object? x = a(env), y = b(env);
                if (x == null || y == null) return null;
                // An int plus text concatenates here, and so does a date plus a number, whereas
                // SQL Server converts the text to int and adds, or adds days to the date.
                if (x is int i && y is int j) return plus ? i + j : i - j;
                if (!plus) throw new SqlError("Operand data type varchar is invalid for subtract operator.");
                return Text(x) + Text(y);
            };
        }
        return left;
    }

    Expr ParsePrimary()
    {
        if (pos >= tokens.Count) throw new SqlError("Incorrect syntax near the end of the statement.");
        string token = tokens[pos];
        if (token == "(")
        {
            pos++;
            if (Peek("select"))
            {
                Func<Env?, Result> sub = ParseSelect();
                Expect(")");
                // Only the first row's first column is taken, whereas SQL Server raises an error
                // when a subquery used as a value returns more than one row.
                return env => { Result r = sub(env); return r.Rows.Count == 0 ? null : r.Rows[0][0]; };
            }
            Expr inner = ParseExpr();
            Expect(")");
            return inner;
        }
        pos++;
        if (token.StartsWith('\'')) { string s = token[1..^1].Replace("''", "'"); return _ => s; }
        if (char.IsDigit(token[0])) { int n = int.Parse(token, CultureInfo.InvariantCulture); return _ => n; }
        if (token == "-") { Expr a = ParsePrimary(); return env => -(int)a(env)!; }
        if (token.Equals("null", StringComparison.OrdinalIgnoreCase)) return _ => null;
        if (!IsName(token) || IsKeyword(token)) throw new SqlError("Incorrect syntax near '" + token + "'.");
        if (!Accept("(")) { string name = token.Trim('[', ']'); return env => env.Get(name); }
        string function = token.ToLowerInvariant();
        if (function == "convert")
        {
            string type = tokens[pos++].ToLowerInvariant();
            if (Accept("(")) { pos++; Expect(")"); }
            Expect(",");
            Expr value = ParseExpr();
            int style = Accept(",") ? int.Parse(tokens[pos++]) : 0;
            Expect(")");
            return env =>
            {
                object? v = value(env);
                if (v == null) return null;
                if (type.Contains("int")) return Convert.ToInt32(Text(v).Trim(), CultureInfo.InvariantCulture);
                if (type.Contains("date")) return v is DateTime ? v : ParseDate(Text(v));
                // Only style 105 changes the output here; SQL Server applies its other styles too.
                return v is DateTime d && style == 105 ? d.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) : Text(v);
            };
        }
        List<Expr> args = new();
        if (!Peek(")")) do args.Add(ParseExpr()); while (Accept(","));
        Expect(")");
        return function switch
        {
            "getdate" => _ => DateTime.Now,
            "isnull" => env => args[0](env) ?? args[1](env),
            "ltrim" => env => args[0](env) is object v ? Text(v).TrimStart(' ') : null,
            "rtrim" => env => args[0](env) is object v ? Text(v).TrimEnd(' ') : null,
            "upper" => env => args[0](env) is object v ? Text(v).ToUpperInvariant() : null,
            _ => throw new SqlError("'" + token + "' is not a recognized built-in function name."),
        };
    }

    static bool True(object? value) => value is bool b && b;

    public static string Text(object value) => value switch
    {
        DateTime d => d.ToString("MMM d yyyy h:mmtt", CultureInfo.InvariantCulture),
        _ => Convert.ToString(value, CultureInfo.InvariantCulture)!,
    };

    // SQL Server's comparison: numbers as numbers, dates as dates, text without case and trailing spaces.
    static int Compare(object? a, object? b)
    {
        if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
        if (a is int || b is int)
        {
            if (int.TryParse(Text(a).Trim(), out int x) && int.TryParse(Text(b).Trim(), out int y)) return x.CompareTo(y);
            throw new SqlError("Conversion failed when converting the varchar value to data type int.");
        }
        if (a is DateTime || b is DateTime)
            return (a is DateTime da ? da : ParseDate(Text(a))).CompareTo(b is DateTime db ? db : ParseDate(Text(b)));
        return string.Compare(Text(a).TrimEnd(' '), Text(b).TrimEnd(' '), StringComparison.OrdinalIgnoreCase);
    }

    bool Peek(string word) => pos < tokens.Count && tokens[pos].Equals(word, StringComparison.OrdinalIgnoreCase);

    bool Accept(string word)
    {
        if (!Peek(word)) return false;
        pos++;
        return true;
    }

    void Expect(string word)
    {
        if (!Accept(word)) throw new SqlError("Incorrect syntax near '" + (pos < tokens.Count ? tokens[pos] : word) + "'.");
    }

    string Name()
    {
        if (pos >= tokens.Count || !IsName(tokens[pos]) || IsKeyword(tokens[pos])) throw new SqlError("Incorrect syntax near '" + (pos < tokens.Count ? tokens[pos] : "") + "'.");
        return tokens[pos++].Replace("[", "").Replace("]", "");
    }

    static List<string> Tokenize(string sql)
    {
        List<string> tokens = new();
        for (int i = 0; i < sql.Length;)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { while (i < sql.Length && sql[i] != '\n') i++; continue; }
            int start = i;
            if (c == 'N' && i + 1 < sql.Length && sql[i + 1] == '\'') { i++; start = i; c = '\''; }
            if (c == '\'')
            {
                for (i++; i < sql.Length; i++)
                    if (sql[i] == '\'') { if (i + 1 < sql.Length && sql[i + 1] == '\'') i++; else break; }
                if (i >= sql.Length) throw new SqlError("Unclosed quotation mark after the character string.");
                i++;
            }
            else if (c == '[') i = sql.IndexOf(']', i) + 1;
            else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#')
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '.')) i++;
            else if ((c == '<' || c == '>' || c == '!') && i + 1 < sql.Length && (sql[i + 1] == '=' || sql[i + 1] == '>')) i += 2;
            else i++;
            tokens.Add(sql[start..i]);
        }
        return tokens;
    }
}
