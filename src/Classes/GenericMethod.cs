using System.Configuration;
using System.Data;
using System.Web;

// Page start-up chores and plain queries shared by the back office's pages.
public class GenericMethod
{
    public enum WhichCall { procedure, GeneralPre_Initializer, PageLevel_DropDown_DataBind }

    // procedure: the listed session keys are cleared, so that a first load starts clean. The other calls act on
    // the listed names too, and the pages pass none.
    public void PageInitializer(WhichCall whichCall, string[] names)
    {
        if (whichCall == WhichCall.procedure && names != null)
            foreach (string name in names)
                HttpContext.Current.Session.Remove(name);
    }

    public DataTable GetDataTable(string sql)
    {
        return new DBEngine(ConfigurationManager.AppSettings["DBConnectionDefault"]).GetDataTable(sql);
    }

    // The branch lookup query ("filter $columns $where $key$order") over the branches of the user's hierarchy,
    // its quotes escaped for a script string, allowed for the lookup.
    public string GetALLBranch(string branchHierarchy)
    {
        // branchHierarchy goes into "in (...)" as written, so it must be a comma-separated id
        // list.
        string filter = "tbl_master_branch where branch_id in (" + branchHierarchy + ") and branch_description Like '%RequestLetter%'";
        string columns = "distinct top 10 ltrim(rtrim(branch_description)) as BranchName,branch_id";
        // "filter $columns $ $$" splits on '$' into five parts, with where, key and order empty.
        return GenericAjaxList.Allow((filter + " $" + columns + " $ $$").Replace("'", "\\'"));
    }
}
