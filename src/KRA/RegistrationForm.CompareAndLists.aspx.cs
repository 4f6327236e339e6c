/*
 * Compares two saved copies of a KRA registration record and fills the page's lookup controls.
 * CompareDataFromXml calls GetComparedXmlFilesData to find the counterpart of the given XML file.
 * That method merges the two files through GenericXML and normalises them with a DataSet.
 * CompareDataFromXml then sends the merged XML to the KraVerification procedure and turns each
 * "Red" result column into a list of page element ids. The Bind methods fill combos and radio
 * lists from master tables or fixed tables, or attach onkeyup CallAjax handlers. They rely on the
 * page's shared helper fields (oDBEngine, oAspxHelper, oGenericMethod) and on values already in
 * Session.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Returns "inactiveIds!redIds", where each id ends in '~'. For example, if only FName comes
    /// back "Red", the part after '!' is "Row0_Col1~" and every other id goes before it. If the
    /// procedure returns no rows, both lists stay null, and concatenating nulls gives just "!".
    /// </summary>
    protected string CompareDataFromXml(string fileName)
    {
        // This is empty when the counterpart file is not found. The procedure is still called in
        // that case, with an empty KraXML value.
        string DeserializedXml = GetComparedXmlFilesData(fileName);
        string formNoColourFromTable = null;

        // Each entry is a pipe-separated spec: name|db type|size|value|direction. A size of -1 is
        // used for the unbounded values (company hierarchy and the XML). FormNo and
        // Session["userCompanyHierarchy"] must already be set, because ToString on a missing
        // session entry throws.
        String[] CompareParamList = new string[]{
            "CallFor|"+GenericStoreProcedure.ParamDBType.VarChar+"|30|Record|"+GenericStoreProcedure.ParamType.In+"",
            "CallBy|"+GenericStoreProcedure.ParamDBType.VarChar+"|100|DoubleVerifyDetail|"+GenericStoreProcedure.ParamType.In+"",
            "FromDate|"+GenericStoreProcedure.ParamDBType.DateTime+"|30|1900-01-01|"+GenericStoreProcedure.ParamType.In+"",
            "ToDate|"+GenericStoreProcedure.ParamDBType.DateTime+"|30|1900-01-01|"+GenericStoreProcedure.ParamType.In+"",
            "FormNo|"+GenericStoreProcedure.ParamDBType.VarChar+"|16|"+FormNo+"|"+GenericStoreProcedure.ParamType.In+"",
            "Company|"+GenericStoreProcedure.ParamDBType.VarChar+"|-1|"+Session["userCompanyHierarchy"].ToString()+"|"+GenericStoreProcedure.ParamType.In+"",
            "KraXML|"+GenericStoreProcedure.ParamDBType.VarChar+"|-1|"+DeserializedXml+"|"+GenericStoreProcedure.ParamType.In+"",
            "KraXMLMakerPartner|"+GenericStoreProcedure.ParamDBType.VarChar+"|-1|"+string.Empty+"|"+GenericStoreProcedure.ParamType.In+"",
            "ParentPartnerID|"+GenericStoreProcedure.ParamDBType.VarChar+"|16|"+string.Empty+"|"+GenericStoreProcedure.ParamType.In+"",
        };

        // A new helper is created on every call and stored in the page field, replacing any
        // earlier instance.
        oGenericStoreProcedure = new GenericStoreProcedure();
        DataSet ds = oGenericStoreProcedure.Procedure_DataSet(CompareParamList, "KraVerification");
        // Both lists start as null. C# string concatenation treats null as empty, so the first
        // append simply yields the id.
        string inActiveList = null;
        string redList = null;

        // Only the first row of the first table is read. Every column named below must exist in
        // it, because the DataRow indexer throws for an unknown column name.
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            // The rule for every block below: the literal "Red" puts the element id in redList,
            // and anything else goes to inactiveList. That includes DBNull, which Convert.ToString
            // turns into an empty string. Each id therefore lands in exactly one of the two lists.
            if (Convert.ToString(ds.Tables[0].Rows[0]["FormNo"]) == "Red")
            {
                // The ids are page element names and do not follow the column order. FormNo maps
                // to Row01_Col1, while ApplicatnNo maps to Row00_Col1.
                redList = redList + "Row01_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row01_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["ApplicatnNo"]) == "Red")
            {
                redList = redList + "Row00_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row00_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["ApplicatnDt"]) == "Red")
            {
                redList = redList + "Row00_Col3~";
            }
            else
            {
                inActiveList = inActiveList + "Row00_Col3~";
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["BranchName"]) == "Red")
            {
                redList = redList + "Row01_Col5~";
            }
            else
            {
                inActiveList = inActiveList + "Row01_Col5~";
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["FName"]) == "Red")
            {
                redList = redList + "Row0_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row0_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["MName"]) == "Red")
            {
                redList = redList + "Row0_Col2~";
            }
            else
            {
                inActiveList = inActiveList + "Row0_Col2~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["LName"]) == "Red")
            {
                redList = redList + "Row0_Col3~";
            }
            else
            {
                inActiveList = inActiveList + "Row0_Col3~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["FatherName"]) == "Red")
            {
                redList = redList + "Row4_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row4_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["Gender"]) == "Red")
            {
                redList = redList + "Row5_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row5_Col1~";
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["MrgStatus"]) == "Red")
            {
                redList = redList + "Row6_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row6_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["DOB"]) == "Red")
            {
                redList = redList + "Row7_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row7_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["DateOfInCorp"]) == "Red")
            {
                redList = redList + "Row1_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row1_Col1~";
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["PlaceOfInCorp"]) == "Red")
            {
                redList = redList + "Row2_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row2_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["Nationality"]) == "Red")
            {
                redList = redList + "Row8_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row8_Col1~";
            }
            // Two result columns share one element, and it is red if either is red.
            if (Convert.ToString(ds.Tables[0].Rows[0]["Status"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["SatusOthr"]) == "Red")
            {
                redList = redList + "Row9_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row9_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["PanExmpt"]) == "Red")
            {
                redList = redList + "Row10_Col3~";
            }
            else
            {
                inActiveList = inActiveList + "Row10_Col3~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["PanNo"]) == "Red")
            {
                redList = redList + "Row10_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row10_Col1~";
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["UID"]) == "Red")
            {
                redList = redList + "Row12_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row12_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["CompnyRegNO"]) == "Red")
            {
                redList = redList + "Row11_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row11_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["CommencemntDt"]) == "Red")
            {
                redList = redList + "Row3_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row3_Col1~";
            }


            // Not every target follows the RowN_ColM pattern. Here and at divOthrID, a named div
            // is flagged instead.
            if (Convert.ToString(ds.Tables[0].Rows[0]["PanExmptPrf"]) == "Red")
            {
                redList = redList + "DivPanExempt~";
            }
            else
            {
                inActiveList = inActiveList + "DivPanExempt~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["IdPrf"]) == "Red")
            {
                redList = redList + "Row13_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row13_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["IdPrfOthr"]) == "Red")
            {
                redList = redList + "divOthrID~";
            }
            else
            {
                inActiveList = inActiveList + "divOthrID~";
            }

            // The seven correspondence-address columns collapse into one element, so a difference
            // in any single part marks the whole address row red.
            if (Convert.ToString(ds.Tables[0].Rows[0]["Adrs1"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["Adrs2"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["Adrs3"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["Pin"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["Country"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["State"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["City"]) == "Red")
            {
                redList = redList + "Row15_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row15_Col1~";
            }

            // The office phone, residence phone, mobile, fax and email results all drive the
            // single Row19_Col1 element.
            if (Convert.ToString(ds.Tables[0].Rows[0]["OfcPhn"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["ResPhn"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["Mobile"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["Fax"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["EmailID"]) == "Red")
            {
                redList = redList + "Row19_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row19_Col1~";
            }

            // Proof type, other proof and validity date share one flag on Row16_Col1.
            if (Convert.ToString(ds.Tables[0].Rows[0]["AddressPrf"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["OthrAddressPrf"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["AddressPrfValidDt"]) == "Red")
            {
                redList = redList + "Row16_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row16_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["AdrsSame"]) == "Red")
            {
                redList = redList + "Row17_Col3~";
            }
            else
            {
                inActiveList = inActiveList + "Row17_Col3~";
            }

            // The P-prefixed columns are the second address set and mirror the block at the Adrs
            // columns. They map to Row16_Col2, beside the Row16_Col1 proof flag.
            if (Convert.ToString(ds.Tables[0].Rows[0]["PAdrs1"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["PAdrs2"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["PAdrs3"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["PPin"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["PCountry"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["PState"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["PCity"]) == "Red")
            {
                redList = redList + "Row16_Col2~";
            }
            else
            {
                inActiveList = inActiveList + "Row16_Col2~";
            }

            // The second address set has its own proof flag, which is separate from the Row16_Col1
            // flag above.
            if (Convert.ToString(ds.Tables[0].Rows[0]["PAddressPrf"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["POthrAddressPrf"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["PAddressPrfValidDt"]) == "Red")
            {
                redList = redList + "Row18_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row18_Col1~";
            }

            // Income, net worth and net worth date form one group, flagged on Row20_Col1.
            if (Convert.ToString(ds.Tables[0].Rows[0]["GrsAnlIncm"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["NetWrth"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["NetWrthDt"]) == "Red")
            {
                redList = redList + "Row20_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row20_Col1~";
            }

            // Occupation, its "other" text and its details are grouped on Row21_Col1.
            if (Convert.ToString(ds.Tables[0].Rows[0]["Occupation"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["OccupationOthr"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["OccupationDetails"]) == "Red")
            {
                redList = redList + "Row21_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row21_Col1~";
            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["PEP"]) == "Red")
            {
                redList = redList + "Row22_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row22_Col1~";
            }


            if (Convert.ToString(ds.Tables[0].Rows[0]["OtherInfo"]) == "Red")
            {
                redList = redList + "Row24_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row24_Col1~";
            }

            // The three activity columns are grouped on Row23_Col1, even though OtherInfo above
            // uses Row24_Col1.
            if (Convert.ToString(ds.Tables[0].Rows[0]["ForexServces"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["Gaming"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["MoneyLending"]) == "Red")
            {
                redList = redList + "Row23_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row23_Col1~";
            }

            // The IPV person, the IPV date and the relation-with-broker column share the last
            // element, Row25_Col1.
            if (Convert.ToString(ds.Tables[0].Rows[0]["IPVDoneby"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["IPVDt"]) == "Red" || Convert.ToString(ds.Tables[0].Rows[0]["RelatnWthBrokr"]) == "Red")
            {
                redList = redList + "Row25_Col1~";
            }
            else
            {
                inActiveList = inActiveList + "Row25_Col1~";
            }
        }
        // A caller can split on '!' and then on '~'. Because every id carries a trailing '~',
        // splitting a part on '~' leaves one empty last entry.
        formNoColourFromTable = inActiveList + "!" + redList;
        return formNoColourFromTable;
    }

    /// <summary>
    /// Finds the counterpart of fileName by swapping the _C_ and _M_ markers, for example
    /// "A_C_Verifying.xml" becomes "A_M_Verifying.xml". It falls back to the "_Saved" form of that
    /// name, then returns the merged XML of both files as text, or an empty string if the
    /// counterpart is not found.
    /// </summary>
    protected string GetComparedXmlFilesData(string fileName)
    {
        string allFileName = null;
        string folderpath = "../KRA/KRADoc/";
        string currentFileName = null;
        string savedFileName = null;
        string verifyFileName = fileName;

        // If the name holds neither marker, the Replace changes nothing, and the "counterpart" is
        // the same file.
        if (fileName.Contains("_C_"))
        {
            currentFileName = fileName.Replace("_C_", "_M_");
        }
        else
        {
            currentFileName = fileName.Replace("_M_", "_C_");
        }

        // If the _Verifying counterpart is absent, the _Saved name is tried. For example,
        // "A_M_Verifying.xml" becomes "A_M_Saved.xml".
        if (!File.Exists(Server.MapPath(folderpath + currentFileName)))
        {
            savedFileName = currentFileName.Replace("_Verifying", "_Saved");
        }
        else
        {
            savedFileName = currentFileName;
        }


        string DeserializedXml = null;
        string XmlDataSet = string.Empty;
        string[] XmlFileListParam = null;
        // This existence check uses the app-relative folder, while the reads below build the path
        // from the current page directory plus /KRADoc/. Both must point at the same folder.
        if (File.Exists(Server.MapPath(folderpath + savedFileName)))
        {
            string path = Server.MapPath(".") + "/KRADoc/";
            FileInfo verifyFile = new FileInfo(path + verifyFileName);
            FileInfo houseOrRetailFile = new FileInfo(path + savedFileName);
            // The names are joined with '~' and split again, which gives a two-element array. The
            // file being verified comes first and the counterpart second, and AppendXMLFiles
            // receives them in that order.
            allFileName = verifyFile.FullName + "~" + houseOrRetailFile.FullName;
            XmlFileListParam = (allFileName).Split('~');
            oGenericXML = new GenericXML();
            DeserializedXml = oGenericXML.AppendXMLFiles(path, XmlFileListParam);

            DataSet dsResponse = new DataSet();
            // The string overload of ReadXml treats its argument as a file name or URL. So the
            // value returned by AppendXMLFiles is read as a location, not as XML text.
            dsResponse.ReadXml(DeserializedXml);
            // GetXml writes the loaded DataSet back out as one XML string. That string is what
            // CompareDataFromXml passes as KraXML.
            XmlDataSet = dsResponse.GetXml();
        }
        return XmlDataSet;
    }

    private void BindShowBranchHierarchy()
    {
        // Attaches a keyup autocomplete to the branch box, passing the branch data built from the
        // user's branch hierarchy in Session. The session entry must be set, or ToString throws.
        TxtBranch.Attributes.Add("onkeyup", "CallAjax(this,'GenericAjaxList',event,'" + oGenericMethod.GetALLBranch(Session["userbranchHierarchy"].ToString()) + "')");
    }
    private void BindCity()
    {
        // One query feeds five city combos, which all share the same DataTable.
        DataTable dt = oDBEngine.GetDataTable("tbl_master_city", "city_name,city_id", null);

        oAspxHelper.Bind_Combo(ComboCity, dt, "city_name", "city_id", 0);
        oAspxHelper.Bind_Combo(ComboCityP, dt, "city_name", "city_id", 0);
        oAspxHelper.Bind_Combo(ComboIncorpPlc, dt, "city_name", "city_id", 0);
        oAspxHelper.Bind_Combo(ComboCHCity, dt, "city_name", "city_id", 0);
        oAspxHelper.Bind_Combo(cmbJDCity, dt, "city_name", "city_id", 0);
    }
    private void BindState()
    {
        DataTable dt = oDBEngine.GetDataTable("tbl_master_state", "state,id", null);

        // The state combos pass a state name as the last Bind_Combo argument, whereas the other
        // binders pass 0.
        oAspxHelper.Bind_Combo(ComboState, dt, "state", "id", "West Bengal");
        oAspxHelper.Bind_Combo(ComboStateP, dt, "state", "id", "West Bengal");
        oAspxHelper.Bind_Combo(ComboCHState, dt, "state", "id", "West Bengal");
        oAspxHelper.Bind_Combo(cmbJDState, dt, "state", "id", "West Bengal");
        // "Others" with value 99 is appended after binding, so it sits last in three of the four
        // state combos. cmbJDState does not get it.
        ComboState.Items.Add(new ListEditItem("Others", "99"));
        ComboStateP.Items.Add(new ListEditItem("Others", "99"));
        ComboCHState.Items.Add(new ListEditItem("Others", "99"));
    }

    private void BindCountry()
    {
        DataTable dt = oDBEngine.GetDataTable("tbl_master_country", "cou_country,cou_id", null);
        oAspxHelper.Bind_Combo(ComboCountry, dt, "cou_country", "cou_id", 0);
        oAspxHelper.Bind_Combo(ComboCountryP, dt, "cou_country", "cou_id", 0);
        oAspxHelper.Bind_Combo(ComboCHCountry, dt, "cou_country", "cou_id", 0);
        oAspxHelper.Bind_Combo(cmbJDCountry, dt, "cou_country", "cou_id", 0);
    }

    private void BindAccountTypeHolderFlag()
    {
        // DataColumns added without a type hold strings, so the ids stored here are "0" to "2" as
        // text.
        System.Data.DataTable dt = new System.Data.DataTable();
        dt.Columns.Add("Id");
        dt.Columns.Add("Name");

        DataRow dr = dt.NewRow();
        dr["Id"] = "0";
        dr["Name"] = "Not Applicable";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "1";
        dr["Name"] = "US Reportable";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "2";
        dr["Name"] = "Other Reportable";
        dt.Rows.Add(dr);
        oAspxHelper.Bind_Combo(cmbAccHolderTypeFlag, dt, "Name", "Id", 0);

    }
    private void BindAccountHolderType()
    {
        // Only rows with AccountTypeTypeOfRecord = 0 are offered.
        DataTable dt = oDBEngine.GetDataTable("Master_AccountHolderType", "AccountTypeDescription,AccountTypeId", "AccountTypeTypeOfRecord=0");

        oAspxHelper.Bind_Combo(cmbAccHolderType, dt, "AccountTypeDescription", "AccountTypeId", 0);
    }
    private void BindAccountType()
    {
        // Unlike most fixed lists here, this one puts a "Select" entry with id 0 as its first row.
        System.Data.DataTable dt = new System.Data.DataTable();
        dt.Columns.Add("Id");
        dt.Columns.Add("Name");

        DataRow dr = dt.NewRow();

        dr["Id"] = "0";
        dr["Name"] = "Select";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "1";
        dr["Name"] = "Normal";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "2";
        dr["Name"] = "Small";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "3";
        dr["Name"] = "Simplified";
        dt.Rows.Add(dr);



        oAspxHelper.Bind_Combo(AccType, dt, "Name", "Id", 0);
    }
    private void BindCountryOfIncorporation()
    {
        // Each country-based binder runs its own query on the same table and columns as
        // BindCountry, rather than reusing BindCountry's result.
        DataTable dt = oDBEngine.GetDataTable("tbl_master_country", "cou_country,cou_id", null);
        oAspxHelper.Bind_Combo(cmbCountryOfIncorporation, dt, "cou_country", "cou_id", 0);
    }
    private void BindCountryOfIncorporationAsPerTaxLaw()
    {
        DataTable dt = oDBEngine.GetDataTable("tbl_master_country", "cou_country,cou_id", null);
        oAspxHelper.Bind_Combo(cmbCountryresidenceTaxLaws, dt, "cou_country", "cou_id", 0);
    }
    private void BindIdentificationType()
    {
        DataTable dt = oDBEngine.GetDataTable("Master_KRAIdentification", "IdentificationCategory,IdentificationId", null);
        oAspxHelper.Bind_Combo(cmdIdentificationType, dt, "IdentificationCategory", "IdentificationId", 0);
    }

    private void BindTINCountryBind()
    {
        DataTable dt = oDBEngine.GetDataTable("tbl_master_country", "cou_country,cou_id", null);
        oAspxHelper.Bind_Combo(cmbTINCountry, dt, "cou_country", "cou_id", 0);
    }

    private void BindResidentStatus()
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        dt.Columns.Add("Id");
        dt.Columns.Add("Name");

        DataRow dr = dt.NewRow();
        dr["Id"] = "1";
        dr["Name"] = "Resident Individual";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "2";
        dr["Name"] = "Non Resident Indian";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "3";
        dr["Name"] = "Foreign National";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "4";
        dr["Name"] = "Person of Indian Origin";
        dt.Rows.Add(dr);

        oAspxHelper.Bind_Combo(cmbResidentialStatus, dt, "Name", "Id", 0);
    }
    private void BindJurisdictionResident()
    {
        DataTable dt = oDBEngine.GetDataTable("tbl_master_country", "cou_country,cou_id", null);
        oAspxHelper.Bind_Combo(cmbJurisdictionofresidence, dt, "cou_country", "cou_id", 0);
    }
    private void BindCountryOfBirth()
    {
        DataTable dt = oDBEngine.GetDataTable("tbl_master_country", "cou_country,cou_id", null);
        oAspxHelper.Bind_Combo(cmbCountryofBirth, dt, "cou_country", "cou_id", 0);
    }

    private void BindAddressType()
    {
        // Ids 1 to 5 are bound to three address-type combos, which all share one table.
        System.Data.DataTable dt = new System.Data.DataTable();
        dt.Columns.Add("Id");
        dt.Columns.Add("Name");

        DataRow dr = dt.NewRow();
        dr["Id"] = "1";
        dr["Name"] = " Resident/Business";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "2";
        dr["Name"] = "Residential";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "3";
        dr["Name"] = "Business";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "4";
        dr["Name"] = "Registered Office";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "5";
        dr["Name"] = "Unspecified";
        dt.Rows.Add(dr);

        oAspxHelper.Bind_Combo(cmbAddressType, dt, "Name", "Id", 0);
        oAspxHelper.Bind_Combo(cmbPaddressType, dt, "Name", "Id", 0);
        oAspxHelper.Bind_Combo(cmbJDAddType, dt, "Name", "Id", 0);

    }

    /// <summary>
    /// The three ids describe how the jurisdiction address relates to the other addresses, and they
    /// feed only cmbJDAddressType.
    /// </summary>
    private void BindJDAddressType()
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        dt.Columns.Add("Id");
        dt.Columns.Add("Name");

        DataRow dr = dt.NewRow();
        dr["Id"] = "1";
        dr["Name"] = "Address in jurisdiction same as Current/Permanent/ Overseas address";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "2";
        dr["Name"] = "Address in jurisdiction same as Correspondence/ Local address";
        dt.Rows.Add(dr);

        dr = dt.NewRow();
        dr["Id"] = "3";
        dr["Name"] = "Address in jurisdiction is different";
        dt.Rows.Add(dr);

        oAspxHelper.Bind_Combo(cmbJDAddressType, dt, "Name", "Id", 0);


    }

    private void BindShowNationality()
    {
        // Excludes cou_id 1, and the column list below limits the result to ten distinct names.
        // The text RequestLetter stays inside the Like pattern as written.
        string filter = "tbl_master_country where cou_id <> 1 and cou_country Like '%RequestLetter%'";
        string columns = "distinct top 10 ltrim(rtrim(isnull(cou_country,''))) as Nationality,cou_id,cou_country";

        string orderBy = "";
        string whereClause = "";
        string keyFieldName = "";

        // The spec is filter, columns, where, key and order-by joined with '$'. The first three
        // separators carry a leading space, but the last does not.
        string SqlReplace = filter + " $" + columns + " $" + whereClause + " $" + keyFieldName + "$" + orderBy;
        // Single quotes are backslash-escaped because the spec is placed inside a single-quoted
        // JavaScript string argument of CallAjax.
        SqlReplace = SqlReplace.Replace("'", "\\'");
        TxtOthr.Attributes.Add("onkeyup", "CallAjax(this,'GenericAjaxList',event,'" + GenericAjaxList.Allow(SqlReplace) + "')");
    }

    private void BindAddressPrf()
    {
        // Keeps only proofs that have at least one of the three external ids set.
        DataTable dt = oDBEngine.GetDataTable("Master_AddressProof", "AddressProof_Description,AddressProof_ID", "AddressProof_CVLID is not null or AddressProof_DotExID is not null or AddressProof_NDMLId is not null");
        oAspxHelper.Bind_Combo(ComboCrpndsAdrs, dt, "AddressProof_Description", "AddressProof_ID", 0);
        // "Select" with value 0 is inserted at the top after binding and selected, so the first
        // real proof is never preselected.
        ComboCrpndsAdrs.Items.Insert(0, new DevExpress.Web.ASPxEditors.ListEditItem("Select", "0"));
        ComboCrpndsAdrs.SelectedIndex = 0;
        oAspxHelper.Bind_Combo(ComboRegAdrs, dt, "AddressProof_Description", "AddressProof_ID", 0);
        ComboRegAdrs.Items.Insert(0, new DevExpress.Web.ASPxEditors.ListEditItem("Select", "0"));
        ComboRegAdrs.SelectedIndex = 0;
    }
    private void BindPEP()
    {
        DataTable dt = oDBEngine.GetDataTable("Master_PoliticalConnection", "PoliticalConnection_Description,PoliticalConnection_ID", null);
        // The same political-connection table fills both radio lists: rdPEP and rdCHPep.
        oAspxHelper.Bind_RadioButtonList(rdPEP, dt, "PoliticalConnection_Description", "PoliticalConnection_ID", 0);
        oAspxHelper.Bind_RadioButtonList(rdCHPep, dt, "PoliticalConnection_Description", "PoliticalConnection_ID", 0);
    }

    private void BindIPVContactType()
    {
        // The four prefixes in the filter decide which contact types the IPV combos offer. The
        // combos store the prefix, not a numeric id.
        DataTable dt = oDBEngine.GetDataTable("tbl_master_contactType", "cnttpy_contactType,cnt_prefix", "cnt_prefix ='EM' or cnt_prefix ='SB' or cnt_prefix ='BO' or cnt_prefix ='RA'");
        //Employee
        //Sub Broker
        //Branch Office
        //Remisiors Branch
        oAspxHelper.Bind_Combo(ComboIPVConType, dt, "cnttpy_contactType", "cnt_prefix", 0);
        // The partner IPV combo shares the same table, so both combos list the same prefixes.
        oAspxHelper.Bind_Combo(ComboCHIPVConType, dt, "cnttpy_contactType", "cnt_prefix", 0);
    }

    /// <summary>
    /// Builds the autocomplete spec for an IPV name box, filtered to one contact type. A null
    /// CntType becomes empty, and its quotes are doubled for SQL. For example, O'B becomes O''B,
    /// and after the escape below it becomes O\'\'B inside the JavaScript.
    /// </summary>
    private void BindShowIPVName(string CntType, TextBox TxtIPV)
    {
        string filter = "tbl_master_contact where cnt_contactType = '" + (CntType ?? string.Empty).Replace("'", "''") + "' and (cnt_firstName Like '%RequestLetter%')";

        string columns = string.Empty;

        // The Designation column is built as "Main~designation~internalId" for TxtIPVby and as
        // "Partner~designation~internalId" for TxtCHIPVby. For any other box, the columns part of
        // the spec stays empty.
        if (TxtIPV == TxtIPVby)
        {
            columns = "distinct top 10 Ltrim(Rtrim(isnull(cnt_firstName,'')))+' '+Ltrim(Rtrim(isnull(cnt_middleName,'')))+' '+ Ltrim(Rtrim(isnull(cnt_lastName,''))) Name,'Main~'+isnull((select deg_designation from tbl_master_designation where deg_id=cnt_designation),'')+'~'+cnt_internalId Designation,cnt_contactType,cnt_firstName,cnt_middleName,cnt_lastName";
        }
        else if (TxtIPV == TxtCHIPVby)
        {
            columns = "distinct top 10 Ltrim(Rtrim(isnull(cnt_firstName,'')))+' '+Ltrim(Rtrim(isnull(cnt_middleName,'')))+' '+ Ltrim(Rtrim(isnull(cnt_lastName,''))) Name,'Partner~'+isnull((select deg_designation from tbl_master_designation where deg_id=cnt_designation),'')+'~'+cnt_internalId Designation,cnt_contactType,cnt_firstName,cnt_middleName,cnt_lastName";
        }

        string orderBy = "";

        string whereClause = "";

        string keyFieldName = "";

        // This uses the same '$'-joined layout as BindShowNationality: filter, columns, where,
        // key, order-by.
        string SqlReplace = filter + " $" + columns + " $" + whereClause + " $" + keyFieldName + "$" + orderBy;
        SqlReplace = SqlReplace.Replace("'", "\\'");

        // The handler is attached to the text box that was passed in, so calling this for each IPV
        // box gives each its own query.
        TxtIPV.Attributes.Add("onkeyup", "CallAjax(this,'GenericAjaxList',event,'" + GenericAjaxList.Allow(SqlReplace) + "')");



    }


}
