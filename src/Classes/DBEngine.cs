/*
 * Runs SQL text against SQL Server, each call filling a new DataTable through its own adapter and
 * the stored connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;

// Reads the back office's SQL Server database.
public class DBEngine
{
    readonly string connectionString;

    public DBEngine(string connectionString)
    {
        this.connectionString = connectionString;
    }

    public DataTable GetDataTable(string table, string fields, string where)
    {
        // A null where drops the clause, so ("T", "a,b", null) gives "select a,b from T".
        return GetDataTable("select " + fields + " from " + table + (where == null ? "" : " where " + where));
    }

    public DataTable GetDataTable(string sql)
    {
        DataTable dt = new DataTable();
        using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connectionString))
        {
            adapter.Fill(dt);
        }
        return dt;
    }

    public DateTime GetDate()
    {
        // The date comes from the database server's clock, as the first cell of a one-row result.
        return Convert.ToDateTime(GetDataTable("select getdate()").Rows[0][0]);
    }
}
