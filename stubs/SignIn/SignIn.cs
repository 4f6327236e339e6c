// Stand-in for the back office's sign-in (not rebuilt): a form that fills the session that the pages read, then
// returns to the page that sent the user here.
using System.Web;
using System.Web.SessionState;

public class SignIn : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        string returnUrl = context.Request["ReturnUrl"] ?? "KRA/KraVerification.aspx";
        int userID;
        if (context.Request.HttpMethod == "POST" && int.TryParse(context.Request.Form["UserID"], out userID))
        {
            context.Session["UserID"] = userID.ToString();
            context.Session["userCompanyHierarchy"] = context.Request.Form["userCompanyHierarchy"];
            context.Session["userbranchHierarchy"] = context.Request.Form["userbranchHierarchy"];
            context.Response.Redirect(returnUrl);
            return;
        }
        context.Response.ContentType = "text/html";
        context.Response.Write("<html><body><h3>Sign in (stand-in)</h3><form method=\"post\">"
            + "<input type=\"hidden\" name=\"ReturnUrl\" value=\"" + HttpUtility.HtmlAttributeEncode(returnUrl) + "\" />"
            + "User id (a number) <input name=\"UserID\" value=\"1\" /><br />"
            + "Company hierarchy <input name=\"userCompanyHierarchy\" value=\"'COM0001'\" /><br />"
            + "Branch hierarchy <input name=\"userbranchHierarchy\" value=\"1,2\" /><br />"
            + "<input type=\"submit\" value=\"Sign in\" /></form></body></html>");
    }
}
