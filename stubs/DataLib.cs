// Stand-in for the shared data-access library, which can't be had: runs the SQL on SQLite, in
// place of SQL Server, through the Microsoft.Data.Sqlite package.
using System.Data;
using System.Data.SqlClient;
using Microsoft.Data.Sqlite;

namespace Bralerio.Shared.DataAccess
{
    public class DataLib
    {
        SqliteConnection connection = null;

        public DataLib(string connectionString)
        {
            connection = new SqliteConnection(connectionString);
            connection.Open();
        }

        SqliteCommand CreateCommand(string sql, SqlParameter[] parameters)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            foreach (SqlParameter parameter in parameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
            return command;
        }

        public DataTable ExecuteDataTable(string sql, params SqlParameter[] parameters)
        {
            // Joined rows repeat the base keys SQLite reports.
            DataTable table = new DataSet { EnforceConstraints = false }.Tables.Add();
            using (SqliteDataReader reader = CreateCommand(sql, parameters).ExecuteReader())
                table.Load(reader);
            return table;
        }
        public int ExecuteNonQuery(string sql, params SqlParameter[] parameters)
        {
            return CreateCommand(sql, parameters).ExecuteNonQuery();
        }
        public object ExecuteScalar(string sql, params SqlParameter[] parameters)
        {
            return CreateCommand(sql, parameters).ExecuteScalar();
        }
    }
}
