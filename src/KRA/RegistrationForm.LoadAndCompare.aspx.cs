using System;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxEditors;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Calls Update_KRADocID with company, current user, database-server time and application
    /// number, and returns whatever DataSet the procedure yields. Uses _UserID, which Page_Load
    /// sets only on the first request.
    /// </summary>
    DataSet ForKRADocId(string Companyid, string ApplicatnNo)
    {
        string[] strKRADocIdParams = new string[4];
        // Each parameter is one string in the form Name|DBType|Size|Value|Direction; the DateTime
        // entry uses size 0.
        strKRADocIdParams[0] = "Company|" + GenericStoreProcedure.ParamDBType.VarChar + "|10|" + Companyid + "|" + GenericStoreProcedure.ParamType.In + "";
        strKRADocIdParams[1] = "User|" + GenericStoreProcedure.ParamDBType.VarChar + "|10|" + _UserID + "|" + GenericStoreProcedure.ParamType.In + "";
        strKRADocIdParams[2] = "CreatedateTime|" + GenericStoreProcedure.ParamDBType.DateTime + "|0|" + oDBEngine.GetDate().ToString() + "|" + GenericStoreProcedure.ParamType.In + "";
        strKRADocIdParams[3] = "AppliNo|" + GenericStoreProcedure.ParamDBType.VarChar + "|16|" + ApplicatnNo + "|" + GenericStoreProcedure.ParamType.In + "";

        oGenericStoreProcedure = new GenericStoreProcedure();
        DataSet dsKRADocId = oGenericStoreProcedure.Procedure_DataSet(strKRADocIdParams, "Update_KRADocID");
        return dsKRADocId;
    }
    protected void cmbAccHolderType_CallBack(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        FillHolderType(e.Parameter);
    }
    /// <summary>
    /// A null or empty flag leaves the combo as it is. Single quotes are doubled because the flag
    /// is placed inside a quoted SQL filter.
    /// </summary>
    private void FillHolderType(string FlagId)
    {
        if (!String.IsNullOrEmpty(FlagId))
        {
            DataTable dtHoldertype = oDBEngine.GetDataTable("Master_AccountHolderType", "AccountTypeDescription,AccountTypeId", "AccountTypeTypeOfRecord='" + FlagId.Replace("'", "''") + "'");
            oAspxHelper.Bind_Combo(cmbAccHolderType, dtHoldertype, "AccountTypeDescription", "AccountTypeId", null);
        }
    }

    /// <summary>
    /// Runs only on the first request, so postbacks and callbacks do not call PageInitializer again
    /// with this list.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string[] strProcStartupTables =
            {
                "P_CompanyID", "P_ClntType", "P_EntryType", "P_Identitys", "P_Addresses", "P_OtherDetails", "P_AppliNo", "KRA_XMLPATH",
                "ExistingClient_RowID","Identity_Status", "_EntryProfileType", "P_FormNo", "P_FileMode", "P_ClientSource", "P_ExistingClient", 
                "P_CreateUser", "P_CreateDateTime"
            };
            oGenericMethod.PageInitializer(GenericMethod.WhichCall.procedure, strProcStartupTables);
        }

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string FilePath = null;
        string sDirPath = null;
        string FileName = null;
        // Without a session user the page only emits SignOff() and returns, so no file is renamed
        // and no combo is bound.
        if (System.Web.HttpContext.Current.Session["userid"] == null)
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "SighOff", "<script>SignOff();</script>");
            return;
        }
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "heightL", "<script> Height('350','350');</script>");

        if (Request.QueryString["clt"] != null)
        {
            ClntType = Request.QueryString["clt"];
        }
        if (Request.QueryString["frm"] != null)
        {
            FormNo = Request.QueryString["frm"];
        }
        //----KRA Doc
        if (Request.QueryString["flid"] != null && IsPlainFileNamePart(Request.QueryString["flid"]))
        {
            // flid is Mode_AppliNo_CompanyID_ProfileType. For example, "Single_A1_C1_M" gives
            // FileMode "Single", AppliNo "A1", CompanyID "C1" and profile "M". The guard above
            // admits only values with no characters that are invalid in file names, since these
            // parts are joined into paths.
            FilePath = Request.QueryString["flid"];
            string[] spFilePath = FilePath.Split('_');
            FileMode = spFilePath[0];
            AppliNo = spFilePath[1];
            CompanyID = spFilePath[2];
            _EntryProfileType = spFilePath[3];
            sDirPath = Server.MapPath(".") + "/KRADoc";
            DirectoryInfo dirObj = new DirectoryInfo(sDirPath);

            if (dirObj.Exists)
            {
                // Single mode matches on AppliNo_CompanyID alone and takes the profile type from
                // the first matching file name in GetFiles order. For example, "KRA_A1_C1_C_Saved"
                // split on '_' gives "C" at index 3, replacing the query-string value.
                if (FileMode == "Single")
                {
                    FileInfo[] Files = dirObj.GetFiles();

                    foreach (FileInfo file in Files)
                    {
                        // Partner files are skipped because their names also contain
                        // AppliNo_CompanyID and a _Saved suffix.
                        if (!file.Name.Contains("PartnerRecords"))
                        {
                            // Only files in the _Saved or _Verifying state are candidates.
                            if (file.Name.Contains("_Saved") || file.Name.Contains("_Verifying"))
                            {
                                if (file.Name.Contains(AppliNo + "_" + CompanyID))
                                {
                                    FileName = file.Name;
                                    _EntryProfileType = FileName.Split('_')[3];
                                    break;
                                }
                            }
                        }
                    }
                    if (FileName != null && File.Exists(Server.MapPath(@"../KRA/KRADoc/" + FileName)))
                    {
                        KraXMLPath = @"../KRA/KRADoc/" + FileName;
                        // A _Saved file is renamed to _Verifying on open. FileName and KraXMLPath
                        // are both updated so later callbacks address the renamed file. In Single
                        // mode the profile comes from the file name itself, so the rebuilt target
                        // equals FileName with the suffix swapped.
                        if (FileName.Contains("_Saved"))
                        {
                            File.Move(Server.MapPath(KraXMLPath), Server.MapPath(@"../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Verifying"));
                            FileName = FileName.Replace("_Saved", "_Verifying");
                            KraXMLPath = KraXMLPath.Replace("_Saved", "_Verifying");
                        }
                    }
                }
                else
                {
                    // Other modes also require the query-string profile type in the name, so only
                    // this profile's own file is picked.
                    FileInfo[] Files = dirObj.GetFiles();

                    foreach (FileInfo file in Files)
                    {
                        if (!file.Name.Contains("PartnerRecords"))
                        {
                            if (file.Name.Contains("_Saved") || file.Name.Contains("_Verifying"))
                            {
                                if (file.Name.Contains(AppliNo + "_" + CompanyID + "_" + _EntryProfileType))
                                {
                                    FileName = file.Name;
                                    break;
                                }
                            }
                        }
                    }
                    // A non-null FileName means this profile's own file exists. The branches below
                    // then require the opposite profile's file in either state.
                    if (FileName != null)
                    {
                        string FileHolder = null;
                        string FileVerifier = null;
                        bool ExistsEntry = false;

                        // Profile "C" needs an "M" file. Any other profile value falls into the
                        // else branch and needs a "C" file.
                        if (_EntryProfileType == "C")
                        {
                            FileHolder = @"../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_M_Saved";
                            FileVerifier = @"../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_M_Verifying";
                            if (File.Exists(Server.MapPath(FileHolder)) || File.Exists(Server.MapPath(FileVerifier)))
                            {
                                ExistsEntry = true;
                            }
                            if (ExistsEntry)
                            {
                                if (FileName != null && File.Exists(Server.MapPath(@"../KRA/KRADoc/" + FileName)))
                                {
                                    KraXMLPath = @"../KRA/KRADoc/" + FileName;
                                    if (FileName.Contains("_Saved"))
                                    {
                                        File.Move(Server.MapPath(KraXMLPath), Server.MapPath(@"../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Verifying"));
                                        FileName = FileName.Replace("_Saved", "_Verifying");
                                        KraXMLPath = KraXMLPath.Replace("_Saved", "_Verifying");
                                    }
                                }
                            }
                            else
                            {
                                // KraXMLPath is not set in this case, and the client is sent back
                                // through parent.btnShow_Click().
                                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "FileInvalid1", "<script>alert('Both Entry Not Found. Please submit Maker Form.');parent.btnShow_Click();</script>");
                            }
                        }
                        else
                        {
                            FileHolder = @"../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_C_Saved";
                            FileVerifier = @"../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_C_Verifying";
                            if (File.Exists(Server.MapPath(FileHolder)) || File.Exists(Server.MapPath(FileVerifier)))
                            {
                                ExistsEntry = true;
                            }
                            if (ExistsEntry)
                            {
                                if (FileName != null && File.Exists(Server.MapPath(@"../KRA/KRADoc/" + FileName)))
                                {
                                    KraXMLPath = @"../KRA/KRADoc/" + FileName;
                                    if (FileName.Contains("_Saved"))
                                    {
                                        File.Move(Server.MapPath(KraXMLPath), Server.MapPath(@"../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Verifying"));
                                        FileName = FileName.Replace("_Saved", "_Verifying");
                                        KraXMLPath = KraXMLPath.Replace("_Saved", "_Verifying");
                                    }
                                }
                            }
                            else
                            {
                                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "FileInvalid2", "<script>alert('Both Entry Not Found. Please submit Checker Form.');parent.btnShow_Click();</script>");
                            }
                        }
                    }
                    else
                    {
                        // When this profile's own file is missing, "C" is asked for the Checker
                        // Form and anything else for the Maker Form.
                        if (_EntryProfileType == "C")
                        {
                            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "FileInvalid3", "<script>alert('Both Entry Not Found. Please submit Checker Form.');parent.btnShow_Click();</script>");
                        }
                        else
                        {
                            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "FileInvalid4", "<script>alert('Both Entry Not Found. Please submit Maker Form.');parent.btnShow_Click();</script>");
                        }
                    }
                }
            }
        }

        // Every date editor defaults to the database server's current date, not the web server's.
        if (!IsPostBack)
        {
            EntryType = "EDIT";
            AppliDt.Date = oDBEngine.GetDate();
            IncorpDt.Date = oDBEngine.GetDate();
            ComncmntDt.Date = oDBEngine.GetDate();
            dobDt.Date = oDBEngine.GetDate();
            ValidDt.Date = oDBEngine.GetDate();
            ValidDtP.Date = oDBEngine.GetDate();
            IncmDt.Date = oDBEngine.GetDate();
            IpvDt.Date = oDBEngine.GetDate();
            CHIpvDt.Date = oDBEngine.GetDate();


            /// Binding Combo  Start Here ///
            BindShowBranchHierarchy();
            BindCity();
            BindState();
            BindCountry();
            BindAccountTypeHolderFlag();
            BindAccountHolderType();
            BindAccountType();
            BindCountryOfIncorporation();
            BindCountryOfIncorporationAsPerTaxLaw();
            BindIdentificationType();
            BindTINCountryBind();
            BindResidentStatus();
            BindJurisdictionResident();
            BindCountryOfBirth();
            BindAddressType();
            BindJDAddressType();
            
            // With "Yes", a "Select" item with value "0" is put first and selected.
            BindComboPageLoad("Master_PANExemptCategory", "PANExemptCategory_Description,PANExemptCategory_id",
               "PanExemptCategory_CVLID is not null or PanExemptCategory_DotExID is not null or PanExemptCategory_NDMLId is not null", ComboPanExempt, "PANExemptCategory_Description", "PANExemptCategory_id", 0, "Yes");

            BindAddressPrf();
            BindShowNationality();
            BindComboPageLoad("Master_IdentityProof", "IdentityProof_Description,IdentityProof_ID", "IdentityProof_CVLID is not null or IdentityProof_DotExID is not null or IdentityProof_NDMLId is not null", ComboIdentityProof, "IdentityProof_Description", "IdentityProof_ID", 0, "Yes");
            BindComboPageLoad("Master_AnnualIncome", "AnnualIncome_Description,AnnualIncome_ID", "AnnualIncome_CVLID is not null or AnnualIncome_DotExID is not null or AnnualIncome_NDMLId is not null", ComboAnnualIncm, "AnnualIncome_Description", "AnnualIncome_ID", 0, "Yes");
            BindPEP();
            BindComboPageLoad("tbl_master_profession", "pro_id,pro_professionName", null, ComboOccupation, "pro_professionName", "pro_id", 0, "Yes");
            BindIPVContactType();
            // Both IPV name lists start with contact type "SB". The IPV callbacks rebind them for
            // the type chosen later.
            BindShowIPVName("SB", TxtIPVby);
            BindShowIPVName("SB", TxtCHIPVby);
            BindComboPageLoad("Master_NRIStatusProof", "NRIStatusProof_Description,NRIStatusProof_ID", null, ComboNRIStatusPrf, "NRIStatusProof_Description", "NRIStatusProof_ID", 0, "Yes");
            BindComboPageLoad("tbl_master_profession", "pro_id,pro_professionName", null, ComboRelWthapli, "pro_professionName", "pro_id", 0, "Yes");


            /// Binding Combo  End Here ///


            Identitys = "";
            Addresses = "";
            OtherDetails = "";
            IdentityStatus = "";
            _UserID = Session["UserID"].ToString();
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "PageLoadFunction", "<script>PageLoad();</script>");
        }

    }

    /// <summary>
    /// Returns true when the value holds none of the characters Path.GetInvalidFileNameChars
    /// reports. An empty string returns true, and the caller must rule out null first.
    /// </summary>
    private static bool IsPlainFileNamePart(string value)
    {
        return value.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }

    /// <summary>
    /// WhereClause is used as given, and null means no filter. With "Yes", the inserted "Select"
    /// item shifts the list, and the index is reset to 0 whatever SelectedIndex was.
    /// </summary>
    public void BindComboPageLoad(string TableName, string SelectedColumn, string WhereClause, DevExpress.Web.ASPxEditors.ASPxComboBox ComboName,
      string ComboTextField, string ComboValueField, int SelectedIndex, string SelectYesOrNo)
    {
        DataTable dt = oDBEngine.GetDataTable(TableName, SelectedColumn, WhereClause);
        oAspxHelper.Bind_Combo(ComboName, dt, ComboTextField, ComboValueField, SelectedIndex);
        if (SelectYesOrNo == "Yes")
        {
            ComboName.Items.Insert(0, new ListEditItem("Select", "0"));
            ComboName.SelectedIndex = 0;
        }
    }
    /// <summary>
    /// The parameter is "Call~Value" and must contain '~'. Value is echoed back as
    /// cpComparePartnerResult. Properties are cleared first so values from a previous callback do
    /// not reach the client.
    /// </summary>
    protected void CbpCompare_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        CbpCompare.JSProperties["cpMatchControls"] = null;
        CbpCompare.JSProperties["cpMisMatchControls"] = null;
        CbpCompare.JSProperties["cpCompareControls"] = null;
        GvCHRecord.JSProperties["cpPartnerRecordCompare"] = null;
        CbpCompare.JSProperties["cpComparePartnerResult"] = null;
        string[] Commands = e.Parameter.Split('~');
        string Call = Commands[0];
        CbpCompare.JSProperties["cpComparePartnerResult"] = Commands[1];
        if (Call == "BindCompareControls")
        {
            // Comparison runs only once Page_Load has moved the file into the _Verifying state.
            // Otherwise all three compare properties stay null.
            if (KraXMLPath.Contains("Verifying"))
            {
                // For example, "../KRA/KRADoc/KRA_A1_C1_M_Verifying" yields
                // "KRA_A1_C1_M_Verifying".
                string FileName = KraXMLPath.Substring(KraXMLPath.LastIndexOf('/') + 1);
                string MatchMisMatch = CompareDataFromXml(FileName);
                // The result is "matched!mismatched" and must contain '!'. cpCompareControls is
                // "T" only when the mismatched part is not blank.
                CbpCompare.JSProperties["cpMatchControls"] = MatchMisMatch.Split('!')[0];

                if (MatchMisMatch.Split('!')[1].Trim() != string.Empty)
                {
                    CbpCompare.JSProperties["cpMisMatchControls"] = MatchMisMatch.Split('!')[1];
                    CbpCompare.JSProperties["cpCompareControls"] = "T";
                }
                else
                {
                    CbpCompare.JSProperties["cpCompareControls"] = "F";
                }
            }
        }

        if (Call == "BindComparePartner")
        {

            // Partner comparison applies only to client type "N" with profile "C" or "M".
            if (ClntType.Trim() == "N")
            {
                if (_EntryProfileType == "C" || _EntryProfileType == "M")
                {
                    string FileHolder = null;
                    string FileVerifier = null;

                    // Both branches read the same two files: the _C_Saved one into FileHolder and
                    // the _M_Saved one into FileVerifier. Only the order differs, so KraXMLPath
                    // ends on the M file for "C" and on the C file for "M".
                    if (_EntryProfileType == "C")
                    {
                        KraXMLPath = @"../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_C_Saved";
                        // A missing file leaves its string null, which goes into the parameter
                        // string as an empty value.
                        if (File.Exists(Server.MapPath(KraXMLPath)))
                        {
                            DataSet dtchecker = new DataSet();
                            dtchecker.ReadXml(Server.MapPath(KraXMLPath));
                            FileHolder = dtchecker.GetXml();
                        }
                        KraXMLPath = @"../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_M_Saved";
                        if (File.Exists(Server.MapPath(KraXMLPath)))
                        {
                            DataSet dtmaker = new DataSet();
                            dtmaker.ReadXml(Server.MapPath(KraXMLPath));
                            FileVerifier = dtmaker.GetXml();
                        }
                    }
                    else
                    {
                        KraXMLPath = @"../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_M_Saved";
                        if (File.Exists(Server.MapPath(KraXMLPath)))
                        {
                            DataSet dtmaker = new DataSet();
                            dtmaker.ReadXml(Server.MapPath(KraXMLPath));
                            FileVerifier = dtmaker.GetXml();
                        }
                        KraXMLPath = @"../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_C_Saved";
                        if (File.Exists(Server.MapPath(KraXMLPath)))
                        {
                            DataSet dtchecker = new DataSet();
                            dtchecker.ReadXml(Server.MapPath(KraXMLPath));
                            FileHolder = dtchecker.GetXml();
                        }
                    }
                    // Only CallFor and the two XML strings vary in this call; the dates, form
                    // number, company and parent partner are constant.
                    string[] ComparePartnerParamList = new string[9];
                    ComparePartnerParamList[0] = "CallFor|" + GenericStoreProcedure.ParamDBType.VarChar + "|30|" + "PartnerRecord" + "|" + GenericStoreProcedure.ParamType.In + "";
                    ComparePartnerParamList[1] = "CallBy|" + GenericStoreProcedure.ParamDBType.VarChar + "|100|" + string.Empty + "|" + GenericStoreProcedure.ParamType.In + "";
                    ComparePartnerParamList[2] = "FromDate|" + GenericStoreProcedure.ParamDBType.DateTime + "|30|" + "1900-01-01" + "|" + GenericStoreProcedure.ParamType.In + "";
                    ComparePartnerParamList[3] = "ToDate|" + GenericStoreProcedure.ParamDBType.DateTime + "|30|" + "1900-01-01" + "|" + GenericStoreProcedure.ParamType.In + "";
                    ComparePartnerParamList[4] = "FormNo|" + GenericStoreProcedure.ParamDBType.VarChar + "|16|" + string.Empty + "|" + GenericStoreProcedure.ParamType.In + "";
                    ComparePartnerParamList[5] = "Company|" + GenericStoreProcedure.ParamDBType.VarChar + "|" + "-1" + "|" + string.Empty + "|" + GenericStoreProcedure.ParamType.In + "";
                    // The checker XML is sent as KraXML and the maker XML as KraXMLMakerPartner.
                    ComparePartnerParamList[6] = "KraXML|" + GenericStoreProcedure.ParamDBType.VarChar + "|" + "-1" + "|" + FileHolder + "|" + GenericStoreProcedure.ParamType.In + "";
                    ComparePartnerParamList[7] = "KraXMLMakerPartner|" + GenericStoreProcedure.ParamDBType.VarChar + "|" + "-1" + "|" + FileVerifier + "|" + GenericStoreProcedure.ParamType.In + "";
                    ComparePartnerParamList[8] = "ParentPartnerID|" + GenericStoreProcedure.ParamDBType.VarChar + "|" + "16" + "|" + string.Empty + "|" + GenericStoreProcedure.ParamType.In + "";

                    oGenericStoreProcedure = new GenericStoreProcedure();
                    DataSet dsPartnerCompare = oGenericStoreProcedure.Procedure_DataSet(ComparePartnerParamList, "KraVerification");
                    // Only the first cell of the first row is returned. If there are no rows,
                    // cpPartnerRecordCompare stays unset.
                    if (dsPartnerCompare != null && dsPartnerCompare.Tables.Count > 0 && dsPartnerCompare.Tables[0].Rows.Count > 0)
                    {
                        CbpCompare.JSProperties["cpPartnerRecordCompare"] = dsPartnerCompare.Tables[0].Rows[0][0].ToString();
                    }
                }
            }
        }
    }
}
