/*
 * Keeps records in XML files through DataSet: each change reads the whole file, edits the table in
 * memory and writes it all back. Rows are found by their RowID text, and deleting the last row
 * removes the file. Other methods bind a file's first table to a grid, merge files into one and
 * read child texts from nodes picked by XPath.
 */
using System.Data;
using System.IO;
using System.Web;
using System.Xml;
using DevExpress.Web.ASPxGridView;

// Keeps records as XML files (<NewDataSet><node>…</node></NewDataSet>, each record with its RowID first).
// A path is virtual, relative to the current page, unless it is a physical one.
public class GenericXML
{
    public enum XWhichMethod { GetXMLNodeValue }

    static string Map(string path)
    {
        return Path.IsPathRooted(path) ? path : HttpContext.Current.Server.MapPath(path);
    }

    public DataSet ReadXml(string path)
    {
        DataSet ds = new DataSet();
        ds.ReadXml(Map(path));
        return ds;
    }

    public void Add_XML(string path, string[] fields, string[] types, string[] values, string node)
    {
        DataSet ds = File.Exists(Map(path)) ? ReadXml(path) : new DataSet("NewDataSet");
        DataTable table = ds.Tables[node] ?? ds.Tables.Add(node);
        if (!table.Columns.Contains("RowID")) table.Columns.Add("RowID");
        // The next RowID is one past the largest parsed one: stored IDs 1, 2 and 5 give 6, an
        // empty table gives 1, and a RowID that is not an integer makes int.Parse throw.
        int rowID = 0;
        foreach (DataRow row in table.Rows)
            rowID = System.Math.Max(rowID, int.Parse(row["RowID"].ToString()));
        DataRow added = table.NewRow();
        added["RowID"] = (rowID + 1).ToString();
        SetFields(table, added, fields, values);
        table.Rows.Add(added);
        ds.WriteXml(Map(path));
    }

    public void Update_XML(string path, string[] fields, string[] types, string[] values, string node, string selectedIndex, string rowID)
    {
        DataSet ds = ReadXml(path);
        DataTable table = ds.Tables[node];
        foreach (DataRow row in table.Rows)
            if (row["RowID"].ToString() == rowID)
                SetFields(table, row, fields, values);
        ds.WriteXml(Map(path));
    }

    static void SetFields(DataTable table, DataRow row, string[] fields, string[] values)
    {
        for (int i = 0; i < fields.Length; i++)
        {
            if (!table.Columns.Contains(fields[i])) table.Columns.Add(fields[i]);
            // A null value is stored as an empty string; values needs at least as many entries as
            // fields, or indexing it throws.
            row[fields[i]] = values[i] ?? "";
        }
    }

    public void Delete_Row_XML(string path, string rowID)
    {
        DataSet ds = ReadXml(path);
        DataTable table = ds.Tables[0];
        // Doubling single quotes keeps the RowID one string literal inside the Select filter.
        foreach (DataRow row in table.Select("RowID = '" + rowID.Replace("'", "''") + "'"))
            table.Rows.Remove(row);
        // Deleting the last record removes the file, so the next Add_XML starts a new set and
        // numbers from 1 again.
        if (table.Rows.Count == 0)
            File.Delete(Map(path));
        else
            ds.WriteXml(Map(path));
    }

    public void BindXmlWithGridView(ASPxGridView grid, string path)
    {
        grid.KeyFieldName = "RowID";
        grid.DataSource = ReadXml(path).Tables[0];
        grid.DataBind();
    }

    // Writes the records of all the files into one file of the folder, under a name the page listings skip.
    public string AppendXMLFiles(string folder, string[] fullFileNames)
    {
        DataSet ds = new DataSet("NewDataSet");
        foreach (string fileName in fullFileNames)
        {
            DataSet file = new DataSet();
            file.ReadXml(fileName);
            // Merging with MissingSchemaAction.Add takes in the tables and columns the set lacks,
            // so files with differing fields still combine.
            ds.Merge(file, false, MissingSchemaAction.Add);
        }
        string appended = Path.Combine(Map(folder), "KRAAppendedRecords.xml");
        ds.WriteXml(appended);
        return appended;
    }

    // The text of the child at that position (RowID is child 0) of each node at nodePath.
    public string[,] XmlMethods(XWhichMethod method, string folder, string fileName, string nodePath, string value, int index, int position)
    {
        XmlDocument document = new XmlDocument();
        // folder and fileName are joined as plain strings, so folder needs its own trailing
        // separator.
        document.Load(Map(folder + fileName));
        XmlNodeList nodes = document.SelectNodes(nodePath);
        string[,] texts = new string[nodes.Count, 1];
        for (int i = 0; i < nodes.Count; i++)
        {
            // An out-of-range position gives a null child, which becomes an empty string instead
            // of an error.
            XmlNode child = nodes[i].ChildNodes[position];
            texts[i, 0] = child == null ? "" : child.InnerText;
        }
        return texts;
    }
}
