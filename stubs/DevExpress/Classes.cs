// Stand-in for DevExpress.Web (ASPxClasses): the base of the controls below, their client objects and callbacks,
// written from what the KRA pages call. Not DevExpress code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxClasses
{
    public class CallbackEventArgsBase : EventArgs
    {
        public CallbackEventArgsBase(string parameter) { Parameter = parameter; }
        public string Parameter { get; private set; }
    }

    public class ClientSideEvents
    {
        /// <summary>
        /// Only EndCallback is kept here; the DevExpress client-side event sets for callback
        /// controls also offer others, such as BeginCallback and CallbackError, which this stub
        /// cannot take.
        /// </summary>
        public string EndCallback { get; set; }
    }

    // A control with a client object (window[ClientInstanceName]) and JSProperties copied onto it after a callback.
    public abstract class ASPxWebControl : WebControl
    {
        readonly Dictionary<string, object> jsProperties = new Dictionary<string, object>();
        readonly ClientSideEvents clientSideEvents = new ClientSideEvents();

        protected ASPxWebControl(HtmlTextWriterTag tag) : base(tag) { }

        public string ClientInstanceName { get; set; }
        public Dictionary<string, object> JSProperties { get { return jsProperties; } }

        [PersistenceMode(PersistenceMode.Attribute)]
        public ClientSideEvents ClientSideEvents { get { return clientSideEvents; } }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptBlock(typeof(ASPxWebControl), "dx", ClientScript, true);
        }

        public override void RenderControl(HtmlTextWriter writer)
        {
            base.RenderControl(writer);
            if (Visible)
                writer.Write("<script>new ASPxClient('{0}','{1}','{2}',{3});</script>", ClientInstanceName ?? ClientID, ClientID,
                    UniqueID, string.IsNullOrEmpty(ClientSideEvents.EndCallback) ? "null" : ClientSideEvents.EndCallback);
        }

        // Answer of a callback: the control rendered anew and its JSProperties.
        protected string RenderCallbackResult()
        {
            StringWriter html = new StringWriter();
            RenderControl(new HtmlTextWriter(html));
            return new JavaScriptSerializer().Serialize(new Dictionary<string, object> { { "html", html.ToString() }, { "cp", jsProperties } });
        }

        /// <summary>
        /// The client object offers only the few methods below, far fewer than the client API of
        /// the DevExpress controls.
        /// </summary>
        const string ClientScript = @"
function ASPxClient(name, id, uid, end) { this.name = name; this.id = id; this.uid = uid; this.end = end; window[name] = this; }
ASPxClient.prototype = {
  el: function () { return document.getElementById(this.id); },
  GetValue: function () {
    var e = this.el();
    if (e.type == 'checkbox' || e.type == 'radio') return e.checked;
    if (e.tagName == 'SPAN') { var c = e.querySelector('input:checked'); return c ? c.value : null; }
    return e.value;
  },
  SetValue: function (v) { this.el().value = v; },
  GetText: function () { var e = this.el(); return e.tagName == 'SELECT' ? (e.selectedIndex < 0 ? '' : e.options[e.selectedIndex].text) : e.value; },
  GetChecked: function () { return this.el().checked; },
  SetChecked: function (v) { this.el().checked = v; },
  // The answer is handled after WebForm_DoCallback returns: Mono's WebForm.js would hand it over again to a
  // callback started from inside the handler.
  PerformCallback: function (arg) {
    var s = this;
    __theFormPostData = ''; __theFormPostCollection = []; WebForm_InitCallback();
    WebForm_DoCallback(this.uid, arg, function (r) { setTimeout(function () { s.Done(r); }, 0); }, null, function (m) { alert(m); }, true);
  },
  StartEditRow: function (i) { this.PerformCallback('#E|' + i); },
  DeleteRow: function (i) { this.PerformCallback('#D|' + i); },
  CancelEdit: function () { this.PerformCallback('#X|'); },
  Done: function (r) {
    var o = JSON.parse(r), e = this.el(), d = document.createElement('div'), scripts = [];
    d.innerHTML = o.html;
    while (d.firstChild) {
      var n = d.firstChild;
      if (n.getElementsByTagName) { var sc = n.tagName == 'SCRIPT' ? [n] : n.getElementsByTagName('script'); for (var i = 0; i < sc.length; i++) scripts.push(sc[i].text); }
      e.parentNode.insertBefore(n, e);
    }
    e.parentNode.removeChild(e);
    for (var j = 0; j < scripts.length; j++) window.eval(scripts[j]);
    var me = window[this.name];
    for (var k in o.cp) me[k] = o.cp[k];
    if (me.end) me.end(me, {});
  }
};";
    }

    // A control that answers ASP.NET client callbacks: it raises its event, then sends itself rendered anew.
    public abstract class ASPxCallbackControl : ASPxWebControl, ICallbackEventHandler
    {
        protected ASPxCallbackControl(HtmlTextWriterTag tag) : base(tag) { }

        protected abstract void RaiseCallback(string argument);

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.GetCallbackEventReference(this, "a", "c", "null");
        }

        void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument) { RaiseCallback(eventArgument); }

        string ICallbackEventHandler.GetCallbackResult() { return RenderCallbackResult(); }
    }
}
