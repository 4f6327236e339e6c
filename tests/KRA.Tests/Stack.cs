// The test harness: brings up the pages with the start command, signs in through the sign-in stand-in, and drives
// the pages over HTTP the way their script does (GET, and ASP.NET client callbacks with the form's fields).
using System.Diagnostics;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace KRA.Tests;

/// <summary>
/// Every class marked [Collection("Stack")] shares one Stack: xUnit builds it before the first test
/// of the collection, disposes it after the last, and does not run that collection's tests in
/// parallel with each other.
/// </summary>
[CollectionDefinition("Stack")]
public class StackCollection : ICollectionFixture<Stack> { }

public sealed class Stack : IDisposable
{
    public const string Url = "http://127.0.0.1:18080";
    /// <summary>
    /// Five levels above the test output folder, so the path works from wherever the test binaries
    /// are built.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
    readonly Process run;

    public Stack()
    {
        // Removing the record, log and document folders before start-up means no test sees records
        // or moved files left over from an earlier run.
        foreach (string folder in new[] { "src/KRA/KRADoc", "src/KRA/KRALog", "src/Documents" })
            if (Directory.Exists(Path.Combine(Root, folder))) Directory.Delete(Path.Combine(Root, folder), true);
        ProcessStartInfo start = new("bash", "run.sh") { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["PORT"] = "18080";
        run = Process.Start(start)!;
        // Output and error are redirected, so they are read asynchronously and discarded;
        // otherwise a full pipe could stall the started process.
        run.OutputDataReceived += (_, _) => { };
        run.ErrorDataReceived += (_, _) => { };
        run.BeginOutputReadLine();
        run.BeginErrorReadLine();
        using HttpClient http = new();
        for (DateTime until = DateTime.Now.AddMinutes(5); ; Thread.Sleep(500))
        {
            try
            {
                // Before the server listens, the request fails, and .Result wraps that failure in
                // an AggregateException, which is swallowed so polling continues.
                if (http.GetAsync(Url + "/SignIn.axd").Result.IsSuccessStatusCode) break;
            }
            catch (AggregateException) { }
            // Gives up once the deadline passes or the started process has ended, instead of
            // waiting out the full five minutes.
            if (DateTime.Now > until || run.HasExited) throw new Exception("The start command did not serve the pages.");
        }
    }

    /// <summary>
    /// Kill(true) ends the whole process tree, so whatever the script started stops with it.
    /// </summary>
    public void Dispose() => run.Kill(true);
}

/// <summary>
/// Html is the callback's returned markup; Cp maps each property of the answer's "cp" object to its
/// text, with a JSON null kept as null.
/// </summary>
public record Answer(string Html, Dictionary<string, string?> Cp);

public class Browser
{
    /// <summary>
    /// Each Browser has its own cookie container, so a session from SignIn belongs to that instance
    /// only, and a new Browser starts signed out.
    /// </summary>
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Stack.Url), Timeout = TimeSpan.FromMinutes(3) };
    /// <summary>
    /// The values a post-back would send: replaced by Get and merged into by Callback.
    /// </summary>
    public Dictionary<string, string> Form = new();
    public string Page = "";
    /// <summary>
    /// The URL of the last Get; callbacks are posted back to it.
    /// </summary>
    string path = "";

    public Browser SignIn(string user = "1", string companies = "'COM0001'")
    {
        Post("/SignIn.axd", new() { ["UserID"] = user, ["userCompanyHierarchy"] = companies, ["userbranchHierarchy"] = "1,2", ["ReturnUrl"] = "/SignIn.axd" });
        return this;
    }

    // The registration form on a record, as the verification page opens it.
    public static Browser Open(string appliNo, string entry, string client = "I")
    {
        Browser browser = new Browser().SignIn();
        // Maker and checker entries ("M" or "C") are opened as Double and any other entry as
        // Single; e.g. Open("V4A", "F") gets
        // /KRA/RegistrationForm.aspx?flid=Single_V4A_COM0001_F&clt=I&frm=FV4A.
        browser.Get($"/KRA/RegistrationForm.aspx?flid={(entry is "M" or "C" ? "Double" : "Single")}_{appliNo}_COM0001_{entry}&clt={client}&frm=F{appliNo}");
        return browser;
    }

    public string Get(string url)
    {
        HttpResponseMessage response = http.GetAsync(url).Result;
        Page = response.Content.ReadAsStringAsync().Result;
        // The page body is the assertion message, so a server error shows its text in the failing
        // test.
        Assert.True(response.IsSuccessStatusCode, Page);
        path = url;
        Form = Fields(Page);
        return Page;
    }

    /// <summary>
    /// Returns the body without checking the status code; callers that care assert on the content.
    /// </summary>
    public string Post(string url, Dictionary<string, string> values) =>
        http.PostAsync(url, new FormUrlEncodedContent(values)).Result.Content.ReadAsStringAsync().Result;

    // A control's PerformCallback: the form's current fields, the control's id and the argument; a value typed into an
    // input that WebForm_InitCallback skips is not sent. The answer's fields replace those the control held, as the
    // script puts the new content in place.
    public Answer Callback(string target, string argument, params (string Name, string Value)[] values)
    {
        foreach ((string name, string value) in values)
        {
            // The pattern needs a space before name= and double quotes; an input without a type
            // attribute is treated as text.
            Match input = Regex.Match(Page, $"<input\\b[^>]* name=\"{Regex.Escape(name)}\"[^>]*>");
            Match type = Regex.Match(input.Value, "type=\"([^\"]*)\"");
            // A name with no matching input (a select, a textarea or a field not on the page) is
            // still set.
            if (!input.Success || Collected(type.Success ? type.Groups[1].Value : "text")) Form[name] = value;
        }
        // The form is copied, so __CALLBACKID and __CALLBACKPARAM never stay in Form for later
        // posts.
        string answer = Post(path, new(Form) { ["__CALLBACKID"] = target, ["__CALLBACKPARAM"] = argument });
        // A good answer is "0|" followed by JSON; anything else fails the test with the whole
        // answer shown.
        Assert.True(answer.StartsWith("0|"), answer);
        JsonElement json = JsonDocument.Parse(answer[2..]).RootElement;
        string html = json.GetProperty("html").GetString()!;
        // Radio and checkbox names in the new markup are removed first, so one left unchecked does
        // not keep its old value; Fields puts back only the checked ones.
        foreach (Match radio in Regex.Matches(html, "type=\"(?:radio|checkbox)\" name=\"([^\"]+)\"")) Form.Remove(radio.Groups[1].Value);
        foreach (var field in Fields(html)) Form[field.Key] = field.Value;
        return new(html, json.GetProperty("cp").EnumerateObject().ToDictionary(p => p.Name, p => p.Value.ValueKind == JsonValueKind.Null ? null : p.Value.ToString()));
    }

    /// <summary>
    /// Parses field values out of markup with regular expressions; a name seen twice keeps its last
    /// value.
    /// </summary>
    public static Dictionary<string, string> Fields(string html)
    {
        Dictionary<string, string> fields = new();
        foreach (Match tag in Regex.Matches(html, "<(input|select|textarea)\\b([^>]*)>"))
        {
            // Only double-quoted attributes are read, and their values are HTML-decoded here.
            Dictionary<string, string> a = Regex.Matches(tag.Groups[2].Value, "(\\w+)=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // A tag without a name attribute is never sent, so it is skipped.
            if (!a.TryGetValue("name", out string? name)) continue;
            string rest = html[(tag.Index + tag.Length)..];
            if (tag.Groups[1].Value == "select")
            {
                // Only options before the first closing select tag after this tag belong to this
                // select.
                string[] options = Regex.Matches(rest[..rest.IndexOf("</select>")], "<option([^>]*)>").Select(m => m.Groups[1].Value).ToArray();
                // The first option whose attributes contain "selected", otherwise the first
                // option, as a browser shows it; a select with no options gives no field.
                string? chosen = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null) fields[name] = WebUtility.HtmlDecode(Regex.Match(chosen, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            else if (tag.Groups[1].Value == "textarea")
                fields[name] = WebUtility.HtmlDecode(rest[..rest.IndexOf("</textarea>")]);
            else if (Collected(a.GetValueOrDefault("type", "text")) && (a.GetValueOrDefault("type") is not ("radio" or "checkbox") || a.ContainsKey("checked")))
                fields[name] = a.GetValueOrDefault("value", "");
        }
        return fields;
    }

    // The input types WebForm_InitCallback sends (checkboxes and radios when checked); it skips every other type.
    static bool Collected(string type) => type is "text" or "hidden" or "password" or "radio" or "checkbox";
}

// KRA record files as the entry pages leave them (DESIGN.md, "Record files").
public static class Records
{
    /// <summary>
    /// The folder the entry pages read records from and write them to.
    /// </summary>
    public static readonly string Doc = Path.Combine(Stack.Root, "src/KRA/KRADoc");
    /// <summary>
    /// Month-day-year with dashes, the date form the records use.
    /// </summary>
    public static readonly string Today = DateTime.Now.ToString("MM-dd-yyyy");

    // The record's fields in the order WriteIntoXML writes them.
    static readonly string[] Order = Regex.Matches(Regex.Match(File.ReadAllText(Path.Combine(Stack.Root,
        "src/KRA/RegistrationForm.WriteIntoXML.aspx.cs")), "string\\[\\] fields = new string\\[\\]\\{(.*?)\\};", RegexOptions.Singleline).Value, "\"(\\w+)\"")
        .Select(m => m.Groups[1].Value).ToArray();

    static readonly Dictionary<string, string> Defaults = new()
    {
        ["ClientSource"] = "S", ["ClientType"] = "I", ["CompanyID"] = "COM0001", ["ApplicatnDt"] = Today, ["Identitys"] = "Y",
        ["FName"] = "Ravi", ["LName"] = "Kumar", ["DOB"] = "01-15-1980", ["DateOfInCorp"] = "01-01-2000", ["PlaceOfInCorp"] = "1",
        ["Nationality"] = "01", ["Status"] = "1", ["NRIStatusPrf"] = "0", ["PanExmptPrf"] = "0", ["IdPrf"] = "1", ["PanNo"] = "ABCDE1234F",
        ["Addresses"] = "Y", ["Adrs1"] = "12 Park Street", ["Pin"] = "700016", ["Country"] = "1", ["State"] = "2", ["City"] = "1",
        ["AddressPrf"] = "1", ["AddressPrfValidDt"] = "12-10-2030", ["AdrsSame"] = "Y", ["PAddressPrfValidDt"] = "12-10-2030",
        ["OtherDetails"] = "Y", ["GrsAnlIncm"] = "1", ["NetWrthDt"] = Today, ["Occupation"] = "1", ["PEP"] = "4", ["IPVDt"] = Today,
        ["IPVContactType"] = "EM", ["IPVDoneby"] = "EMA0000001", ["EntryType"] = "ADD", ["IsDocVerified"] = "1",
        ["IsDocVerifiedContactPerson"] = "1", ["CreatedBy"] = "1", ["VerifyUser"] = "1", ["BranchName"] = "Kolkata Main", ["BranchID"] = "1",
        ["CommencemntDt"] = "01-01-2000", ["KYCMain_JDAddressFlag"] = "1", ["Master_KYCMain_AccountHolderTypeFlag"] = "0",
        ["Master_KYCMain_AccountHolderType"] = "0", ["KYCMain_AccountType"] = "0",
    };

    /// <summary>
    /// Each row becomes a node element under NewDataSet with RowID counting from 1, then its fields
    /// in the given order; the file is saved under Doc with the name as given, without an
    /// extension.
    /// </summary>
    static void Write(string name, string node, IEnumerable<IEnumerable<(string, string)>> rows) =>
        new XElement("NewDataSet", rows.Select((row, i) => new XElement(node, new XElement("RowID", i + 1), row.Select(f => new XElement(f.Item1, f.Item2)))))
            .Save(Path.Combine(Doc, name));

    public static void Kra(string appliNo, string entry, params (string Field, string Value)[] values)
    {
        // The values passed in are applied after these keys, so a test can replace FormNo, as the
        // V5B record does.
        Dictionary<string, string> record = new(Defaults) { ["ApplicatnNo"] = appliNo, ["FormNo"] = "F" + appliNo, ["EntryProfileStatus"] = entry };
        foreach ((string field, string value) in values) record[field] = value;
        // Every field in Order is written, and one with no value is written empty; the file name
        // always says COM0001, even when CompanyID is overridden.
        Write($"KRA_{appliNo}_COM0001_{entry}_Saved", "KRA", new[] { Order.Select(f => (f, record.GetValueOrDefault(f, ""))) });
    }

    // Document records of these types, and the documents themselves in KRADoc/<appliNo><entry>/.
    public static void Docs(string appliNo, string entry, params int[] types)
    {
        // E.g. Docs("V4A", "F", 2) writes V4AF/doc2.pdf and a record whose source is
        // "V4AF~V4AF/doc2.pdf".
        string folder = appliNo + entry;
        Directory.CreateDirectory(Path.Combine(Doc, folder));
        foreach (int type in types) File.WriteAllText(Path.Combine(Doc, folder, $"doc{type}.pdf"), "document " + type);
        Write($"KRADocRecords_{appliNo}_COM0001_{entry}", "KRADocRecord", types.Select(type => new[]
        {
            ("doc_contactId", ""), ("doc_documentTypeId", type.ToString()), ("doc_documentName", $"doc{type}.pdf"),
            ("doc_source", $"{folder}~{folder}/doc{type}.pdf"), ("ApplicableFor", type == 5 ? "ContactPerson" : "Customer/Client"),
        }));
    }

    /// <summary>
    /// One partner record per name, all with the same PAN, address and IPV details.
    /// </summary>
    public static void Partners(string appliNo, string entry, params string[] names) =>
        Write($"KRAPartnerRecords_{appliNo}_COM0001_{entry}_Saved", "KRARecord", names.Select(name => new[]
        {
            ("Name", name), ("DinUid", ""), ("PAN", "PQRST1234A"), ("Address1", "1 Lake Road"), ("Address2", ""), ("Address3", ""), ("PIN", "700029"),
            ("Country", "1"), ("State", "2"), ("City", "1"), ("OPhone", ""), ("RPhone", ""), ("Mobile", "9830000000"), ("Email", ""),
            ("RelationshipApli", "3"), ("PeP", "4"), ("IPVDoneBy", "EMA0000001"), ("IPVDate", Records.Today), ("RelationWithBroker", ""),
            ("EntryType", "ADD"), ("StateOther", ""), ("IPVContactType", "EM"), ("CountryText", "India"), ("StateText", "West Bengal"),
            ("CityText", "Kolkata"), ("PepText", "Not Applicable"), ("RelText", "Director"), ("IPVContactTypeText", "Employee"), ("IPVDoneByText", "Amit Sen"),
        }));

    public static XElement[] Read(string name, string node = "KRA") => XElement.Load(Path.Combine(Doc, name)).Elements(node).ToArray();

    /// <summary>
    /// The named element of the first record, or "" when that element is absent.
    /// </summary>
    public static string Field(string name, string field) => (string?)Read(name)[0].Element(field) ?? "";
}
