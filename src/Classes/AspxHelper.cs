/*
 * Loads the rows of a DataTable into the items of a list editor before setting its selection, and
 * binds a grid to a DataSet's first table or to nothing.
 */
using System.Data;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;

// Binds lists and grids of the DevExpress controls.
public class AspxHelper
{
    // selected: an item's index, an item's text, or null for no selection.
    public void Bind_Combo(ASPxComboBox comboBox, DataTable table, string textField, string valueField, object selected)
    {
        BindItems(comboBox, table, textField, valueField);
        // An int selects by position; any other non-null value, even a numeric string, is set as
        // the text.
        if (selected is int)
            comboBox.SelectedIndex = (int)selected;
        else if (selected != null)
            comboBox.Text = selected.ToString();
    }

    public void Bind_RadioButtonList(ASPxRadioButtonList list, DataTable table, string textField, string valueField, int selectedIndex)
    {
        BindItems(list, table, textField, valueField);
        list.SelectedIndex = selectedIndex;
    }

    static void BindItems(ASPxListEdit list, DataTable table, string textField, string valueField)
    {
        list.Items.Clear();
        // Clearing the items and the selection first stops a rebind from adding to the old items,
        // and leaves nothing selected when the caller picks nothing.
        list.SelectedIndex = -1;
        foreach (DataRow row in table.Rows)
            list.Items.Add(new ListEditItem(row[textField].ToString(), row[valueField]));
    }

    public void BindGrid(ASPxGridView grid)
    {
        grid.DataSource = null;
        grid.DataBind();
    }

    public void BindGrid(ASPxGridView grid, DataSet dataSet)
    {
        grid.DataSource = dataSet.Tables[0];
        grid.DataBind();
    }
}
