<%@ Page Language="C#" AutoEventWireup="true" Inherits="KRA_KraVerification" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxEditors" TagPrefix="dxe" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxGridView" TagPrefix="dxwgv" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>KRA Verification</title>
    <style type="text/css">
        body { font-family: Arial, sans-serif; font-size: 12px; }
        table { border-collapse: collapse; }
        th, td { border: 1px solid #ccc; padding: 3px 6px; }
        .tip span { display: none; }
        .tip:hover span { display: inline; margin-left: 4px; color: #666; }
    </style>
    <script type="text/javascript">
        var openEntry = null;
        function Page_Load() { btnShow_Click(); }
        function height() { if (window.frameElement) window.frameElement.style.height = document.body.scrollHeight + 'px'; }
        function SignOff() { window.location = '../SignIn.axd?ReturnUrl=' + encodeURIComponent(window.location.pathname + window.location.search); }
        function btnShow_Click() {
            GvVerified.PerformCallback('ShowData~' + (document.getElementById('RbDouble').checked ? 'DoubleVerification' : 'SingleVerification'));
        }
        function IsSingle(entry) { return entry == 'F' || entry == 'P'; }
        function OpenRecord(appliNo, companyID, clientType, entry, matchStatus, formNo) {
            openEntry = { entry: entry, formNo: formNo };
            GvVerified.PerformCallback(IsSingle(entry) ? 'SingleVerifyDetail~' + appliNo + '~' + companyID + '~' + clientType
                : 'DoubleVerifyDetail~' + appliNo + '~' + companyID + '~' + clientType + '~' + matchStatus + '~' + formNo);
        }
        function VerifyRecord(appliNo, companyID, clientType, entry) {
            GvVerified.PerformCallback((IsSingle(entry) ? 'SingleFormVerify~' : 'DoubleFormVerify~') + appliNo + '~' + companyID + '~' + clientType);
        }
        function GvVerified_EndCallback(s) {
            if (s.cpSingleVerifyDetail == 'Y' || s.cpDoubleVerifyDetail == 'Y') {
                document.getElementById('FrmForm').src = 'RegistrationForm.aspx?flid=' + (s.cpSingleVerifyDetail == 'Y' ? 'Single_' : 'Double_')
                    + s.cpApplCmpID + '_' + openEntry.entry + '&clt=' + s.cpClientType + '&frm=' + encodeURIComponent(openEntry.formNo);
                btnShow_Click();
            }
            else if (s.cpAfterVerify == 'T') btnShow_Click();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>KRA Verification</h3>
        From <dxe:ASPxDateEdit ID="DtFrom" runat="server" />
        To <dxe:ASPxDateEdit ID="DtTo" runat="server" />
        <label><input type="radio" name="VerifyType" id="RbSingle" checked="checked" />Single entry</label>
        <label><input type="radio" name="VerifyType" id="RbDouble" />Double entry</label>
        <input type="button" id="BtnShow" value="Show" onclick="btnShow_Click()" />
        <br /><br />
        <dxwgv:ASPxGridView ID="GvVerified" runat="server" KeyFieldName="ApplicatnNo" OnCustomCallback="GvVerified_CustomCallback"
            ClientSideEvents-EndCallback="GvVerified_EndCallback">
            <Columns>
                <dxwgv:GridViewDataColumn FieldName="ApplicatnNo" Caption="Application No" />
                <dxwgv:GridViewDataColumn FieldName="CompanyID" Caption="Company" />
                <dxwgv:GridViewDataColumn FieldName="FormNo" Caption="Form No" />
                <dxwgv:GridViewDataColumn FieldName="Name" Caption="Name" />
                <dxwgv:GridViewDataColumn FieldName="ApplicatnDt" Caption="Date" />
                <dxwgv:GridViewDataColumn Caption="Client Category">
                    <DataItemTemplate><%# GetClientCat(Eval("ClientType").ToString()) %></DataItemTemplate>
                </dxwgv:GridViewDataColumn>
                <dxwgv:GridViewDataColumn FieldName="MatchStatus" Name="MatchStatus" Caption="Match Status" />
                <dxwgv:GridViewDataColumn Caption="Partner Documents">
                    <DataItemTemplate><%# GetPartnerDocVerify(Eval("ClientType").ToString(), Eval("IsDocVerifiedContactPerson").ToString()) %></DataItemTemplate>
                </dxwgv:GridViewDataColumn>
                <dxwgv:GridViewDataColumn Caption="Status">
                    <DataItemTemplate><%# GetVerifyStatus(Eval("MatchStatus").ToString(), Eval("ClientType").ToString(), Eval("IsDocVerified").ToString(), Eval("IsDocVerifiedContactPerson").ToString()) == "Verify"
                        ? string.Format("<a href=\"javascript:VerifyRecord('{0}','{1}','{2}','{3}')\">Verify</a>", Eval("ApplicatnNo"), Eval("CompanyID"), Eval("ClientType"), Eval("EntryProfileStatus"))
                        : GetVerifyStatus(Eval("MatchStatus").ToString(), Eval("ClientType").ToString(), Eval("IsDocVerified").ToString(), Eval("IsDocVerifiedContactPerson").ToString()) %></DataItemTemplate>
                </dxwgv:GridViewDataColumn>
                <dxwgv:GridViewDataColumn Caption="">
                    <DataItemTemplate>
                        <%# Eval("EntryProfileStatus").ToString() == "F" || Eval("EntryProfileStatus").ToString() == "P"
                            ? string.Format("<a href=\"javascript:OpenRecord('{0}','{1}','{2}','{3}','{4}','{5}')\">Open</a>", Eval("ApplicatnNo"), Eval("CompanyID"), Eval("ClientType"), Eval("EntryProfileStatus"), Eval("MatchStatus"), Eval("FormNo"))
                            : string.Format("<a href=\"javascript:OpenRecord('{0}','{1}','{2}','M','{3}','{4}')\">Open maker</a> <a href=\"javascript:OpenRecord('{0}','{1}','{2}','C','{3}','{4}')\">Open checker</a>", Eval("ApplicatnNo"), Eval("CompanyID"), Eval("ClientType"), Eval("MatchStatus"), Eval("FormNo")) %>
                    </DataItemTemplate>
                </dxwgv:GridViewDataColumn>
            </Columns>
        </dxwgv:ASPxGridView>
        <iframe id="FrmForm" name="FrmForm" style="width: 100%; height: 700px; border: 0; margin-top: 10px"></iframe>
    </form>
</body>
</html>
