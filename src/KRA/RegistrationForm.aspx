<%@ Page Language="C#" AutoEventWireup="true" Inherits="KRA_Pages_RegistrationForm" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxEditors" TagPrefix="dxe" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxGridView" TagPrefix="dxwgv" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxCallbackPanel" TagPrefix="dxcp" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxPopupControl" TagPrefix="dxpc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>KRA Registration Form</title>
    <style type="text/css">
        body { font-family: Arial, sans-serif; font-size: 12px; }
        fieldset { margin-bottom: 8px; }
        .row { margin: 3px 0; padding: 2px; }
        .mismatch { background: #f8c8c8; color: #b00; }
        #AjaxList div { padding: 2px 6px; cursor: pointer; }
        #AjaxList div:hover { background: #ddd; }
    </style>
    <script type="text/javascript">
        var query = {};
        window.location.search.substring(1).split('&').forEach(function (p) { var kv = p.split('='); query[kv[0]] = decodeURIComponent(kv[1] || ''); });
        var isDouble = (query.flid || '').indexOf('Double_') == 0, loadSteps = [], accHolderType = null;

        function SignOff() { window.location = '../SignIn.axd?ReturnUrl=' + encodeURIComponent(window.location.pathname + window.location.search); }
        function Height(min, max) { if (window.frameElement) window.frameElement.style.height = Math.max(document.body.scrollHeight, parseInt(min)) + 'px'; }
        function Value(id) { return document.getElementById(id).value; }
        function Show(id) { document.getElementById(id).scrollIntoView(); }

        // Loads the open record section by section, each step after the callback before it.
        function PageLoad() {
            loadSteps = [
                function () { CbpComon.PerformCallback('BindForEditCmn'); },
                function () { CbpIdntty.PerformCallback('BindForEditIdntty'); },
                function () { BindStatus(); },
                function () { BindAccHolderType(); },
                function () { CbpAdrs.PerformCallback('BindForEditAdrs'); },
                function () { CbpOthrDtls.PerformCallback('BindForEditOthrDtls'); }];
            if (query.clt == 'N') loadSteps.push(function () { GvCHRecord.PerformCallback('BindForEditPartnerRecord'); });
            if (isDouble) {
                loadSteps.push(function () { CbpCompare.PerformCallback('BindCompareControls~'); });
                loadSteps.push(function () { CbpCompare.PerformCallback('BindComparePartner~'); });
            }
            NextLoad();
        }
        function NextLoad() { var step = loadSteps.shift(); if (step) step(); }

        function BindStatus() { ComboStatus.PerformCallback((query.clt == 'N' ? 'NonIndividualBind~' : 'IndividualBind~') + (ComboStatus.GetValue() || '0')); }
        function ComboStatus_EndCallback(s) { if (s.cpSetText != null) s.SetValue(s.cpSetText); NextLoad(); }
        function BindAccHolderType() { accHolderType = cmbAccHolderType.GetValue(); cmbAccHolderType.PerformCallback(cmbAccHolderTypeFlag.GetValue()); }
        function cmbAccHolderType_EndCallback(s) { if (accHolderType != null) s.SetValue(accHolderType); accHolderType = null; NextLoad(); }

        function CbpComon_EndCallback(s) { if (s.cpSaveCmn == 'T') alert('Common details saved.'); NextLoad(); }
        function CbpIdntty_EndCallback(s) {
            if (s.cpSaveIdntty == 'T' && loadSteps.length == 0) alert('Identity details saved.');
            NextLoad();
        }
        function CbpAdrs_EndCallback(s) {
            if (s.cpSaveAdrs == 'T' && loadSteps.length == 0) alert('Address details saved.');
            NextLoad();
        }
        function CbpOthrDtls_EndCallback(s) {
            if (s.cpSaved == 'T') { alert('KRA form submitted.'); if (parent != window && parent.btnShow_Click) parent.btnShow_Click(); }
            else if (s.cpShowSubmit == 'T') alert('Other details saved.');
            NextLoad();
        }
        function IpvBy_EndCallback(s) { }

        function SaveStatus() { CbpIdntty.PerformCallback('SaveIdntty~' + ComboStatus.GetValue()); }
        function Submit() { CbpImage.PerformCallback('CheckImage'); }
        function CbpImage_EndCallback(s) {
            var messages = { F: 'Please attach the documents.', Less: 'Please attach all the mandatory documents.', Exist: 'A document type is attached more than once.' };
            if (s.cpDocumentCheckng) alert(messages[s.cpDocumentCheckng]);
            else if (s.cpPartnerDocumentCheckng == 'F') alert('Please attach the partner documents.');
            else if (s.cpImageChecked == 'T') CbpOthrDtls.PerformCallback('SubmitOthrDtls');
        }

        function AddPartner() { GvCHRecord.PerformCallback('SaveRecords~' + rdCHPep.GetValue() + '~' + TxtAppliNo.GetValue()); }
        function UpdatePartner() {
            GvCHRecord.PerformCallback('Update~' + ComboCHCityE.GetValue() + '~' + ComboCHStateE.GetValue() + '~' + ComboCHCountryE.GetValue()
                + '~' + ComboPEP.GetValue() + '~' + ComboCHIPVConTypeE.GetValue());
        }
        function GvCHRecord_EndCallback(s) {
            var alerts = { Name: 'Please enter the name.', Pan: 'Please enter the PAN.', Adrs: 'Please enter the address.', Pin: 'Please enter the PIN.',
                Contct: 'Please enter a phone or mobile number.', OtherState: 'Please enter the other state.' };
            if (s.cpUpdtAlrt) alert(alerts[s.cpUpdtAlrt]);
            else if (s.cpRecordAdded == 'T') alert('Partner added.');
            else if (s.cpUpdated == 'U') alert('Partner updated.');
            else if (s.cpAfterRowDeleted == 'D') alert('Partner deleted.');
            var stateOther = window.TxtStateCHOthrE && TxtStateCHOthrE.el();
            if (stateOther && s.cpStateOthrShow) stateOther.style.display = s.cpStateOthrShow == 'T' ? '' : 'none';
            NextLoad();
        }

        function CbpCompare_EndCallback(s) {
            (s.cpMatchControls || '').split('~').forEach(function (id) { var e = document.getElementById(id); if (e) e.className = 'row'; });
            (s.cpMisMatchControls || '').split('~').forEach(function (id) { var e = document.getElementById(id); if (e) e.className = 'row mismatch'; });
            var result = document.getElementById('CompareResult');
            if (s.cpCompareControls) result.innerHTML = s.cpCompareControls == 'T' ? 'Maker and checker entries differ in the marked rows.' : 'Maker and checker entries match.';
            if (s.cpPartnerRecordCompare) result.innerHTML += ' Partners: ' + s.cpPartnerRecordCompare + '.';
            NextLoad();
        }

        // Lookup boxes: lists the rows of the box's query for the typed text; a pick fills the box and its hidden field.
        function CallAjax(box, method, e, query) {
            var xhr = new XMLHttpRequest();
            xhr.open('POST', method + '.axd', true);
            xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            xhr.onload = function () { ShowAjaxList(box, JSON.parse(xhr.responseText)); };
            xhr.send('q=' + encodeURIComponent(query) + '&t=' + encodeURIComponent(box.value));
        }
        function ShowAjaxList(box, rows) {
            var list = document.getElementById('AjaxList'), r = box.getBoundingClientRect();
            list.style.left = (r.left + window.scrollX) + 'px';
            list.style.top = (r.bottom + window.scrollY) + 'px';
            list.innerHTML = '';
            rows.forEach(function (row) {
                var item = document.createElement('div');
                item.textContent = row[0];
                item.onclick = function () {
                    var hidden = document.getElementsByName(box.name + '_hidden')[0] || document.getElementsByName(box.name + '_Hidden')[0];
                    box.value = row[0];
                    if (hidden) hidden.value = row[1];
                    list.innerHTML = '';
                };
                list.appendChild(item);
            });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="AjaxList" style="position: absolute; background: #fff; border: 1px solid #999"></div>
        <dxpc:ASPxPopupControl ID="PopUpEdit" runat="server" style="display: none">
            <dxpc:PopupControlContentControl ID="PopupControlContentControl2" runat="server">
                <asp:Panel ID="Panel1" runat="server">
                    <dxe:ASPxButton ID="btnCont_PopUpEdit" runat="server" Text="Continue" />
                    <dxe:ASPxButton ID="btnBack_PopUpEdit" runat="server" Text="Back" />
                </asp:Panel>
            </dxpc:PopupControlContentControl>
        </dxpc:ASPxPopupControl>

        <fieldset id="Div_Common_Show" runat="server"><legend>Common</legend>
            <dxcp:ASPxCallbackPanel ID="CbpComon" runat="server" OnCallback="CbpComon_Callback" ClientSideEvents-EndCallback="CbpComon_EndCallback">
                <div class="row" id="Row00_Col1">Application No <dxe:ASPxTextBox ID="TxtAppliNo" runat="server" /></div>
                <div class="row" id="Row00_Col3">Application Date <dxe:ASPxDateEdit ID="AppliDt" runat="server" /></div>
                <div class="row" id="Row01_Col1">Form No <dxe:ASPxTextBox ID="TxtFormNo" runat="server" /></div>
                <div class="row" id="Row01_Col5">Branch <asp:TextBox ID="TxtBranch" runat="server" autocomplete="off" /><asp:HiddenField ID="TxtBranch_hidden" runat="server" /></div>
                <asp:HiddenField ID="hdnApplicantNameUpdateFlag" runat="server" />
                <asp:HiddenField ID="hdnPersonalEntityDetailsUpdateFlag" runat="server" />
                <asp:HiddenField ID="hdnAddressDetailsUpdateFlag" runat="server" />
                <asp:HiddenField ID="hdnContactDetailsUpdateFlag" runat="server" />
                <asp:HiddenField ID="hdnRemarksUpdateFlag" runat="server" />
                <asp:HiddenField ID="hdnKYCVerificationUpdateFlag" runat="server" />
                <asp:HiddenField ID="hdnIdentityDetailsUpdateFlag" runat="server" />
                <asp:HiddenField ID="hdnRelatedPersonDetailsFlag" runat="server" />
                <asp:HiddenField ID="hdnControllingPersonDetailsFlag" runat="server" />
                <asp:HiddenField ID="hdnImageDetailsUpdateFlag" runat="server" />
                <dxe:ASPxButton ID="BtnSaveCmn" runat="server" Text="Save" onclick="CbpComon.PerformCallback('SaveCommon')" />
                <dxe:ASPxButton ID="BtnEditCmn" runat="server" Text="Update" onclick="CbpComon.PerformCallback('UpdtCommon')" />
                <dxe:ASPxButton ID="BtnNextCmn" runat="server" Text="Next" onclick="Show('Div_Identity_Show')" />
            </dxcp:ASPxCallbackPanel>
        </fieldset>

        <fieldset id="Div_Identity_Show" runat="server"><legend>Identity</legend>
            <dxcp:ASPxCallbackPanel ID="CbpIdntty" runat="server" OnCallback="CbpIdntty_Callback" ClientSideEvents-EndCallback="CbpIdntty_EndCallback">
                <div class="row">Prefix <dxe:ASPxTextBox ID="txtApplicantPrefix" runat="server" /></div>
                <div class="row" id="Row0_Col1">First name <dxe:ASPxTextBox ID="TxtApplicntName" runat="server" /></div>
                <div class="row" id="Row0_Col2">Middle name <dxe:ASPxTextBox ID="TxtApplicntMidlName" runat="server" /></div>
                <div class="row" id="Row0_Col3">Last name <dxe:ASPxTextBox ID="TxtApplicntLstName" runat="server" /></div>
                <div class="row" id="Row1_Col1">Date of incorporation <dxe:ASPxDateEdit ID="IncorpDt" runat="server" /></div>
                <div class="row" id="Row2_Col1">Place of incorporation <dxe:ASPxComboBox ID="ComboIncorpPlc" runat="server" /></div>
                <div class="row">Country of incorporation <dxe:ASPxComboBox ID="cmbCountryOfIncorporation" runat="server" /></div>
                <div class="row" id="Row3_Col1">Date of commencement <dxe:ASPxDateEdit ID="ComncmntDt" runat="server" /></div>
                <div class="row">Identification type <dxe:ASPxComboBox ID="cmdIdentificationType" runat="server" /></div>
                <div class="row">Country of residence as per tax laws <dxe:ASPxComboBox ID="cmbCountryresidenceTaxLaws" runat="server" /></div>
                <div class="row" id="Row4_Col1">
                    <asp:RadioButton ID="btnFather" runat="server" GroupName="FatherSpouse" Text="Father" Checked="true" />
                    <asp:RadioButton ID="btnSpouse" runat="server" GroupName="FatherSpouse" Text="Spouse" />
                    name <dxe:ASPxTextBox ID="TxtFthrName" runat="server" />
                    prefix <dxe:ASPxTextBox ID="txtFatherPrefix" runat="server" />
                    first <dxe:ASPxTextBox ID="txtFatherFirstName" runat="server" />
                    middle <dxe:ASPxTextBox ID="txtFatherMiddleName" runat="server" />
                    last <dxe:ASPxTextBox ID="txtFatherLastName" runat="server" />
                </div>
                <div class="row" id="Row5_Col1">Gender <asp:RadioButton ID="rdMale" runat="server" GroupName="Gender" Text="Male" /><asp:RadioButton ID="rdFemale" runat="server" GroupName="Gender" Text="Female" /></div>
                <div class="row" id="Row6_Col1">Marital status <asp:RadioButton ID="rdSingl" runat="server" GroupName="MrgStatus" Text="Single" /><asp:RadioButton ID="rdMrd" runat="server" GroupName="MrgStatus" Text="Married" /></div>
                <div class="row">Maiden name
                    <dxe:ASPxTextBox ID="txtMaidenNamePrefix" runat="server" /><dxe:ASPxTextBox ID="txtMaidenNameFirst" runat="server" />
                    <dxe:ASPxTextBox ID="txtMaidenNameMiddle" runat="server" /><dxe:ASPxTextBox ID="txtMaidenNameLast" runat="server" />
                </div>
                <div class="row" id="DvMother" runat="server">Mother's name
                    <dxe:ASPxTextBox ID="txtMotherNamePrefix" runat="server" /><dxe:ASPxTextBox ID="txtMotherFirstName" runat="server" />
                    <dxe:ASPxTextBox ID="txtMotherMiddleName" runat="server" /><dxe:ASPxTextBox ID="txtMotherLastName" runat="server" />
                </div>
                <div class="row" id="Row7_Col1">Date of birth <dxe:ASPxDateEdit ID="dobDt" runat="server" /></div>
                <div class="row">Place of birth <dxe:ASPxTextBox ID="txtPlaceogBirth" runat="server" /> country <dxe:ASPxComboBox ID="cmbCountryofBirth" runat="server" /></div>
                <div class="row" id="Row8_Col1">Nationality
                    <dxe:ASPxRadioButton ID="rdIndian" runat="server" GroupName="Nationality" /> Indian
                    <dxe:ASPxRadioButton ID="rdOthr" runat="server" GroupName="Nationality" /> Other
                    <asp:TextBox ID="TxtOthr" runat="server" autocomplete="off" /><asp:HiddenField ID="TxtOthr_Hidden" runat="server" />
                </div>
                <div class="row" id="Row9_Col1">Status
                    <dxe:ASPxComboBox ID="ComboStatus" runat="server" OnCallback="ComboStatus_Callback" ClientSideEvents-EndCallback="ComboStatus_EndCallback" />
                    other <dxe:ASPxTextBox ID="TxtOthrStatus" runat="server" />
                </div>
                <div class="row">Account holder type
                    <dxe:ASPxComboBox ID="cmbAccHolderTypeFlag" runat="server" onchange="BindAccHolderType()" />
                    <dxe:ASPxComboBox ID="cmbAccHolderType" runat="server" OnCallback="cmbAccHolderType_CallBack" ClientSideEvents-EndCallback="cmbAccHolderType_EndCallback" />
                </div>
                <div class="row">Account type <dxe:ASPxComboBox ID="AccType" runat="server" /></div>
                <div class="row">NRI status proof <dxe:ASPxComboBox ID="ComboNRIStatusPrf" runat="server" /></div>
                <div class="row" id="Row10_Col1">PAN <dxe:ASPxTextBox ID="TxtPan" runat="server" /></div>
                <div class="row" id="Row10_Col3">PAN exempt
                    <dxe:ASPxRadioButton ID="rdPanxmptY" runat="server" GroupName="PanExempt" /> Yes
                    <dxe:ASPxRadioButton ID="rdPanxmptN" runat="server" GroupName="PanExempt" /> No
                </div>
                <div class="row" id="DivPanExempt">PAN exempt category <dxe:ASPxComboBox ID="ComboPanExempt" runat="server" /></div>
                <div class="row">TIN <dxe:ASPxTextBox ID="txtTIN" runat="server" /> issuing country <dxe:ASPxComboBox ID="cmbTINCountry" runat="server" /></div>
                <div class="row" id="Row11_Col1">Company registration no <dxe:ASPxTextBox ID="TxtRegNo" runat="server" /></div>
                <div class="row" id="Row12_Col1">UIN <dxe:ASPxTextBox ID="TxtUIN" runat="server" /></div>
                <div class="row">Residential status <dxe:ASPxComboBox ID="cmbResidentialStatus" runat="server" /></div>
                <div class="row">Jurisdiction of residence <dxe:ASPxComboBox ID="cmbJurisdictionofresidence" runat="server" /> TIN <dxe:ASPxTextBox ID="txtResidentTIN" runat="server" /></div>
                <div class="row" id="Row13_Col1">Identity proof <dxe:ASPxComboBox ID="ComboIdentityProof" runat="server" /> number <dxe:ASPxTextBox ID="txtIdentityNo" runat="server" /></div>
                <div class="row" id="divOthrID">Other identity proof <dxe:ASPxTextBox ID="TxtOthrProof" runat="server" /></div>
                <%-- Filled by the Identity section's load (BindForEditIdntty), so inside its panel. --%>
                <div class="row">Correspondence address type <dxe:ASPxComboBox ID="cmbAddressType" runat="server" />
                    district <dxe:ASPxTextBox ID="txtLocDist" runat="server" /> permanent address district <dxe:ASPxTextBox ID="txtPAdddist" runat="server" /></div>
                <div class="row">Address in jurisdiction <dxe:ASPxComboBox ID="cmbJDAddressType" runat="server" />
                    proof <dxe:ASPxComboBox ID="cmbJDCrpndsAdrs" runat="server">
                        <Items>
                            <dxe:ListEditItem Text="Select" Value="0" />
                            <dxe:ListEditItem Text="Passport" Value="1" />
                            <dxe:ListEditItem Text="Ration Card" Value="2" />
                        </Items>
                    </dxe:ASPxComboBox> type <dxe:ASPxComboBox ID="cmbJDAddType" runat="server" />
                    <dxe:ASPxTextBox ID="txtJDAddress1" runat="server" /><dxe:ASPxTextBox ID="txtJDAddress2" runat="server" /><dxe:ASPxTextBox ID="txtJDAddress3" runat="server" />
                    country <dxe:ASPxComboBox ID="cmbJDCountry" runat="server" /> district <dxe:ASPxTextBox ID="txtJDDistrict" runat="server" />
                    state <dxe:ASPxComboBox ID="cmbJDState" runat="server" /> city <dxe:ASPxComboBox ID="cmbJDCity" runat="server" />
                    PIN <dxe:ASPxTextBox ID="txtJDPin" runat="server" /> other proof <dxe:ASPxTextBox ID="txtJDOthrAdrsPrf" runat="server" />
                    valid till <dxe:ASPxDateEdit ID="dateJDValidDt" runat="server" />
                </div>
                <dxe:ASPxButton ID="BtnPrvIdntty" runat="server" Text="Previous" onclick="Show('Div_Common_Show')" />
                <dxe:ASPxButton ID="BtnSaveIdntty" runat="server" Text="Save" onclick="SaveStatus()" />
                <dxe:ASPxButton ID="BtnEditIdntty" runat="server" Text="Update" onclick="SaveStatus()" />
                <dxe:ASPxButton ID="BtnNextIdntty" runat="server" Text="Next" onclick="Show('Div_Address_Show')" />
            </dxcp:ASPxCallbackPanel>
        </fieldset>

        <fieldset id="Div_Address_Show" runat="server"><legend>Address</legend>
            <dxcp:ASPxCallbackPanel ID="CbpAdrs" runat="server" OnCallback="CbpAdrs_Callback" ClientSideEvents-EndCallback="CbpAdrs_EndCallback">
                <div class="row" id="Row15_Col1">Correspondence address
                    <dxe:ASPxTextBox ID="TxtAddress1" runat="server" /><dxe:ASPxTextBox ID="TxtAddress2" runat="server" /><dxe:ASPxTextBox ID="TxtAddress3" runat="server" />
                    city <dxe:ASPxComboBox ID="ComboCity" runat="server" />
                    PIN <dxe:ASPxTextBox ID="TxtPin" runat="server" /> state <dxe:ASPxComboBox ID="ComboState" runat="server" />
                    other state <dxe:ASPxTextBox ID="TxtStateOthr" runat="server" /> country <dxe:ASPxComboBox ID="ComboCountry" runat="server" />
                </div>
                <div class="row" id="Row16_Col1">Address proof <dxe:ASPxComboBox ID="ComboCrpndsAdrs" runat="server" />
                    other <dxe:ASPxTextBox ID="TxtOthrAdrsPrf" runat="server" /> valid till <dxe:ASPxDateEdit ID="ValidDt" runat="server" /></div>
                <div class="row" id="Row17_Col3"><dxe:ASPxCheckBox ID="CbSame" runat="server" /> Permanent address same as correspondence address</div>
                <div class="row" id="Row16_Col2">Permanent address <dxe:ASPxComboBox ID="cmbPaddressType" runat="server" />
                    <dxe:ASPxTextBox ID="TxtAddress1P" runat="server" /><dxe:ASPxTextBox ID="TxtAddress2P" runat="server" /><dxe:ASPxTextBox ID="TxtAddress3P" runat="server" />
                    city <dxe:ASPxComboBox ID="ComboCityP" runat="server" />
                    PIN <dxe:ASPxTextBox ID="TxtPinP" runat="server" /> state <dxe:ASPxComboBox ID="ComboStateP" runat="server" />
                    other state <dxe:ASPxTextBox ID="TxtStateOthrP" runat="server" /> country <dxe:ASPxComboBox ID="ComboCountryP" runat="server" />
                </div>
                <div class="row" id="Row18_Col1">Permanent address proof <dxe:ASPxComboBox ID="ComboRegAdrs" runat="server" />
                    other <dxe:ASPxTextBox ID="TxtOthrAdrsPrfP" runat="server" /> valid till <dxe:ASPxDateEdit ID="ValidDtP" runat="server" /></div>
                <div class="row" id="Row19_Col1">Phone (office) <dxe:ASPxTextBox ID="TxtTelOfc" runat="server" /> (residence) <dxe:ASPxTextBox ID="TxtTelRes" runat="server" />
                    fax <dxe:ASPxTextBox ID="TxtFaxNo" runat="server" /> mobile <dxe:ASPxTextBox ID="TxtMobileNo" runat="server" /> e-mail <dxe:ASPxTextBox ID="TxtEmlID" runat="server" /></div>
                <dxe:ASPxButton ID="BtnAdrsPrevious" runat="server" Text="Previous" onclick="Show('Div_Identity_Show')" />
                <dxe:ASPxButton ID="BtnSaveAdrs" runat="server" Text="Save" onclick="CbpAdrs.PerformCallback('SaveAdrs')" />
                <dxe:ASPxButton ID="BtnEditAdrs" runat="server" Text="Update" onclick="CbpAdrs.PerformCallback('SaveAdrs')" />
                <dxe:ASPxButton ID="BtnAdrsNext" runat="server" Text="Next" onclick="Show('Div_Other_Show')" />
            </dxcp:ASPxCallbackPanel>
        </fieldset>

        <fieldset id="Div_Other_Show" runat="server"><legend>Other details</legend>
            <dxcp:ASPxCallbackPanel ID="CbpOthrDtls" runat="server" OnCallback="CbpOthrDtls_Callback" ClientSideEvents-EndCallback="CbpOthrDtls_EndCallback">
                <div class="row" id="Row20_Col1">Gross annual income <dxe:ASPxComboBox ID="ComboAnnualIncm" runat="server" />
                    net worth <dxe:ASPxTextBox ID="TxtAmnt" runat="server" /> as on <dxe:ASPxDateEdit ID="IncmDt" runat="server" /></div>
                <div class="row" id="Row21_Col1">Occupation <dxe:ASPxComboBox ID="ComboOccupation" runat="server" />
                    other <dxe:ASPxTextBox ID="TxtothrOccu" runat="server" /> details <dxe:ASPxMemo ID="MemoOccu" runat="server" /></div>
                <div class="row" id="Row22_Col1">Politically exposed <dxe:ASPxRadioButtonList ID="rdPEP" runat="server" /></div>
                <div class="row" id="Row23_Col1">Forex, gaming or money lending
                    <asp:RadioButton ID="rdYes" runat="server" GroupName="Services" Text="Yes" /><asp:RadioButton ID="rdNo" runat="server" GroupName="Services" Text="No" />
                    forex <asp:RadioButton ID="rdForexY" runat="server" GroupName="Forex" Text="Yes" /><asp:RadioButton ID="rdForexN" runat="server" GroupName="Forex" Text="No" />
                    gaming <asp:RadioButton ID="rdGamingY" runat="server" GroupName="Gaming" Text="Yes" /><asp:RadioButton ID="rdGamingN" runat="server" GroupName="Gaming" Text="No" />
                    money lending <asp:RadioButton ID="rdMoneyLendingY" runat="server" GroupName="MoneyLending" Text="Yes" /><asp:RadioButton ID="rdMoneyLendingN" runat="server" GroupName="MoneyLending" Text="No" />
                </div>
                <div class="row" id="Row24_Col1">Other information <dxe:ASPxMemo ID="MemoOthrInfo" runat="server" /></div>
                <div class="row" id="Row25_Col1">IPV by
                    <dxe:ASPxComboBox ID="ComboIPVConType" runat="server" onchange="CbpIpvBy.PerformCallback('BindIPVBy~' + this.value)" />
                    <dxcp:ASPxCallbackPanel ID="CbpIpvBy" runat="server" OnCallback="CbpIpvBy_Callback" style="display: inline">
                        <asp:TextBox ID="TxtIPVby" runat="server" autocomplete="off" /><asp:HiddenField ID="TxtIPVby_hidden" runat="server" />
                    </dxcp:ASPxCallbackPanel>
                    on <dxe:ASPxDateEdit ID="IpvDt" runat="server" /> relation with broker <dxe:ASPxTextBox ID="TxtRelBrokr" runat="server" />
                </div>

                <fieldset><legend>Partners</legend>
                    <div class="row">Name <dxe:ASPxTextBox ID="txtRPPrefix" runat="server" /><dxe:ASPxTextBox ID="TxtCHName" runat="server" />
                        <dxe:ASPxTextBox ID="txtRPMiddleName" runat="server" /><dxe:ASPxTextBox ID="txtRPLastName" runat="server" /></div>
                    <div class="row"><asp:RadioButton ID="rbtnRPFather" runat="server" GroupName="RPFatherSpouse" Text="Father" Checked="true" />
                        <asp:RadioButton ID="rbtnRPSpouse" runat="server" GroupName="RPFatherSpouse" Text="Spouse" />
                        <dxe:ASPxTextBox ID="txtRPFatherPrefix" runat="server" /><dxe:ASPxTextBox ID="txtRPFatherFirstName" runat="server" />
                        <dxe:ASPxTextBox ID="txtRPFatherMiddleName" runat="server" /><dxe:ASPxTextBox ID="txtRPFatherLastName" runat="server" /></div>
                    <div class="row">Mother <dxe:ASPxTextBox ID="txtRPMotherPrefix" runat="server" /><dxe:ASPxTextBox ID="txtRPMotherFirstName" runat="server" />
                        <dxe:ASPxTextBox ID="txtRPMotherMiddleName" runat="server" /><dxe:ASPxTextBox ID="txtRPMotherLastName" runat="server" /></div>
                    <div class="row">DIN/UID <dxe:ASPxTextBox ID="TxtCHUIN" runat="server" /> PAN <dxe:ASPxTextBox ID="TxtCHPan" runat="server" /></div>
                    <div class="row">Address <dxe:ASPxTextBox ID="TxtCHAddress1" runat="server" /><dxe:ASPxTextBox ID="TxtCHAddress2" runat="server" /><dxe:ASPxTextBox ID="TxtCHAddress3" runat="server" />
                        city <dxe:ASPxComboBox ID="ComboCHCity" runat="server" /> PIN <dxe:ASPxTextBox ID="TxtCHPin" runat="server" />
                        state <dxe:ASPxComboBox ID="ComboCHState" runat="server" /> other state <dxe:ASPxTextBox ID="TxtStateCHOthr" runat="server" />
                        country <dxe:ASPxComboBox ID="ComboCHCountry" runat="server" /></div>
                    <div class="row">Phone (office) <dxe:ASPxTextBox ID="TxtCHTelOfc" runat="server" /> (residence) <dxe:ASPxTextBox ID="TxtCHTelRes" runat="server" />
                        mobile <dxe:ASPxTextBox ID="TxtCHMobileNo" runat="server" /> e-mail <dxe:ASPxTextBox ID="TxtCHEmlID" runat="server" /></div>
                    <div class="row">Relationship <dxe:ASPxComboBox ID="ComboRelWthapli" runat="server" /> politically exposed <dxe:ASPxRadioButtonList ID="rdCHPep" runat="server" /></div>
                    <div class="row">IPV by <dxe:ASPxComboBox ID="ComboCHIPVConType" runat="server" onchange="CbpCHIpvBy.PerformCallback('BindIPVCHBy~' + this.value)" />
                        <dxcp:ASPxCallbackPanel ID="CbpCHIpvBy" runat="server" OnCallback="CbpCHIpvBy_Callback" style="display: inline">
                            <asp:TextBox ID="TxtCHIPVby" runat="server" autocomplete="off" /><asp:HiddenField ID="TxtCHIPVby_hidden" runat="server" />
                        </dxcp:ASPxCallbackPanel>
                        on <dxe:ASPxDateEdit ID="CHIpvDt" runat="server" /> relation with broker <dxe:ASPxTextBox ID="TxtRelWthBrokr" runat="server" />
                        <dxe:ASPxCheckBox ID="chkControllingPerson" runat="server" /> controlling person</div>
                    <dxe:ASPxButton ID="BtnAddRecord" runat="server" Text="Add partner" onclick="AddPartner()" />
                    <dxwgv:ASPxGridView ID="GvCHRecord" runat="server" KeyFieldName="RowID" OnCustomCallback="GvCHRecord_CustomCallback"
                        OnHtmlEditFormCreated="GvCHRecord_HtmlEditFormCreated" OnRowDeleting="GvCHRecord_RowDeleting" ClientSideEvents-EndCallback="GvCHRecord_EndCallback">
                        <Columns>
                            <dxwgv:GridViewDataColumn FieldName="Name" Caption="Name" />
                            <dxwgv:GridViewDataColumn FieldName="PAN" Caption="PAN" />
                            <dxwgv:GridViewDataColumn FieldName="Address1" Caption="Address" />
                            <dxwgv:GridViewDataColumn FieldName="CityText" Caption="City" />
                            <dxwgv:GridViewDataColumn FieldName="StateText" Caption="State" />
                            <dxwgv:GridViewDataColumn FieldName="CountryText" Caption="Country" />
                            <dxwgv:GridViewDataColumn FieldName="Mobile" Caption="Mobile" />
                            <dxwgv:GridViewDataColumn FieldName="PepText" Caption="PEP" />
                            <dxwgv:GridViewCommandColumn Caption="" />
                        </Columns>
                        <Templates>
                            <EditForm>
                                Name <dxe:ASPxTextBox ID="TxtCHNameE" runat="server" Text='<%# Eval("Name") %>' />
                                DIN/UID <dxe:ASPxTextBox ID="TxtCHUINE" runat="server" Text='<%# Eval("DinUid") %>' />
                                PAN <dxe:ASPxTextBox ID="TxtCHPanE" runat="server" Text='<%# Eval("PAN") %>' /><br />
                                Address <dxe:ASPxTextBox ID="TxtCHAddress1E" runat="server" Text='<%# Eval("Address1") %>' />
                                <dxe:ASPxTextBox ID="TxtCHAddress2E" runat="server" Text='<%# Eval("Address2") %>' />
                                <dxe:ASPxTextBox ID="TxtCHAddress3E" runat="server" Text='<%# Eval("Address3") %>' />
                                PIN <dxe:ASPxTextBox ID="TxtCHPinE" runat="server" Text='<%# Eval("PIN") %>' /><br />
                                City <dxe:ASPxComboBox ID="ComboCHCityE" runat="server" ClientInstanceName="ComboCHCityE" />
                                State <dxe:ASPxComboBox ID="ComboCHStateE" runat="server" ClientInstanceName="ComboCHStateE" />
                                other <dxe:ASPxTextBox ID="TxtStateCHOthrE" runat="server" ClientInstanceName="TxtStateCHOthrE" Text='<%# Eval("StateOther") %>' />
                                Country <dxe:ASPxComboBox ID="ComboCHCountryE" runat="server" ClientInstanceName="ComboCHCountryE" /><br />
                                Phone (office) <dxe:ASPxTextBox ID="TxtCHTelOfcE" runat="server" Text='<%# Eval("OPhone") %>' />
                                (residence) <dxe:ASPxTextBox ID="TxtCHTelResE" runat="server" Text='<%# Eval("RPhone") %>' />
                                mobile <dxe:ASPxTextBox ID="TxtCHMobileNoE" runat="server" Text='<%# Eval("Mobile") %>' />
                                e-mail <dxe:ASPxTextBox ID="TxtCHEmlIDE" runat="server" Text='<%# Eval("Email") %>' /><br />
                                Relationship <dxe:ASPxComboBox ID="ComboRelWthapliE" runat="server" />
                                PEP <dxe:ASPxComboBox ID="ComboPEP" runat="server" ClientInstanceName="ComboPEP" />
                                IPV by <dxe:ASPxComboBox ID="ComboCHIPVConTypeE" runat="server" ClientInstanceName="ComboCHIPVConTypeE" />
                                <asp:TextBox ID="TxtCHIPVbyE" runat="server" autocomplete="off" Text='<%# Eval("IPVDoneByText") %>' /><asp:HiddenField ID="TxtCHIPVbyE_hidden" runat="server" Value='<%# Eval("IPVDoneBy", "Partner~~{0}") %>' />
                                on <dxe:ASPxDateEdit ID="CHIpvDtE" runat="server" />
                                relation with broker <dxe:ASPxTextBox ID="TxtRelWthBrokrE" runat="server" Text='<%# Eval("RelationWithBroker") %>' /><br />
                                <input type="button" value="Update" onclick="UpdatePartner()" />
                                <input type="button" value="Cancel" onclick="GvCHRecord.CancelEdit()" />
                            </EditForm>
                        </Templates>
                    </dxwgv:ASPxGridView>
                </fieldset>

                <dxcp:ASPxCallbackPanel ID="CbpImage" runat="server" OnCallback="CbpImage_Callback" ClientSideEvents-EndCallback="CbpImage_EndCallback">
                    <div class="row">Documents <dxe:ASPxComboBox ID="ComboDocuments" runat="server" /><dxe:ASPxButton ID="btnDocument" runat="server" Text="Attach" />
                        partner documents <dxe:ASPxComboBox ID="ComboPrtnrDocuments" runat="server" /><dxe:ASPxButton ID="btnAddDocumentPrtner" runat="server" Text="Attach" /></div>
                </dxcp:ASPxCallbackPanel>
                <div class="row">Client id <dxe:ASPxTextBox ID="TxtClientID" runat="server" /></div>
                <dxe:ASPxButton ID="BtnOthrDtlPrvs" runat="server" Text="Previous" onclick="Show('Div_Address_Show')" />
                <dxe:ASPxButton ID="BtnSaveOthrDtl" runat="server" Text="Save" onclick="CbpOthrDtls.PerformCallback('SaveOthrDtls')" />
                <dxe:ASPxButton ID="BtnEditOthrDtl" runat="server" Text="Update" onclick="CbpOthrDtls.PerformCallback('SaveOthrDtls')" />
                <dxe:ASPxButton ID="BtnHidn" runat="server" style="display: none" />
            </dxcp:ASPxCallbackPanel>
        </fieldset>

        <dxcp:ASPxCallbackPanel ID="CbpCompare" runat="server" OnCallback="CbpCompare_Callback" ClientSideEvents-EndCallback="CbpCompare_EndCallback" />
        <div id="CompareResult"></div>
        <dxe:ASPxButton ID="btnSave" runat="server" Text="Submit" onclick="Submit()" />
    </form>
</body>
</html>
