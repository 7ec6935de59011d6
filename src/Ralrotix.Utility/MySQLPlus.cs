/*
 * Static MySQL helpers. Each call opens a fresh connection from the named connection string and
 * runs one command built from a StringBuilder and optional parameters. The scalar, non-query and
 * table variants dispose the connection before returning. The reader variant hands the connection
 * to the returned reader, so the caller must dispose that reader. ConnectionReset is forced on for
 * every connection.
 */
using System.Configuration;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;

namespace Ralrotix.Utility
{
    /// <summary>
    /// MySQL 数据库访问帮助类
    /// </summary>
    public static class MySQLPlus
    {
        /// <summary>
        /// 配置文件 connectionStrings 中连接字符串的名称
        /// </summary>
        private const string ConnectionStringName = "Ralrotix";

        /// <summary>
        /// 打开一个新的数据库连接（连接池中取出的连接先重置，LAST_INSERT_ID() 不会带上次的值）
        /// </summary>
        private static MySqlConnection OpenConnection()
        {
            // If connectionStrings has no entry with this name, the indexer returns null and
            // reading ConnectionString throws NullReferenceException.
            var builder = new MySqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings[ConnectionStringName].ConnectionString)
            {
                ConnectionReset = true
            };
            var connection = new MySqlConnection(builder.ConnectionString);
            // The connection is returned already open, and the caller owns it and must dispose it.
            connection.Open();
            return connection;
        }

        /// <summary>
        /// 创建命令
        /// </summary>
        private static MySqlCommand CreateCommand(MySqlConnection connection, StringBuilder sql, MySqlParameter[] parameters)
        {
            var command = new MySqlCommand(sql.ToString(), connection);
            // Calling without parameters passes an empty params array, so nothing is added.
            command.Parameters.AddRange(parameters);
            return command;
        }

        /// <summary>
        /// 执行查询，返回第一行第一列的值
        /// </summary>
        public static object ExecuteScalar(StringBuilder sql, params MySqlParameter[] parameters)
        {
            // The nested using blocks dispose the command and the connection even when execution
            // throws.
            using (var connection = OpenConnection())
            using (var command = CreateCommand(connection, sql, parameters))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// 执行语句，返回受影响的行数
        /// </summary>
        public static int ExecuteNonQuery(StringBuilder sql, params MySqlParameter[] parameters)
        {
            using (var connection = OpenConnection())
            using (var command = CreateCommand(connection, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询，返回数据读取器；关闭读取器时连接随之关闭
        /// </summary>
        public static MySqlDataReader ExecuteReader(StringBuilder sql, params MySqlParameter[] parameters)
        {
            // The connection is not in a using block, because the returned reader closes it when
            // the reader itself is closed.
            var connection = OpenConnection();
            try
            {
                return CreateCommand(connection, sql, parameters).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If building or executing the command fails, there is no reader to close the
                // connection, so it is disposed here before the exception is rethrown.
                connection.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 执行查询，返回数据表
        /// </summary>
        public static DataTable ExecuteDataTable(StringBuilder sql, params MySqlParameter[] parameters)
        {
            using (var connection = OpenConnection())
            using (var adapter = new MySqlDataAdapter(CreateCommand(connection, sql, parameters)))
            {
                var table = new DataTable();
                // Fill loads every row into the table before the connection is disposed, so the
                // returned table stays usable.
                adapter.Fill(table);
                return table;
            }
        }
    }
}
