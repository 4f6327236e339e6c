/*
 * Server side of the DevExpress callbacks for a registration form's status list and its common,
 * identity and address panels. Each handler splits its callback parameter on '~' and uses the
 * first token to pick an action. Save actions set page-level flags and then call WriteIntoXML.
 * Bind-for-edit actions load a DataSet through oGenericXML.ReadXml(KraXMLPath) and copy fields of
 * the first row of its first table into the panel's controls. Handlers report back to client
 * script only through JSProperties entries, which they null at the start and set to "T" when an
 * action completes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxEditors;
using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;
using System.Net.Mail;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page
{
    #region [ Panel Enable Disable - Callback then Cleanup Control]

    /// <summary>
    /// Fills ComboStatus with one of two fixed option lists chosen by the callback parameter. The
    /// second '~' token is echoed back unchanged for client script. Example: "IndividualBind~X"
    /// adds three options plus "Select" and returns "X" in cpSetText.
    /// </summary>
    protected void ComboStatus_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        #region [Used for Design - Not Deletable]

        // Cleared first so the client only receives cpSetText when one of the two bind branches
        // below runs; any other action token leaves it null.
        ComboStatus.JSProperties["cpSetText"] = null;

        #endregion

        #region [Split Function - Not Deletable]

        string strPara = e.Parameter;
        string strNRICode;
        // Split('~') yields at least one element, so arrPara[0] is always present. A null
        // parameter would throw here, before any branch runs.
        string[] arrPara = strPara.Split('~');
        string strType = arrPara[0];

        #endregion

        // The two checks are separate ifs, not else-if, but strType holds one value, so at most
        // one branch runs. An unknown token adds no items and returns only the null cpSetText.
        if (strType == "IndividualBind")
        {
            ComboStatus.Items.Add(new ListEditItem("Resident Individual", "1"));
            ComboStatus.Items.Add(new ListEditItem("Non Resident", "29"));
            ComboStatus.Items.Add(new ListEditItem("Foreign National", "46"));
            // Inserting at index 0 after the Adds puts the "Select" placeholder (value "0") above
            // the real options. SelectedIndex 0 then makes it the shown choice.
            ComboStatus.Items.Insert(0, new ListEditItem("Select", "0"));
            ComboStatus.SelectedIndex = 0;
            // Needs a second token. A parameter of just "IndividualBind" has one element, and this
            // index throws IndexOutOfRangeException after the items were already added.
            strNRICode = arrPara[1];
            ComboStatus.JSProperties["cpSetText"] = strNRICode;
        }

        if (strType == "NonIndividualBind")
        {
            ComboStatus.Items.Add(new ListEditItem("Private Limited Co", "47"));
            ComboStatus.Items.Add(new ListEditItem("Public Ltd. Co.", "48"));
            ComboStatus.Items.Add(new ListEditItem("Body Corporate", "17"));
            ComboStatus.Items.Add(new ListEditItem("Partnership", "2"));
            ComboStatus.Items.Add(new ListEditItem("Trust", "18"));
            ComboStatus.Items.Add(new ListEditItem("Charities", "50"));
            ComboStatus.Items.Add(new ListEditItem("NGO's", "45"));
            ComboStatus.Items.Add(new ListEditItem("FI", "19"));
            ComboStatus.Items.Add(new ListEditItem("FII", "20"));
            ComboStatus.Items.Add(new ListEditItem("HUF", "21"));
            ComboStatus.Items.Add(new ListEditItem("AOP", "22"));
            ComboStatus.Items.Add(new ListEditItem("Bank", "23"));
            ComboStatus.Items.Add(new ListEditItem("Government Body", "24"));
            ComboStatus.Items.Add(new ListEditItem("Non-Government Organization", "25"));
            ComboStatus.Items.Add(new ListEditItem("Defense Establishment", "26"));
            ComboStatus.Items.Add(new ListEditItem("BOI", "27"));
            ComboStatus.Items.Add(new ListEditItem("Society", "28"));
            ComboStatus.Items.Add(new ListEditItem("LLP", "49"));
            ComboStatus.Items.Add(new ListEditItem("Others", "4"));
            ComboStatus.Items.Add(new ListEditItem("Company", "3"));
            // Same pattern as the individual list: the placeholder goes first and is selected, and
            // the code values above are passed as given.
            ComboStatus.Items.Insert(0, new ListEditItem("Select", "0"));
            ComboStatus.SelectedIndex = 0;
            // As in the individual branch, a missing second token throws here.
            strNRICode = arrPara[1];
            ComboStatus.JSProperties["cpSetText"] = strNRICode;
        }
    }

    #endregion

    #region
    /// <summary>
    /// Handles the common panel: saves it, saves it as an update, or reloads its fields for
    /// editing.
    /// </summary>
    protected void CbpComon_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        // Both result flags are nulled on every callback so a flag from an earlier round trip is
        // not reported again.
        CbpComon.JSProperties["cpBindForCmnEdit"] = null;
        CbpComon.JSProperties["cpSaveCmn"] = null;

        #region [Split Function - Not Deletable]
        string strPara = e.Parameter;
        string[] arrPara = strPara.Split('~');
        string strType = arrPara[0];
        #endregion

        if (strType == "SaveCommon")
        {
            // This first-time save calls WriteIntoXML without changing CmnUpdt; only the update
            // path below sets it.
            WriteIntoXML();
            CbpComon.JSProperties["cpSaveCmn"] = "T";
        }

        if (strType == "UpdtCommon")
        {
            // CmnUpdt is assigned before WriteIntoXML so the "Y" is already in place when that
            // call runs.
            CmnUpdt = "Y";
            WriteIntoXML();
            CbpComon.JSProperties["cpSaveCmn"] = "T";
        }

        if (strType == "BindForEditCmn")
        {
            // All later reads use Tables[0].Rows[0]. A DataSet with no table or no row throws
            // before any control is set, and cpBindForCmnEdit stays null.
            DataSet dsKRAXML = oGenericXML.ReadXml(KraXMLPath);

            // ClientSource and ExistingClient go into page-level members rather than visible
            // controls.
            ClientSource = dsKRAXML.Tables[0].Rows[0]["ClientSource"].ToString();
            ExistingClient = dsKRAXML.Tables[0].Rows[0]["ExistingClient"].ToString();
            TxtAppliNo.Text = dsKRAXML.Tables[0].Rows[0]["ApplicatnNo"].ToString();
            // Convert.ToDateTime throws if the stored value does not parse as a date. That aborts
            // the bind after the earlier fields were already set.
            AppliDt.Date = Convert.ToDateTime(dsKRAXML.Tables[0].Rows[0]["ApplicatnDt"]);
            TxtFormNo.Text = dsKRAXML.Tables[0].Rows[0]["FormNo"].ToString();
            TxtBranch.Text = dsKRAXML.Tables[0].Rows[0]["BranchName"].ToString();
            // The branch ID goes to a hidden field while TxtBranch shows only the name.
            TxtBranch_hidden.Value = dsKRAXML.Tables[0].Rows[0]["BranchID"].ToString();

            CbpComon.JSProperties["cpBindForCmnEdit"] = "T";
        }
    }

    /// <summary>
    /// Handles the identity panel: saving it with a status code, or reloading all identity, tax and
    /// jurisdiction fields for editing.
    /// </summary>
    protected void CbpIdntty_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        #region [Split Function - Not Deletable]
        string strPara = e.Parameter;
        string[] arrPara = strPara.Split('~');
        string strType = arrPara[0];
        #endregion

        // cpFetchExistingIdntty is nulled here but no branch of this handler sets it, so after
        // this callback it always reaches the client as null.
        CbpIdntty.JSProperties["cpSaveIdntty"] = null;
        CbpIdntty.JSProperties["cpFetchExistingIdntty"] = null;
        CbpIdntty.JSProperties["cpIdnttySavedOrNot"] = null;

        if (strType == "SaveIdntty")
        {
            Identitys = "Y";
            // The save action needs a second token, e.g. "SaveIdntty~1" gives IdentityStatus "1".
            // Without it this line throws after Identitys has already been set to "Y".
            IdentityStatus = arrPara[1];
            WriteIntoXML();

            CbpIdntty.JSProperties["cpSaveIdntty"] = "T";
        }

        if (strType == "BindForEditIdntty")
        {
            // Bind reads the same first row as the other panels. A missing table or row throws at
            // the first field access.
            DataSet dsKRAXML = oGenericXML.ReadXml(KraXMLPath);

            txtApplicantPrefix.Text = dsKRAXML.Tables[0].Rows[0]["ApplicantPrefix"].ToString();
            TxtApplicntName.Text = dsKRAXML.Tables[0].Rows[0]["FName"].ToString();
            TxtApplicntMidlName.Text = dsKRAXML.Tables[0].Rows[0]["MName"].ToString();
            TxtApplicntLstName.Text = dsKRAXML.Tables[0].Rows[0]["LName"].ToString();
            TxtFthrName.Text = dsKRAXML.Tables[0].Rows[0]["FatherName"].ToString();
            txtFatherPrefix.Text = dsKRAXML.Tables[0].Rows[0]["FatherOrSpousePrefix"].ToString();
            txtFatherFirstName.Text = dsKRAXML.Tables[0].Rows[0]["FatherOrSpouseFirstName"].ToString();
            txtFatherMiddleName.Text = dsKRAXML.Tables[0].Rows[0]["FatherOrSpouseMiddleName"].ToString();
            txtFatherLastName.Text = dsKRAXML.Tables[0].Rows[0]["FatherOrSpouseLastName"].ToString();
            txtMotherNamePrefix.Text = dsKRAXML.Tables[0].Rows[0]["KYCMain_Applicant_Mother_Name_Prefix"].ToString();
            txtMotherFirstName.Text = dsKRAXML.Tables[0].Rows[0]["KYCMain_Applicant_Mothers_First_Name"].ToString();
            txtMotherMiddleName.Text = dsKRAXML.Tables[0].Rows[0]["KYCMain_Applicant_Mothers_Middle_Name"].ToString();
            txtMotherLastName.Text = dsKRAXML.Tables[0].Rows[0]["KYCMain_Applicant_Mothers_Last_Name"].ToString();
            txtMaidenNamePrefix.Text = dsKRAXML.Tables[0].Rows[0]["KYCMainApplicantMaidenNamePrefix"].ToString();
            txtMaidenNameFirst.Text = dsKRAXML.Tables[0].Rows[0]["KYCMainApplicantMaidenFirstName"].ToString();
            txtMaidenNameMiddle.Text = dsKRAXML.Tables[0].Rows[0]["KYCMainApplicantMaidenMiddleName"].ToString();
            txtMaidenNameLast.Text = dsKRAXML.Tables[0].Rows[0]["KYCMainApplicantMaidenLastName"].ToString();
            AccType.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_AccountType"].ToString();
            txtIdentityNo.Text = dsKRAXML.Tables[0].Rows[0]["kycmain_IdentityNumber"].ToString();
            // Three dates are converted here and at ComncmntDt below. Any unparsable stored value
            // throws, leaving the later fields unbound and cpSaveIdntty unset.
            dobDt.Date = Convert.ToDateTime(dsKRAXML.Tables[0].Rows[0]["DOB"]);
            IncorpDt.Date = Convert.ToDateTime(dsKRAXML.Tables[0].Rows[0]["DateOfInCorp"]);
            ComboIncorpPlc.Value = dsKRAXML.Tables[0].Rows[0]["PlaceOfInCorp"].ToString();
            ComboStatus.Value = dsKRAXML.Tables[0].Rows[0]["Status"].ToString();

            // IdentityStatus is reloaded from the same Status column as ComboStatus, so the page
            // member matches the shown status after a bind.
            IdentityStatus = dsKRAXML.Tables[0].Rows[0]["Status"].ToString();
            ComboNRIStatusPrf.Value = dsKRAXML.Tables[0].Rows[0]["NRIStatusPrf"].ToString();
            TxtOthrStatus.Text = dsKRAXML.Tables[0].Rows[0]["SatusOthr"].ToString();
            TxtPan.Text = dsKRAXML.Tables[0].Rows[0]["PanNo"].ToString();
            TxtUIN.Text = dsKRAXML.Tables[0].Rows[0]["UID"].ToString();
            TxtRegNo.Text = dsKRAXML.Tables[0].Rows[0]["CompnyRegNO"].ToString();
            ComncmntDt.Date = Convert.ToDateTime(dsKRAXML.Tables[0].Rows[0]["CommencemntDt"]);
            TxtOthrProof.Text = dsKRAXML.Tables[0].Rows[0]["IdPrfOthr"].ToString();
            ComboIdentityProof.Value = dsKRAXML.Tables[0].Rows[0]["IdPrf"].ToString();
            TxtClientID.Text = dsKRAXML.Tables[0].Rows[0]["ClntID"].ToString();

            cmbAccHolderType.Value = dsKRAXML.Tables[0].Rows[0]["Master_KYCMain_AccountHolderType"].ToString();
            cmbAccHolderTypeFlag.Value = dsKRAXML.Tables[0].Rows[0]["Master_KYCMain_AccountHolderTypeFlag"].ToString();
            AccType.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_AccountType"].ToString();
            cmbCountryOfIncorporation.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_CountryofIncorporation"].ToString();
            cmbCountryresidenceTaxLaws.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_CountryofresidenceasperTaxLaws"].ToString();
            cmdIdentificationType.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_IdentificationType"].ToString();
            txtTIN.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_Tax_Identification_Number"].ToString();
            cmbTINCountry.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_TIN_Issuing_Country"].ToString();
            cmbResidentialStatus.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_ResidentialStatus"].ToString();
            cmbJurisdictionofresidence.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_Tax_Jurisdictionofresidence"].ToString();
            txtResidentTIN.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_Resident_TaxIdentificationNumber"].ToString();
            txtPlaceogBirth.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_CityPlaceofBirth"].ToString();
            cmbCountryofBirth.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_CountryofBirth"].ToString();
            cmbAddressType.Value = dsKRAXML.Tables[0].Rows[0]["Master_KYCMain_Address_Type"].ToString();

            txtLocDist.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_CDisttrict"].ToString();
            txtPAdddist.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_PDisttrict"].ToString();

            cmbJDAddressType.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDAddressFlag"].ToString();
            cmbJDCrpndsAdrs.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDAddressProof"].ToString();
            cmbJDAddType.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDAddressType"].ToString();
            txtJDAddress1.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDAddress1"].ToString();
            txtJDAddress2.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDAddress2"].ToString();
            txtJDAddress3.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDAddress3"].ToString();
            cmbJDCity.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDCity"].ToString();
            cmbJDCountry.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDCountry"].ToString();
            txtJDDistrict.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDDistrict"].ToString();
            txtJDPin.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDZip"].ToString();
            cmbJDState.Value = dsKRAXML.Tables[0].Rows[0]["KYCMain_JDState"].ToString();
            // The proof validity date is assigned as text to Value, unlike the other dates, which
            // go through Convert.ToDateTime into Date.
            dateJDValidDt.Value = Convert.ToString(dsKRAXML.Tables[0].Rows[0]["KYCMain_JDAddressProofValidDate"].ToString());

            #region
            // Only "M" or "F" checks a radio. Any other stored value, including empty, leaves both
            // gender radios as they were.
            if (dsKRAXML.Tables[0].Rows[0]["Gender"].ToString() == "M")
            {
                rdMale.Checked = true;
            }

            else if (dsKRAXML.Tables[0].Rows[0]["Gender"].ToString() == "F")
            {
                rdFemale.Checked = true;
            }
            #endregion

            #region
            if (dsKRAXML.Tables[0].Rows[0]["MrgStatus"].ToString() == "S")
            {
                rdSingl.Checked = true;
            }

            else if (dsKRAXML.Tables[0].Rows[0]["MrgStatus"].ToString() == "M")
            {
                rdMrd.Checked = true;
            }
            #endregion

            #region
            // Exactly "01" selects rdIndian. Every other value, including empty, selects rdOthr
            // and puts the raw stored value into TxtOthr.
            if (dsKRAXML.Tables[0].Rows[0]["Nationality"].ToString() == "01")
            {
                rdIndian.Checked = true;
            }

            else
            {
                rdOthr.Checked = true;
                TxtOthr.Text = dsKRAXML.Tables[0].Rows[0]["Nationality"].ToString();
            }
            #endregion

            #region
            // PanExmptPrf is loaded only when PanExmpt is "Y". For "N", or any other value,
            // ComboPanExempt is not touched.
            if (dsKRAXML.Tables[0].Rows[0]["PanExmpt"].ToString() == "Y")
            {
                rdPanxmptY.Checked = true;
                ComboPanExempt.Value = dsKRAXML.Tables[0].Rows[0]["PanExmptPrf"].ToString();
            }

            else if (dsKRAXML.Tables[0].Rows[0]["PanExmpt"].ToString() == "N")
            {
                rdPanxmptN.Checked = true;
            }
            #endregion

            // A successful bind reports through the same cpSaveIdntty flag as a save, so the
            // client cannot tell the two apart by this flag alone.
            CbpIdntty.JSProperties["cpSaveIdntty"] = "T";

            // The Identitys column holds the "Y" flag set on save. Anything else means the
            // identity section was never saved, and cpIdnttySavedOrNot tells the client so.
            if (dsKRAXML.Tables[0].Rows[0]["Identitys"].ToString() != "Y")
            {
                CbpIdntty.JSProperties["cpIdnttySavedOrNot"] = "T";
            }
        }
    }

    /// <summary>
    /// Handles the address panel: saving it, or reloading correspondence and permanent addresses,
    /// contact numbers and proof details.
    /// </summary>
    protected void CbpAdrs_Callback(object source, DevExpress.Web.ASPxClasses.CallbackEventArgsBase e)
    {
        CbpAdrs.JSProperties["cpSaveAdrs"] = null;
        CbpAdrs.JSProperties["cpFetchExistingAdrs"] = null;
        CbpAdrs.JSProperties["cpAdrsSavedOrNot"] = null;

        #region [Split Function - Not Deletable]
        string strPara = e.Parameter;
        string[] arrPara = strPara.Split('~');
        string strType = arrPara[0];
        #endregion

        if (strType == "SaveAdrs")
        {
            // Addresses is set to "Y" before WriteIntoXML; after a later bind, the saved value
            // appears in the Addresses column tested below.
            Addresses = "Y";
            WriteIntoXML();

            CbpAdrs.JSProperties["cpSaveAdrs"] = "T";
        }

        if (strType == "BindForEditAdrs")
        {
            DataSet dsKRAXML = oGenericXML.ReadXml(KraXMLPath);

            TxtAddress1.Text = dsKRAXML.Tables[0].Rows[0]["Adrs1"].ToString();
            TxtAddress2.Text = dsKRAXML.Tables[0].Rows[0]["Adrs2"].ToString();
            TxtAddress3.Text = dsKRAXML.Tables[0].Rows[0]["Adrs3"].ToString();
            TxtPin.Text = dsKRAXML.Tables[0].Rows[0]["Pin"].ToString();
            ComboCity.Value = dsKRAXML.Tables[0].Rows[0]["City"].ToString();
            ComboState.Value = dsKRAXML.Tables[0].Rows[0]["State"].ToString();
            TxtStateOthr.Text = dsKRAXML.Tables[0].Rows[0]["StateOther"].ToString();
            ComboCountry.Value = dsKRAXML.Tables[0].Rows[0]["Country"].ToString();
            // These permanent address lines are set from PAdrs1–3 but may be overwritten right
            // below, depending on AdrsSame.
            TxtAddress1P.Text = dsKRAXML.Tables[0].Rows[0]["PAdrs1"].ToString();
            TxtAddress2P.Text = dsKRAXML.Tables[0].Rows[0]["PAdrs2"].ToString();
            TxtAddress3P.Text = dsKRAXML.Tables[0].Rows[0]["PAdrs3"].ToString();
            TxtPinP.Text = dsKRAXML.Tables[0].Rows[0]["PPin"].ToString();
            ComboCityP.Value = dsKRAXML.Tables[0].Rows[0]["PCity"].ToString();
            ComboStateP.Value = dsKRAXML.Tables[0].Rows[0]["PState"].ToString();
            TxtStateOthrP.Text = dsKRAXML.Tables[0].Rows[0]["PStateOther"].ToString();
            ComboCountryP.Value = dsKRAXML.Tables[0].Rows[0]["PCountry"].ToString();
            TxtTelOfc.Text = dsKRAXML.Tables[0].Rows[0]["OfcPhn"].ToString();
            TxtTelRes.Text = dsKRAXML.Tables[0].Rows[0]["ResPhn"].ToString();
            TxtFaxNo.Text = dsKRAXML.Tables[0].Rows[0]["Fax"].ToString();
            TxtMobileNo.Text = dsKRAXML.Tables[0].Rows[0]["Mobile"].ToString();
            TxtEmlID.Text = dsKRAXML.Tables[0].Rows[0]["EmailID"].ToString();
            // Both validity dates must parse. A blank or invalid stored date throws here, and the
            // AdrsSame handling and flags below never run.
            ValidDt.Date = Convert.ToDateTime(dsKRAXML.Tables[0].Rows[0]["AddressPrfValidDt"]);
            ValidDtP.Date = Convert.ToDateTime(dsKRAXML.Tables[0].Rows[0]["PAddressPrfValidDt"]);
            TxtOthrAdrsPrf.Text = dsKRAXML.Tables[0].Rows[0]["OthrAddressPrf"].ToString();
            TxtOthrAdrsPrfP.Text = dsKRAXML.Tables[0].Rows[0]["POthrAddressPrf"].ToString();
            ComboCrpndsAdrs.Value = dsKRAXML.Tables[0].Rows[0]["AddressPrf"].ToString();

            #region
            // For "Y", the permanent address lines are replaced with the correspondence lines
            // Adrs1–3 and CbSame is checked. Only the three text lines are copied; permanent pin,
            // city, state and country keep their PPin/PCity/PState/PCountry values. Any value
            // other than "Y" or "N" leaves CbSame unchanged and keeps the PAdrs values set above.
            if (dsKRAXML.Tables[0].Rows[0]["AdrsSame"].ToString() == "Y")
            {
                CbSame.Checked = true;
                TxtAddress1P.Text = dsKRAXML.Tables[0].Rows[0]["Adrs1"].ToString();
                TxtAddress2P.Text = dsKRAXML.Tables[0].Rows[0]["Adrs2"].ToString();
                TxtAddress3P.Text = dsKRAXML.Tables[0].Rows[0]["Adrs3"].ToString();
            }

            else if (dsKRAXML.Tables[0].Rows[0]["AdrsSame"].ToString() == "N")
            {
                CbSame.Checked = false;
                TxtAddress1P.Text = dsKRAXML.Tables[0].Rows[0]["PAdrs1"].ToString();
                TxtAddress2P.Text = dsKRAXML.Tables[0].Rows[0]["PAdrs2"].ToString();
                TxtAddress3P.Text = dsKRAXML.Tables[0].Rows[0]["PAdrs3"].ToString();
            }
            #endregion

            // The permanent proof type comes from PAddressPrf, and the correspondence proof type
            // was loaded into ComboCrpndsAdrs from AddressPrf.
            ComboRegAdrs.Value = dsKRAXML.Tables[0].Rows[0]["PAddressPrf"].ToString();

            CbpAdrs.JSProperties["cpSaveAdrs"] = "T";

            // As with identity, a missing "Y" in the Addresses column means the address section
            // was never saved, so cpAdrsSavedOrNot is raised alongside cpSaveAdrs.
            if (dsKRAXML.Tables[0].Rows[0]["Addresses"].ToString() != "Y")
            {
                CbpAdrs.JSProperties["cpAdrsSavedOrNot"] = "T";
            }
        }
    }
    #endregion
}
