/*
 * Handles the edit-form and delete events of the partner grid GvCHRecord, whose rows are kept in a
 * saved XML file rather than in the database. Both handlers build the same file path from AppliNo,
 * CompanyID and _EntryProfileType, and both find the target row by its RowID. Editing fills the
 * form's combo boxes from master tables through DBEngine, then restores the saved row's choices by
 * their display text. Deleting removes the row from the file and rebinds the grid. Results reach
 * client script through the JSProperties flags cpStateOthrShow and cpAfterRowDeleted.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DevExpress.Web.ASPxEditors;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Database access for every lookup below, opened on the connection string stored under
    /// DBConnectionDefault in the app settings.
    /// </summary>
    DBEngine oDBEngine = new DBEngine(ConfigurationManager.AppSettings["DBConnectionDefault"]);
    AspxHelper oAspxHelper = new AspxHelper();
    GenericMethod oGenericMethod = new GenericMethod();
    GenericXML oGenericXML = new GenericXML();

    protected void GvCHRecord_HtmlEditFormCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditFormEventArgs e)
    {
        // Cleared first so a stale value from an earlier callback does not reach the client; it is
        // set again to 'T' or 'F' near the end.
        this.GvCHRecord.JSProperties["cpStateOthrShow"] = null;
        ASPxTextBox txtCHAddress1 = (DevExpress.Web.ASPxEditors.ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHAddress1E");

        ASPxTextBox txtCHAddress2 = (DevExpress.Web.ASPxEditors.ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHAddress2E");

        ASPxTextBox txtCHAddress3 = (DevExpress.Web.ASPxEditors.ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHAddress3E");

        ASPxComboBox ComboCHCityE = (DevExpress.Web.ASPxEditors.ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboCHCityE");

        ASPxComboBox ComboCHStateE = (DevExpress.Web.ASPxEditors.ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboCHStateE");

        ASPxComboBox ComboCHCountryE = (DevExpress.Web.ASPxEditors.ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboCHCountryE");

        ASPxComboBox ComboPEP = (DevExpress.Web.ASPxEditors.ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboPEP");

        ASPxComboBox ComboRelWthapliE = (DevExpress.Web.ASPxEditors.ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboRelWthapliE");

        ASPxComboBox ComboCHIPVConTypeE = (DevExpress.Web.ASPxEditors.ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboCHIPVConTypeE");

        TextBox TxtCHIPVbyE = (TextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHIPVbyE");

        ASPxDateEdit dtipvdateE = (DevExpress.Web.ASPxEditors.ASPxDateEdit)GvCHRecord.FindEditFormTemplateControl("CHIpvDtE");

        ASPxTextBox txtStateCHOthrE = (DevExpress.Web.ASPxEditors.ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtStateCHOthrE");

        int RowIndex;
        // The grid gives only a visible index, so the editing row's RowID is read and matched
        // against the file rows below.
        string RowID = GvCHRecord.GetRowValues(GvCHRecord.EditingRowVisibleIndex, "RowID").ToString();
        KraXMLPath = "../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Saved";
        // RowIndex stays 0 when no RowID matches, so the form then shows the first saved row; if
        // RowIDs repeat, the last match wins.
        RowIndex = 0;
        DataSet dsPartner = oGenericXML.ReadXml(KraXMLPath);
        for (int i = 0; i < dsPartner.Tables[0].Rows.Count; i++)
        {

            if (dsPartner.Tables[0]
                .Rows[i]["RowID"].ToString() == RowID)
            {
                RowIndex = i;
            }
        }
        #region
        string whereConditionAjax = "tbl_master_contact where cnt_contactType = 'SB' and (cnt_firstName Like '%RequestLetter%')";
        string fieldAjax = @"distinct top 10 Ltrim(Rtrim(isnull(cnt_firstName,'')))+' '+Ltrim(Rtrim(isnull(cnt_middleName,'')))+' '+ Ltrim(Rtrim(isnull(cnt_lastName,''))) Name,'Partner~'+"
                        + @"isnull((select deg_designation from tbl_master_designation where deg_id=cnt_designation),'')+'~'+cnt_internalId Designation,"
                            + @"cnt_contactType,cnt_firstName,cnt_middleName,cnt_lastName";
        string branchID = "";
        string segID = "";
        string btnID = "";
        // Joins five parts with '$' separators, and the branch, button and segment parts are
        // empty: with where text W and fields F the result is "W $F $ $$".
        string whereConditionSeg = whereConditionAjax + " $" + fieldAjax + " $" + branchID + " $" + btnID + "$" + segID;

        // Single quotes get a backslash because the string is embedded in a single-quoted
        // JavaScript argument of onkeyup; an unescaped quote from the SQL text would end that
        // literal early.
        whereConditionSeg = whereConditionSeg.Replace("'", @"\'");
        TxtCHIPVbyE.Attributes.Add("onkeyup", "CallAjax(this,'GenericAjaxList',event,'" + GenericAjaxList.Allow(whereConditionSeg) + "')");

        // Only contact types with prefix EM, SB, BO or RA are offered; each item shows the type
        // name and holds the prefix as its value.
        DataTable dtist = oDBEngine.GetDataTable("tbl_master_contactType", "cnttpy_contactType,cnt_prefix", "cnt_prefix ='EM' or cnt_prefix ='SB' or cnt_prefix ='BO' or cnt_prefix ='RA'");

        oAspxHelper.Bind_Combo(ComboCHIPVConTypeE, dtist, "cnttpy_contactType", "cnt_prefix", 0);

        DataTable dtct = oDBEngine.GetDataTable("tbl_master_city", "city_name,city_id", null);
        oAspxHelper.Bind_Combo(ComboCHCityE, dtct, "city_name", "city_id", 0);

        DataTable dts = oDBEngine.GetDataTable("tbl_master_state", "state,id", null);

        oAspxHelper.Bind_Combo(ComboCHStateE, dts, "state", "id", 0);
        // Added after binding, so 'Others' comes last; its value 99 is the marker tested below to
        // show the free-text state box.
        ComboCHStateE.Items.Add(new DevExpress.Web.ASPxEditors.ListEditItem("Others", "99"));

        DataTable dtc = oDBEngine.GetDataTable("tbl_master_country", "cou_country,cou_id", null);

        oAspxHelper.Bind_Combo(ComboCHCountryE, dtc, "cou_country", "cou_id", 0);

        DataTable dtr = oDBEngine.GetDataTable("tbl_master_profession", "pro_id,pro_professionName", null);

        oAspxHelper.Bind_Combo(ComboRelWthapliE, dtr, "pro_professionName", "pro_id", 0);
        // Inserted at index 0 so 'Select', with value 0, heads the list as the no-choice entry.
        ComboRelWthapliE.Items.Insert(0, new DevExpress.Web.ASPxEditors.ListEditItem("Select", "0"));


        DataTable dtp = oDBEngine.GetDataTable("Master_PoliticalConnection", "PoliticalConnection_Description,PoliticalConnection_ID", null);

        oAspxHelper.Bind_Combo(ComboPEP, dtp, "PoliticalConnection_Description", "PoliticalConnection_ID", 0);


        // Saved choices are restored from the row's *Text columns by display text, not by id, and
        // the state Value check below depends on that text selecting a matching item.
        string selectedcountry = dsPartner.Tables[0].Rows[RowIndex]["CountryText"].ToString();
        ComboCHCountryE.Text = selectedcountry;
        string selectedstate = dsPartner.Tables[0].Rows[RowIndex]["StateText"].ToString();
        ComboCHStateE.Text = selectedstate;

        string selectedcity = dsPartner.Tables[0].Rows[RowIndex]["CityText"].ToString();
        ComboCHCityE.Text = selectedcity;

        string selectedprofession = dsPartner.Tables[0].Rows[RowIndex]["RelText"].ToString();
        ComboRelWthapliE.Text = selectedprofession;

        string selectedpep = dsPartner.Tables[0].Rows[RowIndex]["PepText"].ToString();
        ComboPEP.Text = selectedpep;

        string selectedipvcontacttype = dsPartner.Tables[0].Rows[RowIndex]["IPVContactTypeText"].ToString();
        ComboCHIPVConTypeE.Text = selectedipvcontacttype;

        // A saved state that resolves to value 99 sends 'T' so the client shows the other-state
        // box; any other value sends 'F'.
        if (Convert.ToString(ComboCHStateE.Value) == "99")
        {
            this.GvCHRecord.JSProperties["cpStateOthrShow"] = 'T';
        }
        else if (Convert.ToString(ComboCHStateE.Value) != "99")
        {
            this.GvCHRecord.JSProperties["cpStateOthrShow"] = 'F';
        }

        // Only filled address boxes are switched to black text; empty ones keep their current
        // color.
        if (txtCHAddress1.Text != "")
            txtCHAddress1.ForeColor = System.Drawing.Color.Black;

        if (txtCHAddress2.Text != "")
            txtCHAddress2.ForeColor = System.Drawing.Color.Black;

        if (txtCHAddress3.Text != "")
            txtCHAddress3.ForeColor = System.Drawing.Color.Black;


        // An empty saved IPV date falls back to the date from oDBEngine.GetDate(); otherwise the
        // stored string must parse as a date, or Convert.ToDateTime throws.
        if (dsPartner.Tables[0].Rows[RowIndex]["IPVDate"].ToString() == "")
        {
            dtipvdateE.Date = oDBEngine.GetDate();
        }
        else
        {
            dtipvdateE.Date = Convert.ToDateTime(dsPartner.Tables[0].Rows[RowIndex]["IPVDate"].ToString());
        }
        #endregion
    }
    /// <summary>
    /// Deletes a partner row from the saved XML file instead of from the grid's data source;
    /// nothing happens when that file is absent.
    /// </summary>
    protected void GvCHRecord_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        string KeyValue = e.Keys["RowID"].ToString();

        KraXMLPath = "../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Saved";
        if (File.Exists(Server.MapPath(KraXMLPath)))
        {
            this.GvCHRecord.JSProperties["cpAfterRowDeleted"] = null;
            DataSet objds = new DataSet();
            // Loaded before the file is changed, so this in-memory copy still holds the deleted
            // row, and the row count tested below is the count from before the delete.
            objds.ReadXml(Server.MapPath(KraXMLPath));
            DataTable table = objds.Tables[0];
            DataColumn[] keys = new DataColumn[1];
            keys[0] = objds.Tables[0].Columns["RowID"];
            // RowID is made the primary key so that Rows.Find can look the row up by that key.
            table.PrimaryKey = keys;
            DataRow foundRow = objds.Tables[0].Rows.Find(e.Keys["RowID"]);
            oGenericXML.Delete_Row_XML(KraXMLPath, KeyValue);
            // Cancelling stops the grid from running its own delete, because the row was already
            // removed from the file.
            e.Cancel = true;
            // When the file is missing after the delete call, the else branch only sends 'D' to
            // the client and leaves the grid unbound.
            if (File.Exists(Server.MapPath(KraXMLPath)))
            {
                if (objds.Tables[0].Rows.Count > 0)
                {
                    // Rebinds the grid from the file and sends 'D' so that client script can react
                    // to the finished delete.
                    oGenericXML.BindXmlWithGridView(GvCHRecord, KraXMLPath);
                    this.GvCHRecord.JSProperties["cpAfterRowDeleted"] = "D";
                }
                else
                {
                    // With no rows in the loaded copy, the grid is bound through BindGrid and no
                    // 'D' flag is sent.
                    oAspxHelper.BindGrid(GvCHRecord);
                }
                objds.Dispose();
                objds.Clear();
            }
            else
            {
                this.GvCHRecord.JSProperties["cpAfterRowDeleted"] = "D";
            }
        }
    }
}
