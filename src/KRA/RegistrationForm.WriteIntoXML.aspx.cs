/*
 * Collects the registration form's control values and saves them as one "KRA" node in the XML file
 * at KraXMLPath, through oGenericXML. It first works out from EntryType which sections (Identitys,
 * Addresses, OtherDetails) are flagged "Y". In the EDIT and AddEdit modes it reads the saved XML
 * back to keep earlier values. Only the locals of flagged sections are filled from controls; the
 * rest keep their empty-string or zero defaults. The results go into three parallel arrays of
 * names, type codes and values. Finally CmnUpdt, the section flags and whether the file exists
 * choose between Update_XML and Add_XML.
 */
using System;
using System.IO;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// Reads and writes page state other members also see: it may set CmnUpdt, Identitys,
    /// Addresses, OtherDetails, CreateUser and CreateDateTime, and later steps read them.
    /// oDBEngine, oGenericXML and KraXMLPath must already be usable. In EDIT and AddEdit modes the
    /// file at KraXMLPath must already have a first table with at least one row, because row 0 is
    /// indexed without a check.
    /// </summary>
    private void WriteIntoXML() {
        string gender = "";
        string maritalStatus = "";
        string nationality = "";
        int accountHolderTypeFlag = 0;
        int accountHolderType = 0;
        int accountType = 0;
        string countryOfIncorporation = "";
        string countryOfResidenceAsPerTaxLaws = "";
        string identificationType = "";
        string panExempt = "";
        string addressProof = "";
        string permanentAddress1 = "";
        string permanentAddress2 = "";
        string permanentAddress3 = "";
        string permanentPin = "";
        string permanentCountry = "";
        string permanentState = "";
        string placeOfBirth = "";
        string permanentDistrict = "";
        string permanentCity = "";
        string permanentAddressProof = "";
        string permanentOtherAddressProof = "";
        string ipvDoneBy = "";
        string addressSame = "";
        string residentialStatus = "";
        string taxResidentFlag = "";
        string taxJurisdictionOfResidence = "";
        string residentTaxIdentificationNumber = "";
        // Defaults to the database's current date in MM-dd-yyyy. Both address branches below
        // overwrite it, so the default only reaches the XML when Addresses is not "Y".
        string permanentAddressProofValidDate = this.oDBEngine.GetDate().ToString("MM-dd-yyyy");
        string countryOfBirth = string.Empty;
        string addressType = "";
        string permanentAddressType = "";
        string ipvDone = "";
        string pep = "";
        // Starts as the page's EntryType and is written into the "EntryType" field. The AddEdit
        // branch below replaces it with "ADD", so AddEdit is never stored as such.
        string entryType = this.EntryType;
        string isDocVerified = string.Empty;
        string isDocVerifiedContactPerson = string.Empty;
        string jurisdictionAddressFlag = "";
        string jurisdictionAddressType = "";
        string jurisdictionAddress1 = "";
        string localDistrict = "";
        string jurisdictionAddress2 = "";
        string jurisdictionAddress3 = "";
        string jurisdictionPin = "";
        string jurisdictionState = "";
        string jurisdictionCountry = "";
        string jurisdictionDistrict = "";
        string jurisdictionCity = "";
        string jurisdictionAddressProof = "";
        string jurisdictionAddressProofValidDate = "";
        string tinIssuingCountry = "";
        // Read outside any section check, so PEP is written whichever sections are flagged. It
        // stays empty when the control has no value.
        if (this.rdPEP.Value != null) {
            pep = this.rdPEP.Value.ToString();
        }
        // EDIT marks every section and the common update as changed, so all section blocks below
        // run. The saved XML is re-read only to carry forward verification status and creator
        // details.
        if (this.EntryType == "EDIT") {
            this.CmnUpdt = "Y";
            this.Identitys = "Y";
            this.Addresses = "Y";
            this.OtherDetails = "Y";
            System.Data.DataSet dsKRAXML = this.oGenericXML.ReadXml(this.KraXMLPath);
            // The four values are copied only when the stored table has an IsDocVerified column.
            // Without it, the two verification strings stay empty and CreateUser and
            // CreateDateTime keep whatever the page already held.
            if (dsKRAXML.Tables[0].Columns.Contains("IsDocVerified")) {
                isDocVerified = dsKRAXML.Tables[0].Rows[0]["IsDocVerified"].ToString();
                isDocVerifiedContactPerson = dsKRAXML.Tables[0].Rows[0]["IsDocVerifiedContactPerson"].ToString();
                this.CreateUser = dsKRAXML.Tables[0].Rows[0]["CreatedBy"].ToString();
                this.CreateDateTime = dsKRAXML.Tables[0].Rows[0]["CreateDateTime"].ToString();
            }
        }
        // AddEdit saves as "ADD" and always sets the common update flag. A section already flagged
        // "Y" on the page stays flagged. Any other section takes its flag from the stored row. So
        // a section flagged "Y" in an earlier save is rebuilt again from the current controls.
        if (this.EntryType == "AddEdit") {
            entryType = "ADD";
            System.Data.DataSet dsKRAXML = this.oGenericXML.ReadXml(this.KraXMLPath);
            this.CmnUpdt = "Y";
            if (this.Identitys != "Y") {
                this.Identitys = dsKRAXML.Tables[0].Rows[0]["Identitys"].ToString();
            }
            if (this.Addresses != "Y") {
                this.Addresses = dsKRAXML.Tables[0].Rows[0]["Addresses"].ToString();
            }
            if (this.OtherDetails != "Y") {
                this.OtherDetails = dsKRAXML.Tables[0].Rows[0]["OtherDetails"].ToString();
            }
        }
        // Identity section: when it is not flagged, every local set here stays at its default (""
        // or 0) in the output.
        if (this.Identitys == "Y") {
            // If neither radio button is checked, gender stays empty. The same holds for marital
            // status, nationality and PAN exemption below.
            if (this.rdMale.Checked) {
                gender = "M";
            } else if (this.rdFemale.Checked) {
                gender = "F";
            }
            if (this.rdSingl.Checked) {
                maritalStatus = "S";
            } else if (this.rdMrd.Checked) {
                maritalStatus = "M";
            }
            // Indian nationality is stored as the code "01". Otherwise the trimmed free text from
            // TxtOthr is stored as typed.
            if (this.rdIndian.Checked) {
                nationality = "01";
            } else if (this.rdOthr.Checked) {
                nationality = this.TxtOthr.Text.Trim();
            }
            // Only positive values are kept. For example, a value of "3" gives 3, while "0" or a
            // negative value leaves the default 0, which is then written as "0". The same rule
            // applies to account holder type and account type.
            if (this.cmbAccHolderTypeFlag.Value != null && Convert.ToInt32(this.cmbAccHolderTypeFlag.Value) > 0) {
                accountHolderTypeFlag = Convert.ToInt32(this.cmbAccHolderTypeFlag.Value);
            }
            if (this.cmbAccHolderType.Value != null && Convert.ToInt32(this.cmbAccHolderType.Value) > 0) {
                accountHolderType = Convert.ToInt32(this.cmbAccHolderType.Value);
            }
            if (this.AccType.Value != null && Convert.ToInt32(this.AccType.Value) > 0) {
                accountType = Convert.ToInt32(this.AccType.Value);
            }
            if (this.cmbCountryOfIncorporation.Value != null) {
                countryOfIncorporation = Convert.ToString(this.cmbCountryOfIncorporation.Value);
            }
            if (this.cmbCountryresidenceTaxLaws.Value != null) {
                countryOfResidenceAsPerTaxLaws = Convert.ToString(this.cmbCountryresidenceTaxLaws.Value);
            }
            if (this.cmdIdentificationType.Value != null) {
                identificationType = Convert.ToString(this.cmdIdentificationType.Value);
            }
            // The tax resident flag is derived from residential status. Status "1" gives flag "2",
            // and any other non-null status gives "1". When the combo has no value, both stay
            // empty.
            if (this.cmbResidentialStatus.Value != null) {
                residentialStatus = Convert.ToString(this.cmbResidentialStatus.Value);
                if (residentialStatus == "1") {
                    taxResidentFlag = "2";
                } else {
                    taxResidentFlag = "1";
                }
            }
            if (this.cmbJurisdictionofresidence.Value != null) {
                taxJurisdictionOfResidence = this.cmbJurisdictionofresidence.Value.ToString();
            }
            // Convert.ToString turns a null value into an empty string, so these two need no null
            // check, unlike the combos around them.
            residentTaxIdentificationNumber = Convert.ToString(this.txtResidentTIN.Value);
            placeOfBirth = Convert.ToString(this.txtPlaceogBirth.Value);
            if (this.cmbCountryofBirth.Value != null) {
                countryOfBirth = this.cmbCountryofBirth.Value.ToString();
            }
            if (this.rdPanxmptY.Checked) {
                panExempt = "Y";
            } else if (this.rdPanxmptN.Checked) {
                panExempt = "N";
            }
        }
        // Address type is read whether or not the Addresses section is flagged, so it is always
        // written when the combo has a value.
        if (this.cmbAddressType.Value != null) {
            addressType = Convert.ToString(this.cmbAddressType.Value);
        }
        // Address section: builds the permanent and jurisdiction address values. When it is not
        // flagged, all of them stay empty, apart from the default permanent proof date.
        if (this.Addresses == "Y") {
            if (this.ComboCrpndsAdrs.Value != null) {
                addressProof = this.ComboCrpndsAdrs.Value.ToString();
            }
            if (this.txtLocDist.Value != null) {
                localDistrict = this.txtLocDist.Value.ToString();
            }
            // With CbSame checked, the permanent address is copied from the correspondence
            // controls: the same proof, the district from txtLocDist and the validity date from
            // ValidDt. addressSame records the choice as "Y" or "N".
            if (this.CbSame.Checked) {
                permanentAddressType = Convert.ToString(this.cmbAddressType.Value);
                permanentAddress1 = this.TxtAddress1.Text.Trim();
                permanentAddress2 = this.TxtAddress2.Text.Trim();
                permanentAddress3 = this.TxtAddress3.Text.Trim();
                permanentPin = this.TxtPin.Text.Trim();
                permanentCountry = this.ComboCountry.Value.ToString();
                permanentState = this.ComboState.Value.ToString();
                permanentCity = this.ComboCity.Value.ToString();
                permanentAddressProof = addressProof;
                permanentOtherAddressProof = this.TxtOthrAdrsPrf.Text.Trim();
                permanentDistrict = Convert.ToString(this.txtLocDist.Value);
                // Each date control is rendered to text, parsed back with Convert.ToDateTime and
                // reformatted as MM-dd-yyyy. Every date field in the output uses this format.
                permanentAddressProofValidDate = Convert.ToDateTime(this.ValidDt.Date.ToString()).ToString("MM-dd-yyyy");
                addressSame = "Y";
            } else {
                // Not same: the permanent address comes from the P-suffixed controls. Proof and
                // district stay empty when their controls have no value.
                addressSame = "N";
                permanentAddressType = this.cmbPaddressType.Value.ToString();
                permanentAddress1 = this.TxtAddress1P.Text.Trim();
                permanentAddress2 = this.TxtAddress2P.Text.Trim();
                permanentAddress3 = this.TxtAddress3P.Text.Trim();
                permanentPin = this.TxtPinP.Text.Trim();
                permanentCountry = this.ComboCountryP.Value.ToString();
                permanentState = this.ComboStateP.Value.ToString();
                permanentCity = this.ComboCityP.Value.ToString();
                if (this.ComboRegAdrs.Value != null) {
                    permanentAddressProof = this.ComboRegAdrs.Value.ToString();
                }
                permanentOtherAddressProof = this.TxtOthrAdrsPrfP.Text.Trim();
                permanentAddressProofValidDate = Convert.ToDateTime(this.ValidDtP.Date.ToString()).ToString("MM-dd-yyyy");
                if (this.txtPAdddist.Value != null) {
                    permanentDistrict = this.txtPAdddist.Value.ToString();
                }
            }
            // The jurisdiction flag picks the source of the jurisdiction address. "3" uses the
            // dedicated JD controls, "2" copies the permanent (P) controls and "1" copies the
            // correspondence controls. Any other value leaves every jurisdiction field empty.
            jurisdictionAddressFlag = this.cmbJDAddressType.Value.ToString();
            if (jurisdictionAddressFlag == "3") {
                jurisdictionAddressProof = this.cmbJDCrpndsAdrs.Value.ToString();
                jurisdictionAddressType = this.cmbJDAddType.Value.ToString();
                jurisdictionAddress1 = this.txtJDAddress1.Value.ToString();
                jurisdictionAddress2 = this.txtJDAddress2.Value.ToString();
                jurisdictionAddress3 = this.txtJDAddress3.Value.ToString();
                jurisdictionCity = this.cmbJDCity.Value.ToString();
                jurisdictionCountry = this.cmbJDCountry.Value.ToString();
                jurisdictionDistrict = this.txtJDDistrict.Value.ToString();
                jurisdictionPin = this.txtJDPin.Value.ToString();
                jurisdictionState = this.cmbJDState.Value.ToString();
                jurisdictionAddressProofValidDate = Convert.ToDateTime(this.dateJDValidDt.Date.ToString()).ToString("MM-dd-yyyy");
            }
            // Flag "2" reads the P controls directly, even when CbSame is checked and those
            // controls were not used for the permanent address.
            if (jurisdictionAddressFlag == "2") {
                jurisdictionAddressProof = Convert.ToString(this.ComboRegAdrs.Value);
                jurisdictionAddressType = this.cmbPaddressType.Value.ToString();
                jurisdictionAddress1 = this.TxtAddress1P.Text.Trim();
                jurisdictionAddress2 = this.TxtAddress2P.Text.Trim();
                jurisdictionAddress3 = this.TxtAddress3P.Text.Trim();
                jurisdictionCity = this.ComboCityP.Value.ToString();
                jurisdictionCountry = this.ComboCountryP.Value.ToString();
                jurisdictionDistrict = Convert.ToString(this.txtPAdddist.Value);
                jurisdictionPin = this.TxtPinP.Text.Trim();
                jurisdictionState = this.ComboStateP.Value.ToString();
                jurisdictionAddressProofValidDate = Convert.ToDateTime(this.ValidDtP.Date.ToString()).ToString("MM-dd-yyyy");
            }
            // Flag "1" mirrors the correspondence address, reusing the addressProof read above.
            if (jurisdictionAddressFlag == "1") {
                jurisdictionAddressProof = addressProof;
                jurisdictionAddressType = Convert.ToString(this.cmbAddressType.Value);
                jurisdictionAddress1 = this.TxtAddress1.Text.Trim();
                jurisdictionAddress2 = this.TxtAddress2.Text.Trim();
                jurisdictionAddress3 = this.TxtAddress3.Text.Trim();
                jurisdictionCity = this.ComboCity.Value.ToString();
                jurisdictionCountry = this.ComboCountry.Value.ToString();
                jurisdictionDistrict = Convert.ToString(this.txtLocDist.Value);
                jurisdictionPin = this.TxtPin.Value.ToString();
                jurisdictionState = this.ComboState.Value.ToString();
                jurisdictionAddressProofValidDate = Convert.ToDateTime(this.ValidDt.Date.ToString()).ToString("MM-dd-yyyy");
            }
        }
        // Other-details section: IPV values are set only here and otherwise stay empty. IPV counts
        // as done ("Y") whenever the visible IPV-by text is non-blank.
        if (this.OtherDetails == "Y") {
            if (this.TxtIPVby.Text.Trim() == "") {
                ipvDone = "N";
            } else {
                ipvDone = "Y";
            }
            // The hidden field holds '~'-separated parts, and the third part is taken. For
            // example, "a~b~c" gives "c". Fewer than three parts, or a null value, throws and
            // falls back to "0".
            try {
                ipvDoneBy = this.TxtIPVby_hidden.Value.Split('~')[2];
            } catch {
                ipvDoneBy = "0";
            }
        }
        // TIN is read on every save. Its issuing country is recorded only when a TIN was entered
        // and the country combo has a value, so a blank TIN also writes a blank country.
        string tin = Convert.ToString(this.txtTIN.Value);
        if (!string.IsNullOrEmpty(tin) && this.cmbTINCountry.Value != null) {
            tinIssuingCountry = Convert.ToString(this.cmbTINCountry.Value);
        }
        // XML element names. Position matters: entry i here pairs with entry i of fieldsType and
        // fieldsValue, so any insertion or removal must be made at the same index in all three
        // arrays.
        string[] fields = new string[]{
            "ClientSource",
            "ClientType",
            "CompanyID",
            "FormNo",
            "ClntID",
            "ApplicatnNo",
            "ApplicatnDt",
            "ClntUCC",
            "Identitys",
            "FName",
            "MName",
            "LName",
            "FatherName",
            "Gender",
            "MrgStatus",
            "DOB",
            "DateOfInCorp",
            "PlaceOfInCorp",
            "Nationality",
            "Status",
            "NRIStatusPrf",
            "SatusOthr",
            "PanExmpt",
            "PanNo",
            "UID",
            "CompnyRegNO",
            "CommencemntDt",
            "PanExmptPrf",
            "IdPrf",
            "IdPrfOthr",
            "Addresses",
            "Adrs1",
            "Adrs2",
            "Adrs3",
            "Pin",
            "Country",
            "State",
            "City",
            "OfcPhn",
            "ResPhn",
            "Mobile",
            "Fax",
            "EmailID",
            "AddressPrf",
            "OthrAddressPrf",
            "AddressPrfValidDt",
            "AdrsSame",
            "PAdrs1",
            "PAdrs2",
            "PAdrs3",
            "PPin",
            "PCountry",
            "PState",
            "PCity",
            "PAddressPrf",
            "POthrAddressPrf",
            "PAddressPrfValidDt",
            "OtherDetails",
            "GrsAnlIncm",
            "NetWrth",
            "NetWrthDt",
            "Occupation",
            "OccupationOthr",
            "OccupationDetails",
            "PEP",
            "OtherInfo",
            "ForexServces",
            "Gaming",
            "MoneyLending",
            "IPVDone",
            "IPVDoneby",
            "IPVDt",
            "RelatnWthBrokr",
            "ExistingClient",
            "EntryProfileStatus",
            "EntryType",
            "IsDocVerified",
            "IsDocVerifiedContactPerson",
            "CreatedBy",
            "CreateDateTime",
            "VerifyUser",
            "StateOther",
            "PStateOther",
            "IPVContactType",
            "BranchName",
            "BranchID",
            "ApplicantPrefix",
            "FlagFatherOrSpouse",
            "FatherOrSpousePrefix",
            "FatherOrSpouseFirstName",
            "FatherOrSpouseMiddleName",
            "FatherOrSpouseLastName",
            "KYCMainApplicantMaidenNamePrefix",
            "KYCMainApplicantMaidenFirstName",
            "KYCMainApplicantMaidenMiddleName",
            "KYCMainApplicantMaidenLastName",
            "KYCMain_Applicant_Mother_Name_Prefix",
            "KYCMain_Applicant_Mothers_First_Name",
            "KYCMain_Applicant_Mothers_Middle_Name",
            "KYCMain_Applicant_Mothers_Last_Name",
            "Applicant_Name_Update_Flag",
            "Personal_Entity_Details_Update_Flag",
            "Address_Details_Update_Flag",
            "Contact_Details_Update_Flag",
            "Remarks_Update_Flag",
            "KYC_Verification_Update_Flag",
            "Identity_Details_Update_Flag",
            "Related_Person_Details_Flag",
            "Controlling_Person_Details_Flag",
            "Image_Details_Update_Flag",
            "Master_KYCMain_AccountHolderTypeFlag",
            "Master_KYCMain_AccountHolderType",
            "KYCMain_AccountType",
            "KYCMain_CountryofIncorporation",
            "KYCMain_CountryofresidenceasperTaxLaws",
            "KYCMain_IdentificationType",
            "KYCMain_Tax_Identification_Number",
            "KYCMain_TIN_Issuing_Country",
            "KYCMain_ResidentialStatus",
            "KYCMain_Tax_applicantresidentFlag",
            "KYCMain_Tax_Jurisdictionofresidence",
            "KYCMain_Resident_TaxIdentificationNumber",
            "KYCMain_CountryofBirth",
            "KYCMain_CityPlaceofBirth",
            "kycmain_IdentityNumber",
            "Master_KYCMain_Address_Type",
            "KYCMain_CDisttrict",
            "KYCMain_PDisttrict",
            "KYCMain_PAddressType",
            "KYCMain_JDAddressFlag",
            "KYCMain_JDAddressType",
            "KYCMain_JDAddress1",
            "KYCMain_JDAddress2",
            "KYCMain_JDAddress3",
            "KYCMain_JDCity",
            "KYCMain_JDState",
            "KYCMain_JDCountry",
            "KYCMain_JDDistrict",
            "KYCMain_JDZip",
            "KYCMain_JDAddressProof",
            "KYCMain_JDAddressProofValidDate"
        };
        // Type codes passed with each field. Every entry is "S", and the array must stay the same
        // length as fields.
        string[] fieldsType = new string[]{
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S",
            "S"
        };
        // Values in the same order as fields. Many entries read controls directly, whatever the
        // section flags, for example the correspondence address, contact numbers and names. Only
        // the locals above depend on the flags. ClntUCC is always written as an empty string,
        // flags are encoded as "T"/"F", and the father-or-spouse flag is "01" when btnFather is
        // checked and "02" otherwise.
        string[] fieldsValue = new string[]{
            this.ClientSource,
            this.ClntType,
            this.CompanyID,
            this.TxtFormNo.Text.Trim(),
            this.TxtClientID.Text.ToString(),
            this.TxtAppliNo.Text.Trim(),
            Convert.ToDateTime(this.AppliDt.Date.ToString()).ToString("MM-dd-yyyy"),
            "",
            this.Identitys,
            this.TxtApplicntName.Text.Trim(),
            this.TxtApplicntMidlName.Text.Trim(),
            this.TxtApplicntLstName.Text.Trim(),
            this.TxtFthrName.Text.Trim(),
            gender,
            maritalStatus,
            Convert.ToDateTime(this.dobDt.Date.ToString()).ToString("MM-dd-yyyy"),
            Convert.ToDateTime(this.IncorpDt.Date.ToString()).ToString("MM-dd-yyyy"),
            this.ComboIncorpPlc.Value.ToString(),
            nationality,
            this.IdentityStatus,
            this.ComboNRIStatusPrf.Value.ToString(),
            this.TxtOthrStatus.Text.Trim(),
            panExempt,
            this.TxtPan.Text.Trim(),
            this.TxtUIN.Text.Trim(),
            this.TxtRegNo.Text.Trim(),
            Convert.ToDateTime(this.ComncmntDt.Date.ToString()).ToString("MM-dd-yyyy"),
            this.ComboPanExempt.Value.ToString(),
            this.ComboIdentityProof.Value.ToString(),
            this.TxtOthrProof.Text.Trim(),
            this.Addresses,
            this.TxtAddress1.Text.Trim(),
            this.TxtAddress2.Text.Trim(),
            this.TxtAddress3.Text.Trim(),
            this.TxtPin.Text.Trim(),
            this.ComboCountry.Value.ToString(),
            this.ComboState.Value.ToString(),
            this.ComboCity.Value.ToString(),
            this.TxtTelOfc.Text.Trim(),
            this.TxtTelRes.Text.Trim(),
            this.TxtMobileNo.Text.Trim(),
            this.TxtFaxNo.Text.Trim(),
            this.TxtEmlID.Text.Trim(),
            addressProof,
            this.TxtOthrAdrsPrf.Text.Trim(),
            Convert.ToDateTime(this.ValidDt.Date.ToString()).ToString("MM-dd-yyyy"),
            addressSame,
            permanentAddress1,
            permanentAddress2,
            permanentAddress3,
            permanentPin,
            permanentCountry,
            permanentState,
            permanentCity,
            permanentAddressProof,
            permanentOtherAddressProof,
            permanentAddressProofValidDate,
            this.OtherDetails,
            this.ComboAnnualIncm.Value.ToString(),
            this.TxtAmnt.Text.Trim(),
            Convert.ToDateTime(this.IncmDt.Date.ToString()).ToString("MM-dd-yyyy"),
            this.ComboOccupation.Value.ToString(),
            this.TxtothrOccu.Text.Trim(),
            this.MemoOccu.Text.Trim(),
            pep,
            this.MemoOthrInfo.Text.Trim(),
            this.rdForexY.Checked ? "T" : "F",
            this.rdGamingY.Checked ? "T" : "F",
            this.rdMoneyLendingY.Checked ? "T" : "F",
            ipvDone,
            ipvDoneBy,
            Convert.ToDateTime(this.IpvDt.Date.ToString()).ToString("MM-dd-yyyy"),
            this.TxtRelBrokr.Text.Trim(),
            this.ExistingClient,
            this._EntryProfileType,
            entryType,
            isDocVerified,
            isDocVerifiedContactPerson,
            this.CreateUser,
            this.CreateDateTime,
            this._UserID,
            this.TxtStateOthr.Text.Trim(),
            this.TxtStateOthrP.Text.Trim(),
            this.ComboIPVConType.Value.ToString(),
            this.TxtBranch.Text.Trim(),
            this.TxtBranch_hidden.Value,
            this.txtApplicantPrefix.Text.Trim(),
            this.btnFather.Checked ? "01" : "02",
            this.txtFatherPrefix.Text,
            this.txtFatherFirstName.Text,
            this.txtFatherMiddleName.Text,
            this.txtFatherLastName.Text,
            this.txtMaidenNamePrefix.Text,
            this.txtMaidenNameFirst.Text,
            this.txtMaidenNameMiddle.Text,
            this.txtMaidenNameLast.Text,
            this.txtMotherNamePrefix.Text,
            this.txtMotherFirstName.Text,
            this.txtMotherMiddleName.Text,
            this.txtMotherLastName.Text,
            this.hdnApplicantNameUpdateFlag.Value,
            this.hdnPersonalEntityDetailsUpdateFlag.Value,
            this.hdnAddressDetailsUpdateFlag.Value,
            this.hdnContactDetailsUpdateFlag.Value,
            this.hdnRemarksUpdateFlag.Value,
            this.hdnKYCVerificationUpdateFlag.Value,
            this.hdnIdentityDetailsUpdateFlag.Value,
            this.hdnRelatedPersonDetailsFlag.Value,
            this.hdnControllingPersonDetailsFlag.Value,
            this.hdnImageDetailsUpdateFlag.Value,
            accountHolderTypeFlag.ToString(),
            accountHolderType.ToString(),
            accountType.ToString(),
            countryOfIncorporation,
            countryOfResidenceAsPerTaxLaws,
            identificationType,
            tin,
            tinIssuingCountry,
            residentialStatus,
            taxResidentFlag,
            taxJurisdictionOfResidence,
            residentTaxIdentificationNumber,
            countryOfBirth,
            placeOfBirth,
            this.txtIdentityNo.Text,
            addressType,
            localDistrict,
            permanentDistrict,
            permanentAddressType,
            jurisdictionAddressFlag,
            jurisdictionAddressType,
            jurisdictionAddress1,
            jurisdictionAddress2,
            jurisdictionAddress3,
            jurisdictionCity,
            jurisdictionState,
            jurisdictionCountry,
            jurisdictionDistrict,
            jurisdictionPin,
            jurisdictionAddressProof,
            jurisdictionAddressProofValidDate
        };
        // All field values are written under this node name in both the update and add paths.
        string nodeName = "KRA";
        // In EDIT or AddEdit mode, an existing file is updated and a missing one is created.
        // Existence is checked on the Server.MapPath-mapped path, while oGenericXML receives
        // KraXMLPath itself.
        if (this.CmnUpdt == "Y") {
            if (File.Exists(this.Server.MapPath(this.KraXMLPath))) {
                this.oGenericXML.Update_XML(this.KraXMLPath, fields, fieldsType, fieldsValue, nodeName, "", "1");
                return;
            }
            this.oGenericXML.Add_XML(this.KraXMLPath, fields, fieldsType, fieldsValue, nodeName);
            return;
        } else {
            // Without a common update, any flagged section forces Update_XML without the existence
            // check. For example, Identitys "Y" with CmnUpdt unset takes this branch even if the
            // file is absent. Only when no section is flagged does file existence choose between
            // update and add.
            if (this.Identitys == "Y" || this.Addresses == "Y" || this.OtherDetails == "Y") {
                this.oGenericXML.Update_XML(this.KraXMLPath, fields, fieldsType, fieldsValue, nodeName, "", "1");
                return;
            }
            if (File.Exists(this.Server.MapPath(this.KraXMLPath))) {
                this.oGenericXML.Update_XML(this.KraXMLPath, fields, fieldsType, fieldsValue, nodeName, "", "1");
                return;
            }
            this.oGenericXML.Add_XML(this.KraXMLPath, fields, fieldsType, fieldsValue, nodeName);
            return;
        }
    }
}
