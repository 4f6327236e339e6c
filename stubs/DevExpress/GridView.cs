// Stand-in for DevExpress.Web.ASPxGridView and DevExpress.Web.Data: a grid of bound rows with an edit form,
// written from what the KRA pages call. Not DevExpress code. The bound rows and the editing row are kept in the
// session, so that the callbacks that follow the one that bound the grid still see them.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Web.UI;
using DevExpress.Web.ASPxClasses;

namespace DevExpress.Web.Data
{
    public class ASPxDataDeletingEventArgs : CancelEventArgs
    {
        readonly OrderedDictionary keys = new OrderedDictionary();
        public OrderedDictionary Keys { get { return keys; } }
    }
}

namespace DevExpress.Web.ASPxGridView
{
    using DevExpress.Web.Data;

    public class ASPxGridViewCustomCallbackEventArgs : EventArgs
    {
        public ASPxGridViewCustomCallbackEventArgs(string parameters) { Parameters = parameters; }
        public string Parameters { get; private set; }
    }

    public class ASPxGridViewEditFormEventArgs : EventArgs
    {
        public ASPxGridViewEditFormEventArgs(Control editForm) { EditForm = editForm; }
        public Control EditForm { get; private set; }
    }

    public class GridViewTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        public GridViewTemplateContainer(object dataItem, int index) { DataItem = dataItem; DataItemIndex = index; }
        public object DataItem { get; private set; }
        public int DataItemIndex { get; private set; }
        public int DisplayIndex { get { return DataItemIndex; } }
    }

    public class GridViewDataColumn
    {
        public GridViewDataColumn() { Visible = true; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }
    }

    // A column of Edit and Delete links.
    public class GridViewCommandColumn : GridViewDataColumn
    {
    }

    public class GridViewColumnCollection : Collection<GridViewDataColumn>
    {
        public GridViewDataColumn this[string name]
        {
            get
            {
                foreach (GridViewDataColumn column in this)
                    if (column.Name == name || column.FieldName == name) return column;
                return null;
            }
        }
    }

    public class GridViewTemplates
    {
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewTemplateContainer))]
        public ITemplate EditForm { get; set; }
    }

    [ParseChildren(true)]
    public class ASPxGridView : ASPxCallbackControl, INamingContainer
    {
        readonly GridViewColumnCollection columns = new GridViewColumnCollection();
        readonly GridViewTemplates templates = new GridViewTemplates();
        GridViewTemplateContainer editForm;

        public ASPxGridView() : base(HtmlTextWriterTag.Div) { }

        public event EventHandler<ASPxGridViewCustomCallbackEventArgs> CustomCallback;
        public event EventHandler<ASPxGridViewEditFormEventArgs> HtmlEditFormCreated;
        public event EventHandler<ASPxDataDeletingEventArgs> RowDeleting;

        public string KeyFieldName { get; set; }
        public object DataSource { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns { get { return columns; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewTemplates Templates { get { return templates; } }

        string SessionKey { get { return "ASPxGridView:" + Page.AppRelativeVirtualPath + ":" + UniqueID; } }

        DataTable Rows
        {
            get { return (DataTable)Page.Session[SessionKey + ":Rows"]; }
            set { Page.Session[SessionKey + ":Rows"] = value; }
        }

        public int EditingRowVisibleIndex
        {
            get { object index = Page.Session[SessionKey + ":Edit"]; return index == null ? -1 : (int)index; }
            private set { Page.Session[SessionKey + ":Edit"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (!Page.IsPostBack)
            {
                Rows = null;
                EditingRowVisibleIndex = -1;
            }
            else if (EditingRowVisibleIndex >= 0)
                CreateEditForm();
        }

        public override void DataBind()
        {
            DataTable table = DataSource as DataTable;
            if (DataSource is DataSet) table = ((DataSet)DataSource).Tables.Count > 0 ? ((DataSet)DataSource).Tables[0] : null;
            if (DataSource is DataView) table = ((DataView)DataSource).ToTable();
            // Unlike the DevExpress grid, which keeps no data between requests and must be bound
            // again on each one, this stored copy is what later callbacks read.
            Rows = table == null ? null : table.Copy();
            if (EditingRowVisibleIndex >= (Rows == null ? 0 : Rows.Rows.Count)) CancelEdit();
        }

        public object GetRowValues(int visibleIndex, string fieldName)
        {
            DataTable rows = Rows;
            if (rows == null || visibleIndex < 0 || visibleIndex >= rows.Rows.Count) return null;
            return rows.Rows[visibleIndex][fieldName];
        }

        public Control FindEditFormTemplateControl(string id)
        {
            return editForm == null ? null : editForm.FindControl(id);
        }

        public void CancelEdit()
        {
            EditingRowVisibleIndex = -1;
            if (editForm != null) Controls.Remove(editForm);
            editForm = null;
        }

        void CreateEditForm()
        {
            if (editForm != null) Controls.Remove(editForm);
            editForm = new GridViewTemplateContainer(Rows.DefaultView[EditingRowVisibleIndex], EditingRowVisibleIndex) { ID = "EditForm" };
            templates.EditForm.InstantiateIn(editForm);
            Controls.Add(editForm);
            editForm.DataBind();
            if (HtmlEditFormCreated != null) HtmlEditFormCreated(this, new ASPxGridViewEditFormEventArgs(editForm));
        }

        protected override void RaiseCallback(string argument)
        {
            string command = argument.Length > 2 && argument[0] == '#' ? argument.Substring(0, 3) : null;
            int index;
            int.TryParse(command == null ? "" : argument.Substring(3), out index);
            if (command == "#E|")
            {
                EditingRowVisibleIndex = index;
                CreateEditForm();
            }
            else if (command == "#D|")
            {
                ASPxDataDeletingEventArgs e = new ASPxDataDeletingEventArgs();
                e.Keys[KeyFieldName] = GetRowValues(index, KeyFieldName);
                if (RowDeleting != null) RowDeleting(this, e);
                if (!e.Cancel)
                {
                    DataTable rows = Rows;
                    rows.Rows.RemoveAt(index);
                    Rows = rows;
                }
            }
            else if (command == "#X|")
                CancelEdit();
            else if (CustomCallback != null)
                CustomCallback(this, new ASPxGridViewCustomCallbackEventArgs(argument));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (GridViewDataColumn column in columns)
            {
                if (!column.Visible) continue;
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(column.Caption ?? column.FieldName ?? "");
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            DataTable rows = Rows;
            for (int i = 0; rows != null && i < rows.Rows.Count; i++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                if (i == EditingRowVisibleIndex && editForm != null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Colspan, columns.Count.ToString());
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    editForm.RenderControl(writer);
                    writer.RenderEndTag();
                }
                else
                    foreach (GridViewDataColumn column in columns)
                        if (column.Visible) RenderCell(writer, column, rows, i);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        void RenderCell(HtmlTextWriter writer, GridViewDataColumn column, DataTable rows, int index)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            if (column is GridViewCommandColumn)
                writer.Write("<a href=\"javascript:{0}.StartEditRow({1})\">Edit</a> <a href=\"javascript:{0}.DeleteRow({1})\">Delete</a>",
                    ClientInstanceName ?? ClientID, index);
            else if (column.DataItemTemplate != null)
            {
                GridViewTemplateContainer cell = new GridViewTemplateContainer(rows.DefaultView[index], index);
                column.DataItemTemplate.InstantiateIn(cell);
                Controls.Add(cell);
                cell.DataBind();
                cell.RenderControl(writer);
                Controls.Remove(cell);
            }
            else if (rows.Columns.Contains(column.FieldName))
                writer.WriteEncodedText(Convert.ToString(rows.Rows[index][column.FieldName]));
            writer.RenderEndTag();
        }
    }
}
