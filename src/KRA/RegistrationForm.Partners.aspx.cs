/*
 * Handles the custom callbacks of the partner-record grid on the registration page. Partner rows
 * are kept as records in an XML file under KRA/KRADoc, and the grid is rebound from that file
 * after each change. The first '~'-separated token of the callback parameter picks the mode:
 * SaveRecords appends a row from the entry controls, BindForEditPartnerRecord fills the file from
 * database KYC detail rows, and Update rewrites the row open in the grid's edit form. Outcomes
 * reach the client through JSProperties flags. The file path is built from AppliNo, CompanyID and
 * _EntryProfileType, and SaveRecords sets AppliNo from the command.
 */
using System;
using System.Data;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxEditors;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Dispatches on the command token. The modes use separate if blocks, so a token that matches
    /// none of them leaves every flag null and changes nothing.
    /// </summary>
    protected void GvCHRecord_CustomCallback(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewCustomCallbackEventArgs e)
    {
        // For example, "SaveRecords~5~A100" splits into mode "SaveRecords", PeP code "5" and
        // application number "A100". The later tokens mean different things in each mode.
        string[] strSplitCommand = e.Parameters.Split('~');
        string strInsertMode = strSplitCommand[0];
        // These four flags are cleared first so the client sees only the flags set by this
        // callback. Which one is non-null tells the client which branch finished.
        GvCHRecord.JSProperties["cpRecordAdded"] = null;
        GvCHRecord.JSProperties["cpUpdtAlrt"] = null;
        GvCHRecord.JSProperties["cpUpdated"] = null;
        GvCHRecord.JSProperties["cpPartnerDocumentCheckng"] = null;


        #region Bind For Add Record

        if ((strInsertMode == "SaveRecords"))
        {
            // Token 1 is the politically-exposed code. It is stored as-is in PeP and also drives
            // the PepText below.
            string strIsPolitical = strSplitCommand[1];

            string strPepText = "";
            // Only codes 4, 5 and 6 get a text. Any other code leaves PepText as an empty string.
            if (strIsPolitical == "4")
            {
                strPepText = "Not Applicable";
            }
            else if (strIsPolitical == "5")
            {
                strPepText = "Related to Politically Exposed Person";
            }
            else if (strIsPolitical == "6")
            {
                strPepText = "Politically Exposed Person";
            }
            // The saved-records path is built from token 2 and checked before it is used. If it
            // does not resolve directly inside KRADoc, the callback returns without setting
            // AppliNo or writing, and all flags stay null.
            if (!IsInKraDocFolder("../KRA/KRADoc/KRAPartnerRecords_" + strSplitCommand[2] + "_" + CompanyID + "_" + _EntryProfileType + "_Saved"))
            {
                return;
            }
            // AppliNo is assigned only after the path check passes. The Update and
            // BindForEditPartnerRecord branches build their paths from this value.
            AppliNo = strSplitCommand[2];

            string strEntryType = EntryType;
            // "AddEdit" is stored as "ADD". Every other EntryType is stored unchanged.
            if (EntryType == "AddEdit")
            {
                strEntryType = "ADD";
            }

            // The IPV done-by id is the third '~'-token of the hidden field. For example,
            // "x~y~C12" yields "C12". An empty hidden value leaves the id empty and skips the
            // split.
            string strIPVDoneBy = "";
            if (TxtCHIPVby_hidden.Value !="")
            {
                strIPVDoneBy = TxtCHIPVby_hidden.Value.Split('~')[2];
            }           

            // fields, fieldsType and fieldsValue are parallel arrays of 29 entries, matched by
            // position. Adding a column means changing all three here and in the other two
            // branches that write records.
            string[] fields = { "Name", "DinUid", "PAN", "Address1", "Address2", "Address3", "PIN", "Country", "State", "City", "OPhone", "RPhone", "Mobile", "Email", "RelationshipApli", "PeP", "IPVDoneBy", "IPVDate", "RelationWithBroker","EntryType","StateOther","IPVContactType", "CountryText", "StateText", "CityText", "PepText", "RelText", "IPVContactTypeText", "IPVDoneByText" };
            // Every column is written with type "S".
            string[] fieldsType = { "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S" };
            // The code values come first and the display texts last. Each combo must have a
            // selected Value, because ToString is called on it. The IPV date is written as
            // month-day-year text.
            string[] fieldsValue = {
                                     TxtCHName.Text.Trim(),
                                     TxtCHUIN.Text.Trim(),
                                     TxtCHPan.Text.Trim(),
                                     TxtCHAddress1.Text.Trim(),
                                     TxtCHAddress2.Text.Trim(),
                                     TxtCHAddress3.Text.Trim(),
                                     TxtCHPin.Text.Trim(),
                                     ComboCHCountry.Value.ToString(),
                                     ComboCHState.Value.ToString(),
                                     ComboCHCity.Value.ToString(),
                                     TxtCHTelOfc.Text.Trim(),
                                     TxtCHTelRes.Text.Trim(),
                                     TxtCHMobileNo.Text.Trim(),
                                     TxtCHEmlID.Text.Trim(),
                                     ComboRelWthapli.Value.ToString(),
                                     strIsPolitical,
                                     strIPVDoneBy,
                                     System.Convert.ToDateTime(CHIpvDt.Date.ToString()).ToString("MM-dd-yyyy"),
                                     TxtRelWthBrokr.Text.Trim(),
                                     strEntryType,
                                     TxtStateCHOthr.Text.Trim(),
                                     ComboCHIPVConType.Value.ToString(),
                                     ComboCHCountry.Text.Trim(),
                                     ComboCHState.Text.Trim(),
                                     ComboCHCity.Text.Trim(),
                                     strPepText,
                                     ComboRelWthapli.Text.Trim(),
                                     ComboCHIPVConType.Text.Trim(),
									 TxtCHIPVby.Text.Trim()
                                    };


            // Each partner row is written under an element with this name.
            string strKRARecordXML = "KRARecord";
            KraXMLPath = "../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Saved";
            // Appends one record to the saved partner file. The grid is then rebound from the same
            // path so the new row shows.
            oGenericXML.Add_XML(KraXMLPath, fields, fieldsType, fieldsValue, strKRARecordXML);
            oGenericXML.BindXmlWithGridView(GvCHRecord, KraXMLPath);
            // "T" tells the client that a row was added.
            GvCHRecord.JSProperties["cpRecordAdded"] = "T";
        }

        #endregion Bind For Add Record

        // Fills the grid when an existing application is opened for editing.
        if (strInsertMode == "BindForEditPartnerRecord")
        {


            // Runs only when the trimmed ClntType is "N". For any other type this branch does
            // nothing, and cpRecordAdded stays null.
            if (ClntType.Trim() == "N")
            {
                DataSet nds = new DataSet();

                // The verifying file is read only to get the form number. Its first table's first
                // row supplies FormNo, so that row must exist.
                KraXMLPath = "../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Verifying";

                nds = oGenericXML.ReadXml(KraXMLPath);
                string strJoin = "Master_KYCDetail,Master_KYCMain";
                // The columns include subqueries that return display texts for city, state,
                // country, PeP, relationship, contact type and the IPV person's name. These texts
                // match the *Text columns written by the other branches. Style 105 makes the IPV
                // date day-month-year text.
                string strFields = "KYCDetail_MainID,KYCDetail_Name,KYCDetail_DinUid,KYCDetail_PAN,KYCDetail_Address1,KYCDetail_Address2,KYCDetail_Address3,KYCDetail_PIN,KYCDetail_Country,KYCDetail_State,KYCDetail_StateOther,KYCDetail_City,KYCDetail_OPhone,KYCDetail_RPhone,KYCDetail_Mobile,KYCDetail_Email,KYCDetail_Relationship,KYCDetail_PeP,KYCDetail_IPVDone,Convert(Varchar,KYCDetail_IPVDate,105) KYCDetail_IPVDate,KYCDetail_IPVDoneBy,KYCDetail_IPVContactType,KYCDetail_RelationWithBroker,(select ltrim(rtrim(city_name))from tbl_master_city where city_id=KYCDetail_City)CityText,(select ltrim(rtrim(state)) from tbl_master_state where id=KYCDetail_State)StateText,(select LTRIM(rtrim(cou_country)) from tbl_master_country where cou_id=KYCDetail_Country)CountryText,(select PoliticalConnection_Description from Master_PoliticalConnection where PoliticalConnection_ID=KYCDetail_PeP)PepText,(select pro_professionName from tbl_master_profession where pro_id = KYCDetail_Relationship)RelText,(select cnttpy_contactType from tbl_master_contactType where cnt_prefix=KYCDetail_IPVContactType)IPVContactTypeText,(select Ltrim(Rtrim(isnull(cnt_firstName,'')))+' '+Ltrim(Rtrim(isnull(cnt_middleName,'')))+' '+ Ltrim(Rtrim(isnull(cnt_lastName,''))) Name from tbl_master_contact where cnt_internalId=KYCDetail_IPVDoneBy)IPVDoneByText";
                // Single quotes in FormNo are doubled before the value is placed in the literal.
                // For example, O'Neil becomes O''Neil.
                string strWhereClause = "KYCDetail_MainID = KYCMain_ID and KYCMain_DocNo ='" + nds.Tables[0].Rows[0]["FormNo"].ToString().Replace("'", "''") + "'";
                DataTable DtKYC = oDBEngine.GetDataTable(strJoin, strFields, strWhereClause);


                // From here on, KraXMLPath points at the partner file that SaveRecords and Update
                // use.
                KraXMLPath = "../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Saved";

                // The partner file is filled from the database only when it does not exist yet and
                // EntryType is exactly "EDIT". An existing file is just bound. A missing file in
                // any other mode goes to oAspxHelper.BindGrid.
                if (!System.IO.File.Exists(Server.MapPath(KraXMLPath)) && EntryType == "EDIT")
                {
                    // With no KYC rows, nothing is written and the grid is not rebound here.
                    if (DtKYC.Rows.Count > 0)
                    {

                        // Each database row becomes one appended record, in the same 29-column
                        // order as SaveRecords. EntryType is stored as-is, not mapped to "ADD".
                        for (int iCount = 0; iCount < DtKYC.Rows.Count; iCount++)
                        {
                            string[] fields = { "Name", "DinUid", "PAN", "Address1", "Address2", "Address3", "PIN", "Country", "State", "City", "OPhone", "RPhone", "Mobile", "Email", "RelationshipApli", "PeP", "IPVDoneBy", "IPVDate", "RelationWithBroker","EntryType","StateOther","IPVContactType", "CountryText", "StateText", "CityText", "PepText", "RelText", "IPVContactTypeText", "IPVDoneByText" };
                            string[] fieldsType = { "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S" };
                            string[] fieldsValue = {
                                     DtKYC.Rows[iCount]["KYCDetail_Name"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_DinUid"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_PAN"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_Address1"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_Address2"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_Address3"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_PIN"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_Country"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_State"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_City"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_OPhone"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_RPhone"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_Mobile"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_Email"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_Relationship"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_PeP"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_IPVDoneBy"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_IPVDate"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_RelationWithBroker"].ToString(),
                                     EntryType,
                                     DtKYC.Rows[iCount]["KYCDetail_StateOther"].ToString(),
                                     DtKYC.Rows[iCount]["KYCDetail_IPVContactType"].ToString(),
                                     DtKYC.Rows[iCount]["CountryText"].ToString(),
                                     DtKYC.Rows[iCount]["StateText"].ToString(),
                                     DtKYC.Rows[iCount]["CityText"].ToString(),
                                     DtKYC.Rows[iCount]["PepText"].ToString(),
                                     DtKYC.Rows[iCount]["RelText"].ToString(),
                                     DtKYC.Rows[iCount]["IPVContactTypeText"].ToString(),
                                     DtKYC.Rows[iCount]["IPVDoneByText"].ToString()
                               };


                            string strKRARecordXML = "KRARecord";

                            oGenericXML.Add_XML(KraXMLPath, fields, fieldsType, fieldsValue, strKRARecordXML);
                        }
                        // The grid is bound once, after all rows have been appended.
                        oGenericXML.BindXmlWithGridView(GvCHRecord, KraXMLPath);

                    }
                }
                else if (System.IO.File.Exists(Server.MapPath(KraXMLPath)))
                {
                    oGenericXML.BindXmlWithGridView(GvCHRecord, KraXMLPath);
                }
                else
                {
                    oAspxHelper.BindGrid(GvCHRecord);
                }

                // "F" tells the client that the grid was loaded, not added to.
                GvCHRecord.JSProperties["cpRecordAdded"] = "F";

                // Before the branch ends, the shared KraXMLPath is set to the main saved-form file
                // rather than the partner file.
                KraXMLPath = "../KRA/KRADoc/KRA_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Saved";
            }
        }

        #region Update Record

        if (strInsertMode == "Update")
        {
            // Update_XML receives a 1-based position along with RowID. For example, editing the
            // third visible row gives EditingRowVisibleIndex 2, so strSelIndex is "3".
            int sel = GvCHRecord.EditingRowVisibleIndex + 1;
            string strSelIndex = sel.ToString();
            string RowID = GvCHRecord.GetRowValues(GvCHRecord.EditingRowVisibleIndex, "RowID").ToString();

            // Tokens 1 to 5 carry the client-side values of the city, state, country, PeP and IPV
            // contact-type combos, in that order.
            string strEditComboCHCity = strSplitCommand[1];
            string strEditComboCHState = strSplitCommand[2];
            string strEditComboCHCountry = strSplitCommand[3];
            string strEditComboPEP = strSplitCommand[4];
            string strEditComboCHIPVConType = strSplitCommand[5];

            string strEntryType = EntryType;
            if (EntryType == "AddEdit")
            {
                strEntryType = "ADD";
            }

            // The editors are found by ID inside the edit-form template, so the template IDs must
            // match these strings. The PeP combo's ID is "ComboPEP".
            ASPxTextBox TxtCHNameE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHNameE");
            ASPxTextBox TxtCHPanE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHPanE");
            ASPxTextBox TxtCHAddress1E = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHAddress1E");
            ASPxTextBox TxtCHAddress2E = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHAddress2E");
            ASPxTextBox TxtCHAddress3E = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHAddress3E");
            ASPxTextBox TxtCHPinE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHPinE");
            ASPxTextBox TxtCHEmlIDE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHEmlIDE");
            ASPxTextBox TxtCHTelOfcE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHTelOfcE");
            ASPxTextBox TxtCHTelResE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHTelResE");
            ASPxTextBox TxtCHMobileNoE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHMobileNoE");
            ASPxTextBox TxtCHUINE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHUINE");
            ASPxTextBox TxtStateCHOthrE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtStateCHOthrE");
            System.Web.UI.WebControls.TextBox TxtCHIPVbyE = (System.Web.UI.WebControls.TextBox)GvCHRecord.FindEditFormTemplateControl("TxtCHIPVbyE");
            System.Web.UI.WebControls.HiddenField TxtCHIPVbyE_hidden = (System.Web.UI.WebControls.HiddenField)GvCHRecord.FindEditFormTemplateControl("TxtCHIPVbyE_hidden");
            ASPxTextBox TxtRelWthBrokrE = (ASPxTextBox)GvCHRecord.FindEditFormTemplateControl("TxtRelWthBrokrE");
            ASPxDateEdit CHIpvDtE = (ASPxDateEdit)GvCHRecord.FindEditFormTemplateControl("CHIpvDtE");
            ASPxComboBox ComboCHCityE = (ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboCHCityE");
            ASPxComboBox ComboCHStateE = (ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboCHStateE");
            ASPxComboBox ComboCHCountryE = (ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboCHCountryE");
            ASPxComboBox ComboPEPE = (ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboPEP");
            ASPxComboBox ComboRelWthapliE = (ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboRelWthapliE");
            ASPxComboBox ComboCHIPVConTypeE = (ASPxComboBox)GvCHRecord.FindEditFormTemplateControl("ComboCHIPVConTypeE");

            // The posted values are pushed into the combos before validation. The state check and
            // the saved values then both use them.
            ComboCHCityE.Value = strEditComboCHCity;
            ComboCHStateE.Value = strEditComboCHState;
            ComboCHCountryE.Value = strEditComboCHCountry;

            ComboPEPE.Value = strEditComboPEP;
            ComboCHIPVConTypeE.Value = strEditComboCHIPVConType;

            // The checks run in order. The first failure sets a cpUpdtAlrt code and returns before
            // anything is written, and the edit form stays open.
            if (TxtCHNameE.Text == "")
            {
                GvCHRecord.JSProperties["cpUpdtAlrt"] = "Name";
                return;
            }
            else if (TxtCHPanE.Text == "")
            {
                GvCHRecord.JSProperties["cpUpdtAlrt"] = "Pan";
                return;
            }
            else if (TxtCHAddress1E.Text == "")
            {
                GvCHRecord.JSProperties["cpUpdtAlrt"] = "Adrs";
                return;
            }
            else if (TxtCHPinE.Text == "")
            {
                GvCHRecord.JSProperties["cpUpdtAlrt"] = "Pin";
                return;
            }
            else if (TxtCHTelOfcE.Text == "0" && TxtCHTelResE.Text == "0" && TxtCHMobileNoE.Text == "0")
            {
                GvCHRecord.JSProperties["cpUpdtAlrt"] = "Contct";
                return;
            }
            else if (ComboCHStateE.Value.ToString() == "99" && TxtStateCHOthrE.Text.Trim() == "")
            {
                GvCHRecord.JSProperties["cpUpdtAlrt"] = "OtherState";
                return;
            }

            // The path is rebuilt from the current AppliNo. It must match the path that
            // SaveRecords wrote to.
            KraXMLPath = "../KRA/KRADoc/KRAPartnerRecords_" + AppliNo + "_" + CompanyID + "_" + _EntryProfileType + "_Saved";

            string[] fields = { "Name", "DinUid", "PAN", "Address1", "Address2", "Address3", "PIN", "Country", "State", "City", "OPhone", "RPhone", "Mobile", "Email", "RelationshipApli", "PeP", "IPVDoneBy", "IPVDate", "RelationWithBroker","EntryType","StateOther","IPVContactType", "CountryText", "StateText", "CityText", "PepText", "RelText", "IPVContactTypeText", "IPVDoneByText" };
            string[] fieldsType = { "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S", "S" };
            // Unlike SaveRecords, PepText here is the PeP combo's text rather than a mapped
            // string. IPVDoneBy needs a hidden value with at least three '~'-tokens.
            string[] fieldsValue = {
                                     TxtCHNameE.Text,
                                     TxtCHUINE.Text,
                                     TxtCHPanE.Text,
                                     TxtCHAddress1E.Text,
                                     TxtCHAddress2E.Text,
                                     TxtCHAddress3E.Text,
                                     TxtCHPinE.Text,
                                     ComboCHCountryE.Value.ToString(),
                                     ComboCHStateE.Value.ToString(),
                                     ComboCHCityE.Value.ToString(),
                                     TxtCHTelOfcE.Text,
                                     TxtCHTelResE.Text,
                                     TxtCHMobileNoE.Text,
                                     TxtCHEmlIDE.Text,
                                     ComboRelWthapliE.Value.ToString(),
                                     ComboPEPE.Value.ToString(),
                                     TxtCHIPVbyE_hidden.Value.Split('~')[2],
                                     System.Convert.ToDateTime(CHIpvDtE.Date.ToString()).ToString("MM-dd-yyyy"),
                                     TxtRelWthBrokrE.Text,
                                     strEntryType,
                                     TxtStateCHOthrE.Text.Trim(),
                                     ComboCHIPVConTypeE.Value.ToString(),
                                     ComboCHCountryE.Text.Trim(),
                                     ComboCHStateE.Text.Trim(),
                                     ComboCHCityE.Text.Trim(),
                                     ComboPEPE.Text.Trim(),
                                     ComboRelWthapliE.Text.Trim(),
                                     ComboCHIPVConTypeE.Text.Trim(),
									 TxtCHIPVbyE.Text.Trim()
                                };

            string strKRARecordXML = "KRARecord";

            // The record is located with the 1-based position and RowID, and its 29 columns are
            // overwritten with the new values.
            oGenericXML.Update_XML(KraXMLPath, fields, fieldsType, fieldsValue, strKRARecordXML, strSelIndex, RowID);

            // The edit form is closed before rebinding, so the grid shows the updated row in
            // browse mode.
            GvCHRecord.CancelEdit();
            // "U" tells the client that the row was updated.
            GvCHRecord.JSProperties["cpUpdated"] = "U";
            oGenericXML.BindXmlWithGridView(GvCHRecord, KraXMLPath);
        }
        #endregion Update Record

    }

    /// <summary>
    /// Returns true only when xmlPath resolves to a file directly inside KRADoc. Both sides are
    /// made full paths, and the base loses its trailing separator because GetDirectoryName returns
    /// none. The comparison ignores case. For example,
    /// "../KRA/KRADoc/KRAPartnerRecords_A1_..._Saved" passes. An application number containing
    /// "/../x" resolves to another folder and returns false, as does any subfolder of KRADoc.
    /// </summary>
    private bool IsInKraDocFolder(string xmlPath)
    {
        string baseDir = System.IO.Path.GetFullPath(Server.MapPath("../KRA/KRADoc/")).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
        string fileDir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Server.MapPath(xmlPath)));
        return string.Equals(fileDir, baseDir, StringComparison.OrdinalIgnoreCase);
    }
}
