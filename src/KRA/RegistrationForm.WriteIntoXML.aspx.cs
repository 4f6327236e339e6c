using System;
using System.IO;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    private void WriteIntoXML() {
        string text = "";
        string text2 = "";
        string text3 = "";
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        string text4 = "";
        string text5 = "";
        string text6 = "";
        string text7 = "";
        string text8 = "";
        string text9 = "";
        string text10 = "";
        string text11 = "";
        string text12 = "";
        string text13 = "";
        string text14 = "";
        string text15 = "";
        string text16 = "";
        string text17 = "";
        string text18 = "";
        string text19 = "";
        string text20 = "";
        string text21 = "";
        string text22 = "";
        string text23 = "";
        string text24 = "";
        string text25 = "";
        string text26 = this.oDBEngine.GetDate().ToString("MM-dd-yyyy");
        string text27 = string.Empty;
        string text28 = "";
        string text29 = "";
        string text30 = "";
        string text31 = "";
        string entryType = this.EntryType;
        string text32 = string.Empty;
        string text33 = string.Empty;
        string text34 = "";
        string text35 = "";
        string text36 = "";
        string text37 = "";
        string text38 = "";
        string text39 = "";
        string text42 = "";
        string text43 = "";
        string text44 = "";
        string text45 = "";
        string text46 = "";
        string text47 = "";
        string text48 = "";
        string text54 = "";
        if (this.rdPEP.Value != null) {
            text31 = this.rdPEP.Value.ToString();
        }
        if (this.EntryType == "EDIT") {
            this.CmnUpdt = "Y";
            this.Identitys = "Y";
            this.Addresses = "Y";
            this.OtherDetails = "Y";
            System.Data.DataSet dataSet = new System.Data.DataSet();
            dataSet = this.oGenericXML.ReadXml(this.KraXMLPath);
            if (dataSet.Tables[0].Columns.Contains("IsDocVerified")) {
                text32 = dataSet.Tables[0].Rows[0]["IsDocVerified"].ToString();
                text33 = dataSet.Tables[0].Rows[0]["IsDocVerifiedContactPerson"].ToString();
                this.CreateUser = dataSet.Tables[0].Rows[0]["CreatedBy"].ToString();
                this.CreateDateTime = dataSet.Tables[0].Rows[0]["CreateDateTime"].ToString();
            }
        }
        if (this.EntryType == "AddEdit") {
            entryType = "ADD";
            System.Data.DataSet dataSet2 = new System.Data.DataSet();
            dataSet2 = this.oGenericXML.ReadXml(this.KraXMLPath);
            this.CmnUpdt = "Y";
            if (this.Identitys != "Y") {
                this.Identitys = dataSet2.Tables[0].Rows[0]["Identitys"].ToString();
            }
            if (this.Addresses != "Y") {
                this.Addresses = dataSet2.Tables[0].Rows[0]["Addresses"].ToString();
            }
            if (this.OtherDetails != "Y") {
                this.OtherDetails = dataSet2.Tables[0].Rows[0]["OtherDetails"].ToString();
            }
        }
        if (this.Identitys == "Y") {
            if (this.rdMale.Checked) {
                text = "M";
            } else if (this.rdFemale.Checked) {
                text = "F";
            }
            if (this.rdSingl.Checked) {
                text2 = "S";
            } else if (this.rdMrd.Checked) {
                text2 = "M";
            }
            if (this.rdIndian.Checked) {
                text3 = "01";
            } else if (this.rdOthr.Checked) {
                text3 = this.TxtOthr.Text.ToString().Trim();
            }
            if (this.cmbAccHolderTypeFlag.Value != null && Convert.ToInt32(this.cmbAccHolderTypeFlag.Value) > 0) {
                num = Convert.ToInt32(this.cmbAccHolderTypeFlag.Value);
            }
            if (this.cmbAccHolderType.Value != null && Convert.ToInt32(this.cmbAccHolderType.Value) > 0) {
                num2 = Convert.ToInt32(this.cmbAccHolderType.Value);
            }
            if (this.AccType.Value != null && Convert.ToInt32(this.AccType.Value) > 0) {
                num3 = Convert.ToInt32(this.AccType.Value);
            }
            if (this.cmbCountryOfIncorporation.Value != null) {
                text4 = Convert.ToString(this.cmbCountryOfIncorporation.Value);
            }
            if (this.cmbCountryresidenceTaxLaws.Value != null) {
                text5 = Convert.ToString(this.cmbCountryresidenceTaxLaws.Value);
            }
            if (this.cmdIdentificationType.Value != null) {
                text6 = Convert.ToString(this.cmdIdentificationType.Value);
            }
            if (this.cmbResidentialStatus.Value != null) {
                text22 = Convert.ToString(this.cmbResidentialStatus.Value);
                if (text22 == "1") {
                    text23 = "2";
                } else {
                    text23 = "1";
                }
            }
            if (this.cmbJurisdictionofresidence.Value != null) {
                text24 = this.cmbJurisdictionofresidence.Value.ToString();
            }
            text25 = Convert.ToString(this.txtResidentTIN.Value);
            text15 = Convert.ToString(this.txtPlaceogBirth.Value);
            if (this.cmbCountryofBirth.Value != null) {
                text27 = this.cmbCountryofBirth.Value.ToString();
            }
            if (this.rdPanxmptY.Checked) {
                text7 = "Y";
            } else if (this.rdPanxmptN.Checked) {
                text7 = "N";
            }
        }
        if (this.cmbAddressType.Value != null) {
            text28 = Convert.ToString(this.cmbAddressType.Value);
        }
        if (this.Addresses == "Y") {
            if (this.ComboCrpndsAdrs.Value != null) {
                text8 = this.ComboCrpndsAdrs.Value.ToString();
            }
            if (this.txtLocDist.Value != null) {
                text37 = this.txtLocDist.Value.ToString();
            }
            if (this.CbSame.Checked) {
                text29 = Convert.ToString(this.cmbAddressType.Value);
                text9 = this.TxtAddress1.Text.Trim();
                text10 = this.TxtAddress2.Text.Trim();
                text11 = this.TxtAddress3.Text.Trim();
                text12 = this.TxtPin.Text.Trim();
                text13 = this.ComboCountry.Value.ToString();
                text14 = this.ComboState.Value.ToString();
                text17 = this.ComboCity.Value.ToString();
                text18 = text8;
                text19 = this.TxtOthrAdrsPrf.Text.Trim();
                text16 = Convert.ToString(this.txtLocDist.Value);
                DateTime date = this.ValidDt.Date;
                DateTime value = Convert.ToDateTime(date.ToString());
                text26 = value.ToString("MM-dd-yyyy");
                text21 = "Y";
            } else {
                text21 = "N";
                text29 = this.cmbPaddressType.Value.ToString();
                text9 = this.TxtAddress1P.Text.Trim();
                text10 = this.TxtAddress2P.Text.Trim();
                text11 = this.TxtAddress3P.Text.Trim();
                text12 = this.TxtPinP.Text.Trim();
                text13 = this.ComboCountryP.Value.ToString();
                text14 = this.ComboStateP.Value.ToString();
                text17 = this.ComboCityP.Value.ToString();
                if (this.ComboRegAdrs.Value != null) {
                    text18 = this.ComboRegAdrs.Value.ToString();
                }
                text19 = this.TxtOthrAdrsPrfP.Text.Trim();
                DateTime date = this.ValidDtP.Date;
                date = Convert.ToDateTime(date.ToString());
                text26 = date.ToString("MM-dd-yyyy");
                if (this.txtPAdddist.Value != null) {
                    text16 = this.txtPAdddist.Value.ToString();
                }
            }
            text34 = this.cmbJDAddressType.Value.ToString();
            if (text34 == "3") {
                text47 = this.cmbJDCrpndsAdrs.Value.ToString();
                text35 = this.cmbJDAddType.Value.ToString();
                text36 = this.txtJDAddress1.Value.ToString();
                text38 = this.txtJDAddress2.Value.ToString();
                text39 = this.txtJDAddress3.Value.ToString();
                text46 = this.cmbJDCity.Value.ToString();
                text44 = this.cmbJDCountry.Value.ToString();
                text45 = this.txtJDDistrict.Value.ToString();
                text42 = this.txtJDPin.Value.ToString();
                text43 = this.cmbJDState.Value.ToString();
                DateTime date = this.dateJDValidDt.Date;
                date = Convert.ToDateTime(date.ToString());
                text48 = date.ToString("MM-dd-yyyy");
            }
            if (text34 == "2") {
                text47 = Convert.ToString(this.ComboRegAdrs.Value);
                text35 = this.cmbPaddressType.Value.ToString();
                text36 = this.TxtAddress1P.Text.Trim();
                text38 = this.TxtAddress2P.Text.Trim();
                text39 = this.TxtAddress3P.Text.Trim();
                text46 = this.ComboCityP.Value.ToString();
                text44 = this.ComboCountryP.Value.ToString();
                text45 = Convert.ToString(this.txtPAdddist.Value);
                text42 = this.TxtPinP.Text.Trim();
                text43 = this.ComboStateP.Value.ToString();
                DateTime date = this.ValidDtP.Date;
                date = Convert.ToDateTime(date.ToString());
                text48 = date.ToString("MM-dd-yyyy");
            }
            if (text34 == "1") {
                text47 = text8;
                text35 = Convert.ToString(this.cmbAddressType.Value);
                text36 = this.TxtAddress1.Text.Trim();
                text38 = this.TxtAddress2.Text.Trim();
                text39 = this.TxtAddress3.Text.Trim();
                text46 = this.ComboCity.Value.ToString();
                text44 = this.ComboCountry.Value.ToString();
                text45 = Convert.ToString(this.txtLocDist.Value);
                text42 = this.TxtPin.Value.ToString();
                text43 = this.ComboState.Value.ToString();
                DateTime date = this.ValidDt.Date;
                date = Convert.ToDateTime(date.ToString());
                text48 = date.ToString("MM-dd-yyyy");
            }
        }
        if (this.OtherDetails == "Y") {
            if (this.TxtIPVby.Text.Trim() == "") {
                text30 = "N";
            } else {
                text30 = "Y";
            }
            try {
                text20 = this.TxtIPVby_hidden.Value.Split(new char[] {
                    '~'
                })[2].ToString();
            } catch {
                text20 = "0";
            }
        }
        string first = Convert.ToString(this.txtTIN.Value);
        if (!string.IsNullOrEmpty(first) && this.cmbTINCountry.Value != null) {
            text54 = Convert.ToString(this.cmbTINCountry.Value);
        }
        string[] array = new string[]{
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
        string[] array2 = new string[]{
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
        string[] array3 = new string[]{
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
            text,
            text2,
            Convert.ToDateTime(this.dobDt.Date.ToString()).ToString("MM-dd-yyyy"),
            Convert.ToDateTime(this.IncorpDt.Date.ToString()).ToString("MM-dd-yyyy"),
            this.ComboIncorpPlc.Value.ToString(),
            text3,
            this.IdentityStatus,
            this.ComboNRIStatusPrf.Value.ToString(),
            this.TxtOthrStatus.Text.Trim(),
            text7,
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
            text8,
            this.TxtOthrAdrsPrf.Text.Trim(),
            Convert.ToDateTime(this.ValidDt.Date.ToString()).ToString("MM-dd-yyyy"),
            text21,
            text9,
            text10,
            text11,
            text12,
            text13,
            text14,
            text17,
            text18,
            text19,
            text26,
            this.OtherDetails,
            this.ComboAnnualIncm.Value.ToString(),
            this.TxtAmnt.Text.Trim(),
            Convert.ToDateTime(this.IncmDt.Date.ToString()).ToString("MM-dd-yyyy"),
            this.ComboOccupation.Value.ToString(),
            this.TxtothrOccu.Text.Trim(),
            this.MemoOccu.Text.Trim(),
            text31,
            this.MemoOthrInfo.Text.Trim(),
            this.rdForexY.Checked ? "T" : "F",
            this.rdGamingY.Checked ? "T" : "F",
            this.rdMoneyLendingY.Checked ? "T" : "F",
            text30,
            text20,
            Convert.ToDateTime(this.IpvDt.Date.ToString()).ToString("MM-dd-yyyy"),
            this.TxtRelBrokr.Text.Trim(),
            this.ExistingClient,
            this._EntryProfileType,
            entryType,
            text32,
            text33,
            this.CreateUser,
            this.CreateDateTime,
            this._UserID,
            this.TxtStateOthr.Text.Trim(),
            this.TxtStateOthrP.Text.Trim(),
            this.ComboIPVConType.Value.ToString(),
            this.TxtBranch.Text.Trim(),
            this.TxtBranch_hidden.Value.ToString(),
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
            num.ToString(),
            num2.ToString(),
            num3.ToString(),
            text4,
            text5,
            text6,
            first,
            text54,
            text22,
            text23,
            text24,
            text25,
            text27,
            text15,
            this.txtIdentityNo.Text,
            text28,
            text37,
            text16,
            text29,
            text34,
            text35,
            text36,
            text38,
            text39,
            text46,
            text43,
            text44,
            text45,
            text42,
            text47,
            text48
        };
        string text55 = "KRA";
        if (this.CmnUpdt == "Y") {
            if (File.Exists(base.Server.MapPath(this.KraXMLPath))) {
                this.oGenericXML.Update_XML(this.KraXMLPath, array, array2, array3, text55, "", "1");
                return;
            }
            this.oGenericXML.Add_XML(this.KraXMLPath, array, array2, array3, text55);
            return;
        } else {
            if (this.Identitys == "Y" || this.Addresses == "Y" || this.OtherDetails == "Y") {
                this.oGenericXML.Update_XML(this.KraXMLPath, array, array2, array3, text55, "", "1");
                return;
            }
            if (File.Exists(base.Server.MapPath(this.KraXMLPath))) {
                this.oGenericXML.Update_XML(this.KraXMLPath, array, array2, array3, text55, "", "1");
                return;
            }
            this.oGenericXML.Add_XML(this.KraXMLPath, array, array2, array3, text55);
            return;
        }
    }
}
