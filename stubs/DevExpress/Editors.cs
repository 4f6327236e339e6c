// Stand-in for DevExpress.Web.ASPxEditors: plain HTML inputs that post their values and keep them in view state,
// written from what the KRA pages call. Not DevExpress code.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.UI;
using DevExpress.Web.ASPxClasses;

namespace DevExpress.Web.ASPxEditors
{
    public abstract class ASPxEdit : ASPxCallbackControl, IPostBackDataHandler
    {
        protected ASPxEdit(HtmlTextWriterTag tag) : base(tag) { }

        public event EventHandler<CallbackEventArgsBase> Callback;

        protected override void RaiseCallback(string argument)
        {
            if (Callback != null) Callback(this, new CallbackEventArgsBase(argument));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        protected abstract void LoadPosted(string value);

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            LoadPosted(postCollection[postDataKey]);
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { }
    }

    // An editor of one text, the one posted.
    public abstract class ASPxTextEdit : ASPxEdit
    {
        protected ASPxTextEdit(HtmlTextWriterTag tag) : base(tag) { }

        public string Text
        {
            get { return (string)ViewState["Text"] ?? ""; }
            set { ViewState["Text"] = value; }
        }

        protected override void LoadPosted(string value)
        {
            if (value != null) Text = value;
        }
    }

    public class ASPxTextBox : ASPxTextEdit
    {
        public ASPxTextBox() : base(HtmlTextWriterTag.Input) { }

        public object Value
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            base.AddAttributesToRender(writer);
        }
    }

    public class ASPxMemo : ASPxTextEdit
    {
        public ASPxMemo() : base(HtmlTextWriterTag.Textarea) { }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.WriteEncodedText(Text);
        }
    }

    // A text input holding the date as yyyy-MM-dd: ASP.NET's callback script sends no input of type date.
    public class ASPxDateEdit : ASPxEdit
    {
        const string Format = "yyyy-MM-dd";

        public ASPxDateEdit() : base(HtmlTextWriterTag.Input) { }

        public DateTime Date
        {
            get { object date = ViewState["Date"]; return date == null ? DateTime.MinValue : (DateTime)date; }
            set { ViewState["Date"] = value; }
        }

        public object Value
        {
            get { return ViewState["Date"]; }
            set
            {
                DateTime date;
                if (value is DateTime) Date = (DateTime)value;
                else if (DateTime.TryParse(Convert.ToString(value), out date)) Date = date;
                else ViewState["Date"] = null;
            }
        }

        protected override void LoadPosted(string value)
        {
            DateTime date;
            if (value != null)
                ViewState["Date"] = DateTime.TryParseExact(value, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? (object)date : null;
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute("placeholder", "yyyy-mm-dd");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Value == null ? "" : Date.ToString(Format, CultureInfo.InvariantCulture));
            base.AddAttributesToRender(writer);
        }
    }

    public class ASPxCheckBox : ASPxEdit
    {
        public ASPxCheckBox() : base(HtmlTextWriterTag.Input) { }

        public bool Checked
        {
            get { return ViewState["Checked"] != null && (bool)ViewState["Checked"]; }
            set { ViewState["Checked"] = value; }
        }

        protected virtual string InputType { get { return "checkbox"; } }

        protected virtual string InputName { get { return UniqueID; } }

        protected override void LoadPosted(string value)
        {
            Checked = value == UniqueID;
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, InputType);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, InputName);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, UniqueID);
            if (Checked) writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
            base.AddAttributesToRender(writer);
        }
    }

    public class ASPxRadioButton : ASPxCheckBox
    {
        public string GroupName { get; set; }

        protected override string InputType { get { return "radio"; } }

        protected override string InputName { get { return string.IsNullOrEmpty(GroupName) ? UniqueID : GroupName; } }

        protected override void LoadPosted(string value)
        {
            Checked = Page.Request.Form[InputName] == UniqueID;
        }
    }

    public class ASPxButton : ASPxWebControl
    {
        public ASPxButton() : base(HtmlTextWriterTag.Input) { }

        public string Text { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // Renders a plain button that posts nothing and has no Click event, unlike the
            // DevExpress button, which submits the form by default.
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            base.AddAttributesToRender(writer);
        }
    }

    public class ListEditItem
    {
        public ListEditItem() { }
        public ListEditItem(string text, object value) { Text = text; Value = value; }
        public string Text { get; set; }
        public object Value { get; set; }
    }

    public class ListEditItemCollection : List<ListEditItem>
    {
        public void Add(string text, object value) { Add(new ListEditItem(text, value)); }
    }

    // The items, the selection and the value of a list; a value that no item holds is kept as it came.
    public abstract class ASPxListEdit : ASPxEdit
    {
        readonly ListEditItemCollection items = new ListEditItemCollection();

        protected ASPxListEdit(HtmlTextWriterTag tag) : base(tag) { }

        public ListEditItemCollection Items { get { return items; } }

        public int SelectedIndex
        {
            get { object index = ViewState["Index"]; return index == null ? -1 : (int)index; }
            set { ViewState["Index"] = value; ViewState["Raw"] = null; }
        }

        public object Value
        {
            get { return SelectedIndex >= 0 && SelectedIndex < items.Count ? items[SelectedIndex].Value : (string)ViewState["Raw"] == "" ? null : ViewState["Raw"]; }
            set
            {
                SelectedIndex = items.FindIndex(item => Convert.ToString(item.Value) == Convert.ToString(value));
                ViewState["Raw"] = value == null ? null : Convert.ToString(value);
            }
        }

        public string Text
        {
            get { return SelectedIndex >= 0 && SelectedIndex < items.Count ? items[SelectedIndex].Text : Convert.ToString(ViewState["Raw"]); }
            set { SelectedIndex = items.FindIndex(item => item.Text == value); }
        }

        protected override void LoadPosted(string value)
        {
            if (value != null) Value = value;
        }

        protected override object SaveViewState()
        {
            List<string> pairs = new List<string>();
            foreach (ListEditItem item in items) { pairs.Add(item.Text); pairs.Add(Convert.ToString(item.Value)); }
            return new Pair(base.SaveViewState(), pairs.ToArray());
        }

        protected override void LoadViewState(object savedState)
        {
            Pair state = (Pair)savedState;
            base.LoadViewState(state.First);
            string[] pairs = (string[])state.Second;
            items.Clear();
            for (int i = 0; i < pairs.Length; i += 2) items.Add(pairs[i], pairs[i + 1]);
        }

        protected string ItemValue(ListEditItem item) { return Convert.ToString(item.Value); }
    }

    public class ASPxComboBox : ASPxListEdit
    {
        public ASPxComboBox() : base(HtmlTextWriterTag.Select) { }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (SelectedIndex < 0 && ViewState["Raw"] != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, (string)ViewState["Raw"]);
                writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText((string)ViewState["Raw"]);
                writer.RenderEndTag();
            }
            for (int i = 0; i < Items.Count; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, ItemValue(Items[i]));
                if (i == SelectedIndex) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(Items[i].Text);
                writer.RenderEndTag();
            }
        }
    }

    public class ASPxRadioButtonList : ASPxListEdit
    {
        public ASPxRadioButtonList() : base(HtmlTextWriterTag.Span) { }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
                writer.AddAttribute(HtmlTextWriterAttribute.Value, ItemValue(Items[i]));
                if (i == SelectedIndex) writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                writer.WriteEncodedText(Items[i].Text);
                writer.RenderEndTag();
            }
        }
    }
}
