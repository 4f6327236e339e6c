using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

// Calls the back office's stored procedures; each parameter is given as "Name|Type|Size|Value|Direction".
public class GenericStoreProcedure
{
    // Named as in SqlDbType.
    public enum ParamDBType { VarChar, DateTime, Int }

    public enum ParamType { In }

    readonly string connectionString = ConfigurationManager.AppSettings["DBConnectionDefault"];

    public DataSet Procedure_DataSet(string[] parameters, string procedureName)
    {
        DataSet ds = new DataSet();
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(procedureName, connection))
        {
            command.CommandType = CommandType.StoredProcedure;
            foreach (string parameter in parameters)
            {
                // The value may itself hold '|': name, type and size come from the front, the direction from the end.
                string[] front = parameter.Split(new[] { '|' }, 4);
                // Example: "Note|VarChar|-1|a|b|In" gives front[3] "a|b|In", and the value becomes
                // "a|b".
                int last = front[3].LastIndexOf('|');
                string value = front[3].Substring(0, last);
                // Parsed by exact name, which is why ParamDBType members are spelled as in
                // SqlDbType.
                SqlDbType type = (SqlDbType)Enum.Parse(typeof(SqlDbType), front[1]);
                // A size of -1 gives a max-length parameter.
                SqlParameter sqlParameter = command.Parameters.Add("@" + front[0], type, Convert.ToInt32(front[2]));
                // An empty value is sent as DBNull for dates and ints, but stays an empty string
                // for VarChar.
                if (type != SqlDbType.VarChar)
                    sqlParameter.Value = value == "" ? (object)DBNull.Value : value;
                else
                    sqlParameter.Value = value;
            }
            // The adapter opens and closes the connection itself; each result set becomes one
            // table.
            new SqlDataAdapter(command).Fill(ds);
        }
        return ds;
    }
}
