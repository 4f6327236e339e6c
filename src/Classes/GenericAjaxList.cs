using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;

// Answers the script's CallAjax: runs the lookup query ("filter $columns $where $key$order", the typed text in place
// of RequestLetter) and returns its rows.
public class GenericAjaxList : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        string[] parts = context.Request.Form["q"].Replace("RequestLetter", context.Request.Form["t"].Replace("'", "''")).Split('$');
        string sql = "select " + parts[1].Trim() + " from " + parts[0].Trim();
        if (parts[2].Trim() != "") sql += " and " + parts[2].Trim();
        if (parts[4].Trim() != "") sql += " order by " + parts[4].Trim();
        List<string[]> rows = new List<string[]>();
        foreach (DataRow row in new GenericMethod().GetDataTable(sql).Rows)
            rows.Add(System.Array.ConvertAll(row.ItemArray, value => value.ToString()));
        context.Response.ContentType = "application/json";
        context.Response.Write(new JavaScriptSerializer().Serialize(rows));
    }
}
