// Stand-in for DevExpress.Web.ASPxCallbackPanel and DevExpress.Web.ASPxPopupControl: containers, the first one
// re-rendered by its callback. Written from what the KRA pages call. Not DevExpress code.
using System;
using System.Web.UI;
using DevExpress.Web.ASPxClasses;

namespace DevExpress.Web.ASPxCallbackPanel
{
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxCallbackPanel : ASPxCallbackControl
    {
        public ASPxCallbackPanel() : base(HtmlTextWriterTag.Div) { }

        public event EventHandler<CallbackEventArgsBase> Callback;

        protected override void RaiseCallback(string argument)
        {
            if (Callback != null) Callback(this, new CallbackEventArgsBase(argument));
        }
    }
}

namespace DevExpress.Web.ASPxPopupControl
{
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxPopupControl : ASPxWebControl
    {
        public ASPxPopupControl() : base(HtmlTextWriterTag.Div) { }
    }

    [ParseChildren(false), PersistChildren(true)]
    public class PopupControlContentControl : Control
    {
    }
}
