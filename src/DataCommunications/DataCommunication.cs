/*
 * Runs parameterized SQL against PostgreSQL through one shared instance and opens a new connection
 * for each call, so none is held between calls. Query returns a filled DataTable and Execute
 * returns the affected row count; both build their commands with Command, which binds args in
 * order to @p0, @p1 and so on.
 */
using System;
using System.Data;
using Npgsql;
using PublicVariable;

namespace DataCommunications
{
    /// <summary>
    /// 与企业服务器数据库（PostgreSQL）通信的唯一入口；SQL 参数依次为 @p0、@p1 ...
    /// </summary>
    public class DataCommunication
    {
        private static DataCommunication instance;
        /// <summary>
        /// Read from SystemInfo.xml once, when the single instance is created.
        /// </summary>
        private readonly string connectionString = ParseSystemInfo.GetInstance().GetValueByKey("DbConnection");

        public static DataCommunication GetInstance()
        {
            return instance ?? (instance = new DataCommunication());
        }

        public DataTable Query(string sql, params object[] args)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(Command(connection, sql, args)))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public int Execute(string sql, params object[] args)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            {
                // ExecuteNonQuery needs an open connection, whereas the adapter in Query opens and
                // closes its own.
                connection.Open();
                return Command(connection, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 保存用户的配置XML（如 NetDiskSource），返回更新的行数
        /// </summary>
        public string updateUserCustomConfigTreeinfo(string userName, string xml, string name)
        {
            // Upsert keyed on (YHM, MC): a later save under the same user and name replaces the
            // XML, so the result is "1" in both cases.
            return Execute("INSERT INTO YHPZ (YHM, MC, XML) VALUES (@p0, @p1, @p2) ON CONFLICT (YHM, MC) DO UPDATE SET XML = EXCLUDED.XML",
                userName, name, xml).ToString();
        }

        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] args)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return command;
        }
    }
}
