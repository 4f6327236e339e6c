public partial class KRA_KraVerification
{
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit DtFrom;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit DtTo;
    protected DevExpress.Web.ASPxGridView.ASPxGridView GvVerified;
}
