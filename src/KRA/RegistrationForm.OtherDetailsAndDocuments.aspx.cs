/*
 * Serves the callback panels for the other-details and documents step of a registration form. Each
 * callback picks its work from the first '~'-separated segment of its parameter. Other details are
 * written to, or read back from, the XML file named by KraXMLPath. Reloading them also copies the
 * linked client's document rows into a per-application KRADocRecords XML file and moves each
 * document file from ../Documents into ../KRA/KRADoc. The image check later reads that same
 * records file to judge whether the documents are complete, and every result goes back to the
 * browser only as cp-prefixed JSProperties flags.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxEditors;
using System.IO;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page
{
    protected void CbpOthrDtls_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        string strFalg = e.Parameter;
        // The parameter has the form "Flag~value". For example, "BindIPVBy~X" gives Flag
        // "BindIPVBy" and data[1] "X". The flags that read data[1] need that second segment to be
        // present.
        string[] data = strFalg.Split('~');
        string Flag = data[0];

        // Clearing the flags first means the browser sees only the flags set by this callback, not
        // values left over from an earlier one on the same panel.
        CbpOthrDtls.JSProperties["cpSaved"] = null;
        CbpOthrDtls.JSProperties["cpReset"] = null;
        CbpOthrDtls.JSProperties["cpFetchExistingOthrDtl"] = null;
        CbpOthrDtls.JSProperties["cpBindForEditOthrDtls"] = null;
        CbpOthrDtls.JSProperties["cpDocumentCheckng"] = null;
        CbpOthrDtls.JSProperties["cpOthrDtlsSavedOrNot"] = null;
        CbpOthrDtls.JSProperties["cpIPVBind"] = null;

        // Submit writes to whatever file KraXMLPath already names. OtherDetails is set to "Y"
        // first so the written record is marked as filled in.
        if (Flag == "SubmitOthrDtls")
        {
            OtherDetails = "Y";
            WriteIntoXML();
            CbpOthrDtls.JSProperties["cpSaved"] = "T";
        }
        if (Flag == "SaveOthrDtls")
        {
            OtherDetails = "Y";
            // Save points KraXMLPath at the "_Verifying" file before writing. The data lands
            // there, and later reads through KraXMLPath, such as BindForEditOthrDtls, use that
            // file too.
            KraXMLPath = "../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Verifying";
            WriteIntoXML();
            CbpOthrDtls.JSProperties["cpBindForEditOthrDtls"] = "T";
            CbpOthrDtls.JSProperties["cpShowSubmit"] = "T";
        }

        if (Flag == "BindForEditOthrDtls")
        {
            // Every field is read from the first row of the first table. The file at KraXMLPath
            // must therefore exist and hold at least one row.
            DataSet dsExist = oGenericXML.ReadXml(KraXMLPath);

            string Occupation = dsExist.Tables[0].Rows[0]["Occupation"].ToString();
            string AnnualInc = dsExist.Tables[0].Rows[0]["GrsAnlIncm"].ToString();
            string PEP = dsExist.Tables[0].Rows[0]["PEP"].ToString();



            TxtAmnt.Text = dsExist.Tables[0].Rows[0]["NetWrth"].ToString();
            IncmDt.Date = Convert.ToDateTime(dsExist.Tables[0].Rows[0]["NetWrthDt"]);
            TxtothrOccu.Text = dsExist.Tables[0].Rows[0]["OccupationOthr"].ToString();
            MemoOthrInfo.Text = dsExist.Tables[0].Rows[0]["OtherInfo"].ToString();
            MemoOccu.Text = dsExist.Tables[0].Rows[0]["OccupationDetails"].ToString();
            IpvDt.Date = Convert.ToDateTime(dsExist.Tables[0].Rows[0]["IPVDt"]);
            TxtRelBrokr.Text = dsExist.Tables[0].Rows[0]["RelatnWthBrokr"].ToString();


            ComboAnnualIncm.Value = AnnualInc;
            ComboOccupation.Value = Occupation;
            rdPEP.Value = PEP;
            ComboIPVConType.Value = dsExist.Tables[0].Rows[0]["IPVContactType"].ToString();
            // Builds the IPV contact's full name from trimmed, null-safe name parts, with single
            // spaces between them. The hidden value has the form "Main~designation~internalId".
            // The stored ID has its quotes doubled before it goes into the SQL text.
            DataTable dtName = oGenericMethod.GetDataTable("select  Ltrim(Rtrim(isnull(cnt_firstName,'')))+' '+Ltrim(Rtrim(isnull(cnt_middleName,'')))+' '+ Ltrim(Rtrim(isnull(cnt_lastName,''))) Name,'Main~'+isnull((select deg_designation from tbl_master_designation where deg_id=cnt_designation),'')+'~'+cnt_internalId Designation,cnt_contactType,cnt_firstName,cnt_middleName,cnt_lastName from tbl_master_contact where cnt_internalId='"+ dsExist.Tables[0].Rows[0]["IPVDoneby"].ToString().Replace("'", "''") +"'");
            if (dtName.Rows.Count > 0)
            {
                TxtIPVby.Text = dtName.Rows[0]["Name"].ToString();
                TxtIPVby_hidden.Value = dtName.Rows[0]["Designation"].ToString();
            }
            // Rebinds the IPV-by choices for the stored contact type, so the box matches the saved
            // selection.
            BindShowIPVName(dsExist.Tables[0].Rows[0]["IPVContactType"].ToString(), TxtIPVby);

            // rdYes is checked when any of the three activity flags is "T", and each activity's
            // own Yes button is checked separately. When none is "T", nothing here is checked.
            if (dsExist.Tables[0].Rows[0]["ForexServces"].ToString() == "T" || dsExist.Tables[0].Rows[0]["Gaming"].ToString() == "T" || dsExist.Tables[0].Rows[0]["MoneyLending"].ToString() == "T")
            {
                rdYes.Checked = true;

                if (dsExist.Tables[0].Rows[0]["ForexServces"].ToString() == "T")
                {
                    rdForexY.Checked = true;
                }
                if (dsExist.Tables[0].Rows[0]["Gaming"].ToString() == "T")
                {
                    rdGamingY.Checked = true;
                }
                if (dsExist.Tables[0].Rows[0]["MoneyLending"].ToString() == "T")
                {
                    rdMoneyLendingY.Checked = true;
                }
            }


            TxtClientID.Text = dsExist.Tables[0].Rows[0]["ClntID"].ToString();
            // Documents are copied only when a client ID is stored; an empty ID skips the whole
            // block.
            if (dsExist.Tables[0].Rows[0]["ClntID"].ToString() != "")
            {
                // The fifteenth column, the document type's applicability, is saved as
                // ApplicableFor. CbpImage_Callback later counts the rows where it equals
                // "ContactPerson".
                DataTable dt = oDBEngine.GetDataTable("tbl_master_document", "doc_contactId,doc_documentTypeId,doc_documentName, doc_source, doc_buildingId, doc_Floor, doc_RoomNo, doc_CellNo, doc_FileNo, CreateDate, CreateUser, doc_receivedate, doc_Note1, doc_Note2,(select dty_applicableFor from tbl_master_documentType where dty_id=doc_documentTypeId)", " doc_contactId='" + dsExist.Tables[0].Rows[0]["ClntID"].ToString().Replace("'", "''") + "'");
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // doc_source holds two '~'-separated segments: a folder, then a file path.
                        // If the file already sits under KRADoc, it was moved on an earlier bind,
                        // so both the record and the move are skipped. Repeated binds therefore
                        // add no second record for a moved file.
                        if (File.Exists(Server.MapPath("../KRA/KRADoc/" + dt.Rows[i][3].ToString().Split('~')[1])))
                        {
                            continue;
                        }
                        string[] strColName1 = { "doc_contactId", "doc_documentTypeId", "doc_documentName", "doc_source", "doc_buildingId", "doc_Floor", "doc_RoomNo", "doc_CellNo", "doc_FileNo", "CreateDate", "CreateUser", "doc_receivedate", "doc_Note1", "doc_Note2", "ApplicableFor" };
                        string[] strColType1 = { "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S" };
                        string[] strColVal1 = { dt.Rows[i][0].ToString(), dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString(), dt.Rows[i][3].ToString(), dt.Rows[i][4].ToString(), dt.Rows[i][5].ToString(), dt.Rows[i][6].ToString(), dt.Rows[i][7].ToString(), dt.Rows[i][8].ToString(), dt.Rows[i][9].ToString(), dt.Rows[i][10].ToString(), dt.Rows[i][11].ToString(), dt.Rows[i][12].ToString(), dt.Rows[i][13].ToString(), dt.Rows[i][14].ToString() };

                        string m1 = "KRADocRecord";
                        string pagepath1 = "../KRA/KRADoc/KRADocRecords_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "";
                        // Appends one KRADocRecord entry, with all columns stored as strings, to
                        // this application's records file.
                        oGenericXML.Add_XML(pagepath1, strColName1, strColType1, strColVal1, m1);
                        // The folder is created first because File.Move does not create missing
                        // destination directories.
                        if (!Directory.Exists(Server.MapPath("../KRA/KRADoc/" + dt.Rows[i][3].ToString().Split('~')[0])))
                        {
                            Directory.CreateDirectory(Server.MapPath("../KRA/KRADoc/" + dt.Rows[i][3].ToString().Split('~')[0]));
                        }
                        string curpath = Server.MapPath("../Documents/" + dt.Rows[i][3].ToString().Split('~')[1]);
                        // Moving removes the file from ../Documents, which is why the existence
                        // check above finds it under KRADoc next time.
                        File.Move(curpath, Server.MapPath("../KRA/KRADoc/" + dt.Rows[i][3].ToString().Split('~')[1]));
                    }
                }
            }

            CbpOthrDtls.JSProperties["cpBindForEditOthrDtls"] = "T";
            // OtherDetails is "Y" only after Submit or Save has written the record. Any other
            // value tells the browser the section has not been saved yet.
            if (dsExist.Tables[0].Rows[0]["OtherDetails"].ToString() != "Y")
            {
                CbpOthrDtls.JSProperties["cpOthrDtlsSavedOrNot"] = "T";
            }
        }
        // Rebinds the IPV-by box inside this panel and echoes the contact type back through
        // cpIPVBind.
        if (Flag == "BindIPVBy")
        {
            string IPVContactType = data[1];
            BindShowIPVName(IPVContactType, TxtIPVby);
            CbpOthrDtls.JSProperties["cpIPVBind"] = IPVContactType;
        }
        if (Flag == "BindIPVCHBy")
        {
            string IPVContactType = data[1];
            BindShowIPVName(IPVContactType, TxtCHIPVby);
            CbpOthrDtls.JSProperties["cpIPVCHBind"] = IPVContactType;
        }
    }

    /// <summary>
    /// A separate panel that only rebinds TxtIPVby; it returns no flags.
    /// </summary>
    protected void CbpIpvBy_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        string strFalg = e.Parameter;
        string[] data = strFalg.Split('~');
        string Flag = data[0];

        if (Flag == "BindIPVBy")
        {
            string IPVContactType = data[1];
            BindShowIPVName(IPVContactType, TxtIPVby);
        }
    }

    /// <summary>
    /// Same as CbpIpvBy_Callback, but for the TxtCHIPVby box.
    /// </summary>
    protected void CbpCHIpvBy_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        string strFalg = e.Parameter;
        string[] data = strFalg.Split('~');
        string Flag = data[0];

        if (Flag == "BindIPVCHBy")
        {
            string IPVContactType = data[1];
            BindShowIPVName(IPVContactType, TxtCHIPVby);
        }
    }

    /// <summary>
    /// Runs the checks in order and returns at the first failure, leaving its code in
    /// cpDocumentCheckng or cpPartnerDocumentCheckng.
    /// </summary>
    protected void CbpImage_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        CbpImage.JSProperties["cpImageChecked"] = null;
        CbpImage.JSProperties["cpDocumentCheckng"] = null;
        CbpImage.JSProperties["cpPartnerDocumentCheckng"] = null;

        string strFalg = e.Parameter;
        string[] data = strFalg.Split('~');
        string Flag = data[0];

        if (Flag == "CheckImage")
        {
            string pagepath = "../KRA/KRADoc/KRADocRecords_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "";
            int j = 0;
            int mand = 0;

            // With no records file, nothing has been uploaded or copied, so the check fails with
            // "F".
            if (!File.Exists(Server.MapPath(pagepath)))
            {
                CbpImage.JSProperties["cpDocumentCheckng"] = "F";
                return;
            }

            if (File.Exists(Server.MapPath(pagepath)))
            {
                DataSet dsDoc = oGenericXML.ReadXml(pagepath);

                // At least three document rows are required before any type checks run.
                if (dsDoc.Tables[0].Rows.Count < 3)
                {
                    CbpImage.JSProperties["cpDocumentCheckng"] = "Less";
                    return;
                }

                // Counts ordered pairs of different rows that share a type. For example, the types
                // A, A, B give j = 2 (rows 0–1 and 1–0), so any repeated type yields "Exist".
                for (int k = 0; k < dsDoc.Tables[0].Rows.Count; k++)
                {
                    string DocType = dsDoc.Tables[0].Rows[k]["doc_documentTypeId"].ToString();
                    for (int L = 0; L < dsDoc.Tables[0].Rows.Count; L++)
                    {
                        if (DocType == dsDoc.Tables[0].Rows[L]["doc_documentTypeId"].ToString() && k != L)
                        {
                            j++;
                        }
                    }
                }

                if (j > 0)
                {
                    CbpImage.JSProperties["cpDocumentCheckng"] = "Exist";
                    return;
                }

                // Counts the rows whose type is marked mandatory ("1") for Customer/Client. A row
                // whose type is not found or applies to something else adds nothing. For example,
                // four rows with two mandatory types give mand = 2, which is "Less".
                for (int m = 0; m < dsDoc.Tables[0].Rows.Count; m++)
                {
                    DataTable dtChk = oDBEngine.GetDataTable("tbl_master_documentType", "dty_mandatory", "dty_id='" + dsDoc.Tables[0].Rows[m]["doc_documentTypeId"].ToString().Replace("'", "''") + "' and dty_applicableFor = 'Customer/Client'");
                    if (dtChk.Rows.Count > 0)
                    {
                        if (dtChk.Rows[0][0].ToString() == "1")
                            mand++;
                    }
                }

                if (mand < 3)
                {
                    CbpImage.JSProperties["cpDocumentCheckng"] = "Less";
                    return;
                }

                // For ClntType "N", at least one contact-person document is also required. If the
                // saved partner-records file does not exist, no flag is set, and the browser
                // receives all three flags as null.
                if (ClntType == "N")
                {
                    int pcnt = 0;
                    string ContactPath = "../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Saved";

                    if (File.Exists(Server.MapPath(ContactPath)) && File.Exists(Server.MapPath(pagepath)))
                    {
                        dsDoc = oGenericXML.ReadXml(pagepath);

                        for (int k = 0; k < dsDoc.Tables[0].Rows.Count; k++)
                        {
                            if (dsDoc.Tables[0].Rows[k]["ApplicableFor"].ToString() == "ContactPerson")
                            {
                                pcnt++;
                            }
                        }
                        if (pcnt == 0)
                        {
                            CbpImage.JSProperties["cpPartnerDocumentCheckng"] = "F";
                            return;
                        }

                        CbpImage.JSProperties["cpImageChecked"] = "T";
                    }
                }
                else
                {
                    // Any other client type passes once the count and mandatory checks succeed.
                    CbpImage.JSProperties["cpImageChecked"] = "T";
                }
            }
        }
    }
}
