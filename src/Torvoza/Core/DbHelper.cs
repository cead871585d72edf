using System.Data;
using Npgsql;

namespace Torvoza.Core
{
    /// <summary>
    /// The one helper through which the Torvoza classes reach PostgreSQL. Values go in as
    /// parameters @p0, @p1, … in the order given.
    /// </summary>
    public static class DbHelper
    {
        /// <summary>Set by the start from its settings.</summary>
        public static string ConnectionString { get; set; }

        public static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        public static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i] ?? System.DBNull.Value);
            return command;
        }

        public static DataTable Query(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (NpgsqlConnection connection = Open())
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(Command(connection, sql, values)))
                adapter.Fill(table);
            return table;
        }

        public static int Execute(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
                return Command(connection, sql, values).ExecuteNonQuery();
        }
    }
}
