using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;

// Answers the script's CallAjax: runs the lookup query ("filter $columns $where $key$order", the typed text in place
// of RequestLetter) and returns its rows. Only a query that a page gave one of its boxes in this session is run.
public class GenericAjaxList : IHttpHandler, IRequiresSessionState
{
    /// <summary>
    /// Holds no per-request state, so one instance may serve many requests.
    /// </summary>
    public bool IsReusable { get { return true; } }

    // Keeps a box's lookup query, as the page writes it into the box's script (quotes escaped), for this session.
    public static string Allow(string query)
    {
        HashSet<string> allowed = (HashSet<string>)HttpContext.Current.Session["GenericAjaxList"] ?? new HashSet<string>();
        // Kept with the script escaping undone, so it equals the text the script posts back as
        // "q".
        allowed.Add(query.Replace("\\'", "'"));
        HttpContext.Current.Session["GenericAjaxList"] = allowed;
        return query;
    }

    public void ProcessRequest(HttpContext context)
    {
        HashSet<string> allowed = (HashSet<string>)context.Session["GenericAjaxList"];
        // The posted query must match a kept one exactly, before the typed text is put in.
        if (allowed == null || !allowed.Contains(context.Request.Form["q"]))
        {
            context.Response.StatusCode = 403;
            return;
        }
        // Quotes in the typed text are doubled so it stays inside the filter's quoted literal.
        string[] parts = context.Request.Form["q"].Replace("RequestLetter", context.Request.Form["t"].Replace("'", "''")).Split('$');
        string sql = "select " + parts[1].Trim() + " from " + parts[0].Trim();
        // The where part is joined with "and", so the filter must carry its own where clause.
        if (parts[2].Trim() != "") sql += " and " + parts[2].Trim();
        if (parts[4].Trim() != "") sql += " order by " + parts[4].Trim();
        List<string[]> rows = new List<string[]>();
        foreach (DataRow row in new GenericMethod().GetDataTable(sql).Rows)
            rows.Add(System.Array.ConvertAll(row.ItemArray, value => value.ToString()));
        context.Response.ContentType = "application/json";
        context.Response.Write(new JavaScriptSerializer().Serialize(rows));
    }
}
