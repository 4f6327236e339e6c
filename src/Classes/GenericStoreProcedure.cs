using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

// Calls the back office's stored procedures; each parameter is given as "Name|Type|Size|Value|Direction".
public class GenericStoreProcedure
{
    public enum ParamDBType { Varchar, VarChar, DateTime, TypeText, TypeDate, TypeInt }

    public enum ParamType { In, VALUE, Normal }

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
                int last = front[3].LastIndexOf('|');
                string value = front[3].Substring(0, last);
                ParamDBType type = (ParamDBType)Enum.Parse(typeof(ParamDBType), front[1]);
                SqlParameter sqlParameter = command.Parameters.Add("@" + front[0], SqlType(type), Convert.ToInt32(front[2]));
                if (type == ParamDBType.DateTime || type == ParamDBType.TypeDate || type == ParamDBType.TypeInt)
                    sqlParameter.Value = value == "" ? (object)DBNull.Value : value;
                else
                    sqlParameter.Value = value;
            }
            new SqlDataAdapter(command).Fill(ds);
        }
        return ds;
    }

    static SqlDbType SqlType(ParamDBType type)
    {
        switch (type)
        {
            case ParamDBType.DateTime:
            case ParamDBType.TypeDate:
                return SqlDbType.DateTime;
            case ParamDBType.TypeInt:
                return SqlDbType.Int;
            default:
                return SqlDbType.VarChar;
        }
    }
}
