/*
 * Lists client KRA records awaiting verification in a grid and verifies a chosen record by moving
 * its data and attached documents from loose XML files into the database and the document store.
 * For a listing, SetProperties gathers the date range, the company hierarchy and the merged
 * contents of the saved or in-progress XML files in the KRADoc folder, and GetRecords passes them
 * to the KraVerification stored procedure; the result is bound to GvVerified. Grid callbacks carry
 * '~'-separated commands that reload the list, echo record details back to the browser through
 * JSProperties, or start verification. Verification runs in a set order: save the main record,
 * save any partner records, save the attached documents, copy them into ../Documents, then move
 * every processed file into the KRALog folders. The P_ properties are shared state that
 * SetProperties or AddVerifyData must fill before each GetRecords call.
 */
using System;
using System.Web;
using System.Data;

using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxPopupControl;
using System.IO;
using System.Configuration;



public partial class KRA_KraVerification : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Helper objects are created where they are used, and each request gets a new page instance,
    /// so these fields carry no state between requests.
    /// </summary>
    DBEngine oDBEngine;
    GenericMethod oGenericMethod;
    GenericXML oGenericXML;
    GenericStoreProcedure oGenericStoreProcedure;
    AspxHelper oAspxHelper;
    /// <summary>
    /// Holds the last DataSet returned by GetRecords. AddVerifyData and DocSaveDB_Backup_Process
    /// declare a local dsData that hides this field.
    /// </summary>
    DataSet dsData;

    /// <summary>
    /// Set from callback token 3 after trimming. "I" and "N" decide whether partner records and
    /// partner-document flags must also pass before a form is saved.
    /// </summary>
    private string VerifyClientType = null;

    #region "Class Implementation"

    /// <summary>
    /// A relative virtual path, resolved through Server.MapPath on each use. It is the source
    /// folder for every file lookup, read, copy and move during verification.
    /// </summary>
    string xmlPath = @"../KRA/KRADoc";
    /// <summary>
    /// These properties are the inputs GetRecords turns into stored-procedure parameters. Nothing
    /// resets them between calls, so each caller must set all of them before calling GetRecords.
    /// </summary>
    public string P_StrXmlData { get; set; }
    public string P_DateFrom { get; set; }
    public string P_DateTo { get; set; }
    public string P_CallFor { get; set; }
    public string P_CallBy { get; set; }
    public string P_ApplCmpID { get; set; }
    public string P_Company { get; set; }
    public string P_ParentPartnerID { get; set; }

    /// <summary>
    /// Prepares the properties for a list request. Callers override P_CallBy afterwards to pick
    /// single or double listing. Session["userCompanyHierarchy"] must be present, otherwise
    /// ToString throws.
    /// </summary>
    protected void SetProperties()
    {
        P_CallFor = "Record";
        P_CallBy = string.Empty;
        // Only the date part goes to the procedure, in year-month-day order. An empty picker value
        // converts to DateTime.MinValue rather than throwing.
        P_DateFrom = Convert.ToDateTime(DtFrom.Value).ToString("yyyy-MM-dd");
        P_DateTo = Convert.ToDateTime(DtTo.Value).ToString("yyyy-MM-dd");
        P_Company = Session["userCompanyHierarchy"].ToString();
        P_ApplCmpID = string.Empty;
        // The folder is read again on every call, so the list reflects the files on disk at the
        // moment of the callback.
        P_StrXmlData = GetKraSavedXmlFilesData();
        P_ParentPartnerID = "0";
    }


    #endregion "Class Implementation"

    /// <summary>
    /// Runs the two GenericMethod initializer calls on the first request only. Postbacks and
    /// callbacks skip them.
    /// </summary>
    protected void Page_PreInit(Object sender, EventArgs e)
    {
        if (!IsPostBack) // Request for the Page first time, Not PostBack
        {
            string[] strArr = null;
            oGenericMethod = new GenericMethod();
            oGenericMethod.PageInitializer(GenericMethod.WhichCall.GeneralPre_Initializer, strArr);
            oGenericMethod.PageInitializer(GenericMethod.WhichCall.PageLevel_DropDown_DataBind, strArr);
        }
	}

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering the SignOff script does not stop the request. The rest of Page_Load still
        // runs on the server without a user id.
        if (HttpContext.Current.Session["userid"] == null)
        {
            Page.ClientScript.RegisterStartupScript(GetType(), "SighOff", "<script>SignOff();</script>");
        }
        // Registered on every request, including postbacks.
        Page.ClientScript.RegisterStartupScript(GetType(), "heightL", "<script>height();</script>");
        if (!IsPostBack)
        {
            Page.ClientScript.RegisterStartupScript(GetType(), "PageLoad", "<script>Page_Load();</script>");
            // On the first request both pickers default to the same day, taken from the database's
            // clock through DBEngine.GetDate rather than the web server's.
            oDBEngine = new DBEngine(ConfigurationManager.AppSettings["DBConnectionDefault"]);
            DateTime CurDate = oDBEngine.GetDate();
            DtFrom.Value = CurDate;
            DtTo.Value = CurDate;
        }


        // The grid is rebound on every request, including postbacks and callbacks. GetRecords uses
        // whatever values the P_ properties hold at this point, because SetProperties is not
        // called here.
        oAspxHelper = new AspxHelper();

        // A null result, a result with no tables, and a first table with no rows all bind the grid
        // with no DataSet.
        dsData = GetRecords();
        if (dsData != null)
        {
            if (dsData.Tables.Count > 0)
            {
                if (dsData.Tables[0].Rows.Count > 0)
                {
                    oAspxHelper.BindGrid(GvVerified, dsData);
                }
                else
                {
                    oAspxHelper.BindGrid(GvVerified);
                }

            }
            else
            {
                oAspxHelper.BindGrid(GvVerified);
            }
        }
        else
        {
            oAspxHelper.BindGrid(GvVerified);
        }



    }


    /// <summary>
    /// e.Parameters is split on '~' and token 0 selects the action. For example,
    /// "SingleVerifyDetail~A~B~I" returns cpApplCmpID "A_B" and cpClientType "I" to the client.
    /// Each action indexes fixed token positions, so a command with fewer tokens throws
    /// IndexOutOfRangeException.
    /// </summary>
    protected void GvVerified_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
    {
        // Clears the flags so the client-side handler does not act on values left from an earlier
        // callback. cpFormNo is not cleared here.
        GvVerified.JSProperties["cpSingleVerifyDetail"] = null;
        GvVerified.JSProperties["cpDoubleVerifyDetail"] = null;
        GvVerified.JSProperties["cpMatchStatus"] = null;
        GvVerified.JSProperties["cpApplCmpID"] = null;
        GvVerified.JSProperties["cpClientType"] = null;
        GvVerified.JSProperties["cpAfterVerify"] = null;

        string strSplitCommand = e.Parameters;
        string FormetedAction;
        FormetedAction = strSplitCommand.Split('~')[0];
        oAspxHelper = new AspxHelper();


        #region "Show from GridView Data"

        if (FormetedAction == "ShowData")
        {
            // Any value other than "SingleVerification" is handled as the double-verification
            // list.
            string WhichVerifyType = e.Parameters.Split('~')[1];
            if (WhichVerifyType == "SingleVerification")
            {
                SetProperties();
                P_CallBy = "SingleVerifyList";
                dsData = GetRecords();
                // The match-status column is shown only in the double-verification list.
                GvVerified.Columns["MatchStatus"].Visible = false;
                oAspxHelper.BindGrid(GvVerified, dsData);
            }
            else
            {
                SetProperties();
                P_CallBy = "DoubleVerifyList";
                dsData = GetRecords();
                GvVerified.Columns["MatchStatus"].Visible = true;
                oAspxHelper.BindGrid(GvVerified, dsData);
            }
        }

        #endregion "Show from GridView Data"


        #region "Get Details from GridView Data and Return to aspx.cs"

        if (FormetedAction == "SingleVerifyDetail")
        {
            // Tokens 1 and 2 joined by an underscore make the identifier that GetXmlFileName later
            // searches for inside file names.
            GvVerified.JSProperties["cpApplCmpID"] = e.Parameters.Split('~')[1] + "_" + e.Parameters.Split('~')[2];
            GvVerified.JSProperties["cpClientType"] = e.Parameters.Split('~')[3];
            GvVerified.JSProperties["cpSingleVerifyDetail"] = "Y";
        }

        if (FormetedAction == "DoubleVerifyDetail")
        {
            GvVerified.JSProperties["cpApplCmpID"] = e.Parameters.Split('~')[1] + "_" + e.Parameters.Split('~')[2];
            GvVerified.JSProperties["cpClientType"] = e.Parameters.Split('~')[3];
            // The double-detail command needs six tokens. Token 5 comes back to the client as
            // cpFormNo.
            GvVerified.JSProperties["cpMatchStatus"] = e.Parameters.Split('~')[4];
            GvVerified.JSProperties["cpFormNo"] = e.Parameters.Split('~')[5];
            GvVerified.JSProperties["cpDoubleVerifyDetail"] = "Y";
        }


        #endregion "Get Details from GridView Data and Return to aspx.cs"




        #region "Form Verify Process"

        if (FormetedAction == "SingleFormVerify")
        {
            string SelfFileName = null;
            P_ApplCmpID = e.Parameters.Split('~')[1] + "_" + e.Parameters.Split('~')[2];
            VerifyClientType = e.Parameters.Split('~')[3].Trim();
            // Returns only a file name, or an empty string when nothing matches. With an empty
            // name the existence check inside the verify method tests the folder path, finds no
            // file and saves nothing, but cpAfterVerify is still set below.
            SelfFileName = GetXmlFileName("Main", P_ApplCmpID, "SingleVerifyType");

            string EntryRecordType = string.Empty;
            // The entry type is taken from the file name: "_F_" gives "F" and anything else gives
            // "P". It becomes the suffix of the KRADocRecords file that DocSaveDB_Backup_Process
            // opens.
            if (SelfFileName.Contains("_F_"))
            {
                EntryRecordType = "F";
            }
            else
            {
                EntryRecordType = "P";
            }

            KraRecord_DocCheck_DataSave_DocMove_FilesBackup(SelfFileName, P_ApplCmpID, VerifyClientType, EntryRecordType);
            GvVerified.JSProperties["cpAfterVerify"] = "T";
        }

        if (FormetedAction == "DoubleFormVerify")
        {
            string SelfFileName = null;

            P_ApplCmpID = e.Parameters.Split('~')[1] + "_" + e.Parameters.Split('~')[2];
            VerifyClientType = e.Parameters.Split('~')[3].Trim();
            SelfFileName = GetXmlFileName("Main", P_ApplCmpID, "DoubleVerifyType");

            string EntryRecordType = string.Empty;
            // Only "_C_" sets a type here. Because GetXmlFileName with "DoubleVerifyType" returns
            // only names containing "_C_", any non-empty result gives "C".
            if (SelfFileName.Contains("_C_"))
            {
                EntryRecordType = "C";
            }

            KraRecord_DocCheck_DataSave_DocMove_FilesBackup(SelfFileName, P_ApplCmpID, VerifyClientType, EntryRecordType);
            GvVerified.JSProperties["cpAfterVerify"] = "T";
        }

        #endregion "Form Verify Process"
    }

    /// <summary>
    /// After trimming, only "I" gives "Individual". Every other value, including an empty string,
    /// gives "Non-Individual".
    /// </summary>
    protected string GetClientCat(string clientCat)
    {
        string callStrReturn = string.Empty;
        if (clientCat.Trim() == "I")
        {
            callStrReturn = "Individual";
        }
        else
        {
            callStrReturn = "Non-Individual";
        }
        return callStrReturn;
    }

    /// <summary>
    /// Partner documents apply only to category "N". Then flag "1" returns plain text, and any
    /// other flag returns an HTML tooltip link asking the user to verify through the Edit link.
    /// </summary>
    protected string GetPartnerDocVerify(string clienttCat, string verifyPartnerDoc)
    {
        string callStrReturn = string.Empty;
        if (clienttCat.Trim() == "N")
        {
            if (verifyPartnerDoc == "1")
            {
                callStrReturn = "Complete";
            }
            else
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">InComplete<span>Please Click Edit Link To Verify Attached Partner Document(s).</span></a>";
            }
        }
        else
        {
            callStrReturn = "<span style=\"color: #ccc\">Not Applicable</span>";
        }
        return callStrReturn;
    }

    /// <summary>
    /// Returns the plain word "Verify" only when the match status is "Matched" or "Single" and the
    /// document flags equal "1". Individuals need DocVerified only; other categories also need
    /// DocVerifiedContactPerson. Every other combination returns an HTML tooltip naming the checks
    /// that failed. For example, an individual with "UnMatched" and DocVerified "0" reaches the
    /// last branch. Any match status other than the three named values also ends in the final
    /// branch of its category.
    /// </summary>
    protected string GetVerifyStatus(string MatchStat, string ClientCat, string DocVerified, string DocVerifiedContactPerson)
    {
        string callStrReturn = string.Empty;
        if (ClientCat.Trim() == "I")
        {
            if (MatchStat.Trim() == "Matched" || MatchStat.Trim() == "Single")
            {
                if (DocVerified.Trim() == "1")
                {
                    callStrReturn = "Verify";
                    return callStrReturn;
                }
            }
            if (MatchStat.Trim() == "Single" && DocVerified.Trim() != "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Check If Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "Matched" && DocVerified.Trim() != "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Check If Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "UnMatched" && DocVerified.Trim() == "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Entered Data Not Matched.</span></a>";
            }
            else
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Entered Data Not Matched And Check If Documents Is Verified.</span></a>";
            }
        }
        else
        {
            // For example, ("Matched", "1", "0") fails here and then matches the branch that asks
            // for partner documents to be checked.
            if (MatchStat.Trim() == "Matched" || MatchStat.Trim() == "Single")
            {
                if (DocVerified.Trim() == "1" && DocVerifiedContactPerson.Trim() == "1")
                {
                    callStrReturn = "Verify";
                    return callStrReturn;
                }
            }

            if (MatchStat.Trim() == "Single" && DocVerified.Trim() == "1" && DocVerifiedContactPerson.Trim() != "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Check If Partner Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "Single" && DocVerified.Trim() != "1" && DocVerifiedContactPerson.Trim() == "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Check If Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "Single" && DocVerified.Trim() != "1" && DocVerifiedContactPerson.Trim() != "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Check If Documents And Partner Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "Matched" && DocVerified.Trim() == "1" && DocVerifiedContactPerson.Trim() != "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Check If Partner Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "Matched" && DocVerified.Trim() != "1" && DocVerifiedContactPerson.Trim() == "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Check If Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "Matched" && DocVerified.Trim() != "1" && DocVerifiedContactPerson.Trim() != "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Check If Documents And Partner Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "UnMatched" && DocVerified.Trim() == "1" && DocVerifiedContactPerson.Trim() != "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Entered Data Not Matched And Check If Partner Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "UnMatched" && DocVerified.Trim() != "1" && DocVerifiedContactPerson.Trim() == "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Entered Data Not Matched And Check If Documents Is Verified.</span></a>";
            }
            else if (MatchStat.Trim() == "UnMatched" && DocVerified.Trim() == "1" && DocVerifiedContactPerson.Trim() == "1")
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Entered Data Not Matched.</span></a>";
            }
            else
            {
                callStrReturn = "<a href=\"javascript:void(0);\" class='tip' style=\"color:#BF6A15\">Not Verify<span>Entered Data Not Matched And Check If Documents and Partner Documents Is Verified.</span></a>";
            }
        }

        return callStrReturn;
    }

    /// <summary>
    /// Builds nine parameter strings in the form name|dbtype|size|value|direction, which the
    /// stored-procedure helper receives. Enum values concatenate as their member names, so the
    /// first entry reads "CallFor|VarChar|30|Record|In" for a list request. Values are inserted as
    /// they are, so a null property becomes an empty field. FormNo and KraXMLMakerPartner are
    /// always sent empty. The result is returned and also stored in the dsData field.
    /// </summary>
    protected DataSet GetRecords()
    {
        string[] strValue = new string[9];
        strValue[0] = "CallFor" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|30|" + P_CallFor + "|" + GenericStoreProcedure.ParamType.In;
        strValue[1] = "CallBy" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|100|" + P_CallBy + "|" + GenericStoreProcedure.ParamType.In;
        strValue[2] = "FromDate" + "|" + GenericStoreProcedure.ParamDBType.DateTime + "|30|" + P_DateFrom + "|" + GenericStoreProcedure.ParamType.In;
        strValue[3] = "ToDate" + "|" + GenericStoreProcedure.ParamDBType.DateTime + "|30|" + P_DateTo + "|" + GenericStoreProcedure.ParamType.In;
        strValue[4] = "FormNo" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|16|" + string.Empty + "|" + GenericStoreProcedure.ParamType.In;
        // Size -1 is passed for the company and the two XML parameters; the others have fixed
        // sizes.
        strValue[5] = "Company" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|-1|" + P_Company + "|" + GenericStoreProcedure.ParamType.In;
        strValue[6] = "KraXML" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|-1|" + P_StrXmlData + "|" + GenericStoreProcedure.ParamType.In;
        strValue[7] = "KraXMLMakerPartner" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|-1|" + string.Empty + "|" + GenericStoreProcedure.ParamType.In;
        strValue[8] = "ParentPartnerID" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|16|" + P_ParentPartnerID + "|" + GenericStoreProcedure.ParamType.In;

        oGenericStoreProcedure = new GenericStoreProcedure();
        dsData = oGenericStoreProcedure.Procedure_DataSet(strValue, "KraVerification");

        return dsData;
    }

    /// <summary>
    /// Collects the full paths of the non-partner files whose names contain "_Saved" or
    /// "_Verifying" and merges them with GenericXML.AppendXMLFiles. The merged file that method
    /// returns is read back into a DataSet and serialized to one XML string. If the folder is
    /// missing or no file matches, P_StrXmlData keeps whatever value it already had, which on a new
    /// page instance is null.
    /// </summary>
    protected string GetKraSavedXmlFilesData()
    {
        string[] SavedFilesNameArr = null;
        string SavedFilesName = null;
        string AppendedFileName = null;
        string modiPath = Server.MapPath(".") + "/KRADoc";
        DirectoryInfo di = new DirectoryInfo(modiPath);

        if (di.Exists)
        {
            FileInfo[] rgFiles = di.GetFiles();
            foreach (FileInfo fi in rgFiles)
            {
                if (fi.Name.Contains("PartnerRecords") != true)
                {
                    if (fi.Name.Contains("_Saved") || fi.Name.Contains("_Verifying"))
                    {
                        if (SavedFilesName == null)
                        {
                            SavedFilesName = fi.FullName;
                        }
                        else
                        {
                            // Paths are joined with '~' here and split back into an array below,
                            // producing one array element per selected file.
                            SavedFilesName = SavedFilesName + "~" + fi.FullName;
                        }
                    }
                }
            }
            if (SavedFilesName != null)
            {
                SavedFilesNameArr = SavedFilesName.Split('~');
                oGenericXML = new GenericXML();
                AppendedFileName = oGenericXML.AppendXMLFiles(modiPath, SavedFilesNameArr);
            }
        }


        if (AppendedFileName != null)
        {
            DataSet dsAppendedFile = new DataSet();
            // The merged file is read from the path that AppendXMLFiles returned. Its contents
            // replace P_StrXmlData completely.
            dsAppendedFile.ReadXml(AppendedFileName);
            P_StrXmlData = dsAppendedFile.GetXml();
        }

        return P_StrXmlData;

    }

    /// <summary>
    /// Returns the bare name of the first file that matches, or an empty string. "Main" looks for
    /// non-partner files containing "Verifying" and the identifier; the double type also requires
    /// "_C_". Any other caller value looks for a PartnerRecords file containing the identifier and
    /// ignores verifyType. DirectoryInfo.GetFiles does not promise any order, so when several files
    /// match, which one is returned is not fixed.
    /// </summary>
    protected string GetXmlFileName(string WhichCallBy, string fileIdentifier, string verifyType)
    {
        string strDataReturn = string.Empty;

        DirectoryInfo di = new DirectoryInfo(Server.MapPath(xmlPath));
        if (di.Exists)
        {
            FileInfo[] rgFiles = di.GetFiles();
            foreach (FileInfo fi in rgFiles)
            {
                if (WhichCallBy == "Main")
                {
                    if (fi.Name.Contains("PartnerRecords") == false && fi.Name.Contains("Verifying") && fi.Name.Contains(fileIdentifier))
                    {
                        if (verifyType == "DoubleVerifyType")
                        {
                            if (fi.Name.Contains("_C_"))
                            {
                                strDataReturn = fi.Name;
                                break;
                            }
                        }
                        else
                        {
                            strDataReturn = fi.Name;
                            break;
                        }
                    }
                }
                else
                {
                    if (fi.Name.Contains("PartnerRecords") && fi.Name.Contains(fileIdentifier))
                    {
                        strDataReturn = fi.Name;
                        break;
                    }
                }


            }
        }
        return strDataReturn;

    }

    /// <summary>
    /// Loads one XML file as the payload and sets every P_ property itself, so it does not depend
    /// on SetProperties. "AddVerify_Main" sends CallFor "Record"; any other value sends
    /// "PartnerRecord". The caller name goes out as CallBy, and the 1900-01-01 dates and empty
    /// company are placeholders for this mode. The values stay in the properties after the call, so
    /// a later GetRecords reuses them.
    /// </summary>
    protected DataSet AddVerifyData(string WhichCallBy, string fileName, string Partner_MainID)
    {
        DataSet dsXml = new DataSet();

        dsXml.ReadXml(Server.MapPath(xmlPath + @"/" + fileName));
        P_StrXmlData = dsXml.GetXml();
        if (WhichCallBy == "AddVerify_Main")
        {
            P_CallFor = "Record";
        }
        else
        {
            P_CallFor = "PartnerRecord";
        }
        P_CallBy = WhichCallBy;
        P_DateFrom = "1900-01-01";
        P_DateTo = "1900-01-01";
        P_Company = string.Empty;
        P_ParentPartnerID = Partner_MainID;


        DataSet dsData = GetRecords();
        return dsData;

    }

    /// <summary>
    /// Saves one form only when its confirmation nodes allow it: an "I" client needs node 77 equal
    /// to "1", and an "N" client needs nodes 77 and 78 both equal to "1". Any other client type is
    /// never saved. The main record is sent first and its RowID becomes the parent for partner
    /// records. Documents are saved, then the XML files are moved into KRALog. An early return
    /// leaves the main XML file in KRADoc, so the form can be tried again.
    /// </summary>
    protected void KraRecord_DocCheck_DataSave_DocMove_FilesBackup(string SelfFileName, string aplictn_CompID, string clientType, string EntryProfileType)
    {
        if (File.Exists(Server.MapPath(xmlPath + @"/" + SelfFileName)))
        {
            oGenericXML = new GenericXML();
            string[,] KRAVerify = oGenericXML.XmlMethods(GenericXML.XWhichMethod.GetXMLNodeValue, xmlPath + @"/", SelfFileName, "NewDataSet/KRA", null, -1, 4);  // FormNo XmlNode Position Is 4
            // [0, 0] is the first value found at that node position and is used as the form number
            // when documents are saved.
            string StrFormNo = KRAVerify[0, 0];


            string[,] MaidPartVerfy = oGenericXML.XmlMethods(GenericXML.XWhichMethod.GetXMLNodeValue, xmlPath + @"/", SelfFileName, "NewDataSet/KRA", null, -1, 77);  // CnfrmMKraDoc Xml Node Position Is 77
            string[,] PartnerVerfy = oGenericXML.XmlMethods(GenericXML.XWhichMethod.GetXMLNodeValue, xmlPath + @"/", SelfFileName, "NewDataSet/KRA", null, -1, 78);    // CnfrmPKraDoc Xml Node Position Is 78

            bool SelfFileIsReadyToSave = false;
            if (clientType.Trim() == "I" && MaidPartVerfy[0, 0] == "1")
            {
                SelfFileIsReadyToSave = true;
            }
            else if ((clientType.Trim() == "N" && MaidPartVerfy[0, 0] == "1" && PartnerVerfy[0, 0] == "1"))
            {
                SelfFileIsReadyToSave = true;
            }
            if (SelfFileIsReadyToSave)
            {
                DataSet dsResultRows = AddVerifyData("AddVerify_Main", SelfFileName, "0");

                // "0" stands for no parent row. The first table must contain a RowID column when
                // it has rows.
                string Partner_ParentMainID = "0";
                if (dsResultRows.Tables.Count > 0)
                {
                    if (dsResultRows.Tables[0].Rows.Count > 0)
                    {
                        Partner_ParentMainID = dsResultRows.Tables[0].Rows[0]["RowID"].ToString();
                    }
                }
                // When the procedure returns no row, nothing else happens: no partner save, no
                // document save and no file moves.
                if (Partner_ParentMainID != "0")
                {
                    if (clientType.Trim() == "N")
                    {
                        // Passes the same identifier, so the partner file is found by the
                        // identifier that located the main file.
                        string match_PartnerFile = GetXmlFileName("Partner", aplictn_CompID, "PartnerVerifyType");
                        // An empty name maps to the folder path, so File.Exists is false and the
                        // method returns. By then the main record has already been sent to the
                        // database.
                        if (File.Exists(Server.MapPath(xmlPath + @"/" + match_PartnerFile)))
                        {
                            DataSet dsPartnerVerifyResultRows = AddVerifyData("AddVerify_Partner", match_PartnerFile, Partner_ParentMainID);
                            string PartnerCheck_Result = null;
                            if (dsPartnerVerifyResultRows != null)
                            {
                                if (dsPartnerVerifyResultRows.Tables.Count > 0)
                                {
                                    if (dsPartnerVerifyResultRows.Tables[0].Rows.Count > 0)
                                    {
                                        PartnerCheck_Result = dsPartnerVerifyResultRows.Tables[0].Rows[0]["Result"].ToString();
                                    }
                                }
                            }
                            // Documents are saved only when the partner save reports
                            // "Partner_Record_Verified". Any other result, including a missing
                            // row, returns before any file is moved.
                            if (PartnerCheck_Result == "Partner_Record_Verified")
                            {
                                DocSaveDB_Backup_Process(aplictn_CompID, EntryProfileType, StrFormNo);
                            }
                            else
                            {
                                return;
                            }
                            dsPartnerVerifyResultRows.Dispose();

                            File.Move(Server.MapPath(xmlPath + @"/" + match_PartnerFile), Server.MapPath(@"../KRA/KRALog/KRADoc/" + match_PartnerFile));

                            // A "_C_" file has an "_M_" counterpart that is moved with it.
                            // File.Move throws FileNotFoundException if that counterpart does not
                            // exist.
                            if (match_PartnerFile.Contains("_C_"))
                            {
                                match_PartnerFile = match_PartnerFile.Replace("_C_", "_M_");
                                File.Move(Server.MapPath(xmlPath + @"/" + match_PartnerFile), Server.MapPath(@"../KRA/KRALog/KRADoc/" + match_PartnerFile));
                            }
                        }
                        else
                        {
                            return;
                        }

                    }
                    else
                    {
                        DocSaveDB_Backup_Process(aplictn_CompID, EntryProfileType, StrFormNo);
                    }
                    // Reached by verified non-individual forms and by individual forms. The main
                    // XML file is always moved after its documents have been processed.
                    File.Move(Server.MapPath(xmlPath + @"/" + SelfFileName), Server.MapPath(@"../KRA/KRALog/KRADoc/" + SelfFileName));

                    if (SelfFileName.Contains("_C_"))
                    {
                        SelfFileName = SelfFileName.Replace("_C_", "_M_");
                        File.Move(Server.MapPath(xmlPath + @"/" + SelfFileName), Server.MapPath(@"../KRA/KRALog/KRADoc/" + SelfFileName));
                    }
                }
                // Disposed on every path that reaches this point, including when RowID was "0".
                dsResultRows.Dispose();
            }

        }

    }
    /// <summary>
    /// The document list file has no extension and is named from the identifier and entry type, so
    /// identifier "A_B" with type "C" gives "KRADocRecords_A_B_C". If the file is missing the
    /// method does nothing, and the caller still moves the record files afterwards. On
    /// "Document_Verified" the attachments are shifted, and for a "C" entry the matching "_M" list
    /// is shifted as well.
    /// </summary>
    protected void DocSaveDB_Backup_Process(string aplictn_CompID, string EntryProfileType, string FormNumber)
    {
        string KraDocXml = "KRADocRecords_" + aplictn_CompID + "_" + EntryProfileType;

        if (File.Exists(Server.MapPath(xmlPath + @"/" + KraDocXml)))
        {
            DataSet dsAppendedDocXml = new DataSet();
            dsAppendedDocXml.ReadXml(Server.MapPath(xmlPath + @"/" + KraDocXml));

            string strParentDocXMlData = dsAppendedDocXml.GetXml();
            DataSet dsData = null;
            if (strParentDocXMlData != null)
            {
                string[] strValue = new string[3];
                strValue[0] = "ContactID" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|20|" + FormNumber + "|" + GenericStoreProcedure.ParamType.In;
                // Session["UserID"] must hold an integer string, otherwise Convert.ToInt32 throws
                // FormatException.
                strValue[1] = "VerifyUser" + "|" + GenericStoreProcedure.ParamDBType.Int + "|10|" + Convert.ToInt32(HttpContext.Current.Session["UserID"].ToString()) + "|" + GenericStoreProcedure.ParamType.In;
                strValue[2] = "KraDocXML" + "|" + GenericStoreProcedure.ParamDBType.VarChar + "|-1|" + strParentDocXMlData + "|" + GenericStoreProcedure.ParamType.In;

                oGenericStoreProcedure = new GenericStoreProcedure();
                dsData = oGenericStoreProcedure.Procedure_DataSet(strValue, "Kra_Insert_AttachDoc");
            }

            // Only the first cell of the first row is checked. Any other reply leaves the
            // attachments and the list file in KRADoc.
            if (dsData.Tables[0].Rows.Count > 0 && dsData.Tables[0].Rows[0][0].ToString() == "Document_Verified")
            {
                Doc_Shift_Process(KraDocXml);
                if (KraDocXml.Contains(aplictn_CompID + "_C"))
                {
                    KraDocXml = "KRADocRecords_" + aplictn_CompID + "_M";
                    Doc_Shift_Process(KraDocXml);
                }
            }
        }
    }

    /// <summary>
    /// Reads node position 4 of every KRADocRecord element. Each value has the form "folder~path":
    /// the part before '~' names the folder to create, and the part after is appended to both the
    /// KRADoc root and the destination roots. Each attachment that exists is copied into
    /// ../Documents and then moved into KRALog/Documents. Finally the list file itself moves to
    /// KRALog/KRADoc.
    /// </summary>
    protected void Doc_Shift_Process(string DocXml)
    {
        oGenericXML = new GenericXML();
        string[,] AttachDocName = oGenericXML.XmlMethods(GenericXML.XWhichMethod.GetXMLNodeValue, xmlPath + @"/", DocXml, "NewDataSet/KRADocRecord", null, -1, 4);

        for (int reocrd = 0; reocrd < AttachDocName.Length; reocrd++)
        {
            string filePath = AttachDocName[reocrd, 0].Split('~')[1];

            // Attachments whose source file is missing are skipped without error.
            if (File.Exists(Server.MapPath(xmlPath + "/" + filePath)))
            {
                DirectoryInfo di = new DirectoryInfo(Server.MapPath("../Documents/" + AttachDocName[reocrd, 0].Split('~')[0]));
                if (di.Exists)
                {
                    // When the folder already exists, the copy overwrites an existing file. In a
                    // folder just created, the copy is made without overwrite.
                    File.Copy(Server.MapPath(xmlPath + "/" + filePath), Server.MapPath("../Documents/" + filePath), true);
                }
                else
                {
                    di.Create();
                    File.Copy(Server.MapPath(xmlPath + "/" + filePath), Server.MapPath("../Documents/" + filePath));
                }
                //---------- Backup Restore Process ---------//
                DirectoryInfo di1 = new DirectoryInfo(Server.MapPath(@"../KRA/KRALog/Documents/" + AttachDocName[reocrd, 0].Split('~')[0]));
                if (di1.Exists)
                {
                    // This is a move, so the attachment leaves KRADoc. File.Move throws
                    // IOException if a file with the same name is already in the log folder.
                    File.Move(Server.MapPath(xmlPath + "/" + filePath), Server.MapPath(@"../KRA/KRALog/Documents/" + filePath));
                }
                else
                {
                    di1.Create();
                    File.Move(Server.MapPath(xmlPath + "/" + filePath), Server.MapPath(@"../KRA/KRALog/Documents/" + filePath));
                }
            }
        }

        // Runs after the loop on every call, so the list file is moved even when some attachments
        // were skipped.
        File.Move(Server.MapPath(xmlPath + @"/" + DocXml), Server.MapPath(@"../KRA/KRALog/KRADoc/" + DocXml));
    }




}
