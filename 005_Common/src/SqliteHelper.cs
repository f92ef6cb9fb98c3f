/*
 * Each call opens its own connection from a named connection string with |DataDirectory| filled
 * in, binds positional ? parameters, and closes everything before returning. The exception is
 * ExecuteReader, whose reader the caller owns. ExecutePager builds its count and its limit/offset
 * query on ExecuteScalar and ExecuteDataTable. FillEntityFromReader maps columns onto same-named
 * properties through Encode.ConvertTo.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace Common
{
    /// <summary>
    /// SQLite 数据访问帮助类；dbName 为空时是主库，其余名称按 Web.config 的连接串找到 App_Data 中的库文件
    /// </summary>
    public static class SqliteHelper
    {
        /// <summary>
        /// 库名
        /// </summary>
        public static class DbName
        {
            public const string Temp = "Temp";
        }

        private static SQLiteConnection GetConnection(string dbName)
        {
            // A null or empty name selects the "Main" connection string.
            string name = string.IsNullOrEmpty(dbName) ? "Main" : dbName;
            // The app domain's DataDirectory value takes precedence, which lets the tests point it
            // at a temp folder. Otherwise App_Data under the application base is used.
            string dataDir = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            // An unknown name makes ConnectionStrings[name] null and this line throws; VACUUMDB
            // turns that into false.
            string connStr = ConfigurationManager.ConnectionStrings[name].ConnectionString.Replace("|DataDirectory|", dataDir + Path.DirectorySeparatorChar);
            SQLiteConnection conn = new SQLiteConnection(connStr);
            conn.Open();
            return conn;
        }

        private static SQLiteCommand CreateCommand(SQLiteConnection conn, string sql, object[] p)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            // Parameters are unnamed and bind by position to the ? placeholders, and a null value
            // becomes DBNull.
            foreach (object value in p ?? new object[0])
            {
                cmd.Parameters.Add(new SQLiteParameter { Value = value ?? DBNull.Value });
            }
            return cmd;
        }

        public static int ExecuteNonQuery(string sql, string dbName, params object[] p)
        {
            using (SQLiteConnection conn = GetConnection(dbName))
            using (SQLiteCommand cmd = CreateCommand(conn, sql, p))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 读取器关闭时连接随之关闭
        /// </summary>
        public static SQLiteDataReader ExecuteReader(string sql, string dbName, params object[] p)
        {
            SQLiteConnection conn = GetConnection(dbName);
            try
            {
                // CloseConnection closes the connection when the reader closes. If executing
                // throws, the connection is closed here before rethrowing.
                return CreateCommand(conn, sql, p).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        public static object ExecuteScalar(string sql, string dbName, params object[] p)
        {
            using (SQLiteConnection conn = GetConnection(dbName))
            using (SQLiteCommand cmd = CreateCommand(conn, sql, p))
            {
                return cmd.ExecuteScalar();
            }
        }

        public static DataTable ExecuteDataTable(string sql, string dbName = "", params object[] p)
        {
            using (SQLiteConnection conn = GetConnection(dbName))
            using (SQLiteCommand cmd = CreateCommand(conn, sql, p))
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// 分页查询：pageIndex 从 1 开始，pageSize 不大于 0 时取全部；recordCount 返回满足条件的总行数
        /// </summary>
        public static DataTable ExecutePager(ref int recordCount, int pageIndex, int pageSize, string table, string colNames, string where, string order, string dbName, params object[] p)
        {
            // A where or order made only of whitespace is dropped.
            string sqlWhere = string.IsNullOrWhiteSpace(where) ? "" : " where " + where;
            string sqlOrder = string.IsNullOrWhiteSpace(order) ? "" : " order by " + order;
            // The count uses the same where and parameters, but no order and no limit.
            recordCount = Encode.ConvertInt32(ExecuteScalar("select count(1) from " + table + sqlWhere, dbName, p));
            List<object> param = new List<object>(p ?? new object[0]);
            // SQLite treats limit -1 as no limit, so pageSize 0 or less returns every row from
            // offset 0.
            param.Add(pageSize > 0 ? pageSize : -1);
            // Page numbers below 1 count as page 1. For example, pageIndex 2 with pageSize 4 gives
            // limit 4 offset 4, which is rows five to eight.
            param.Add(pageSize > 0 ? (Math.Max(pageIndex, 1) - 1) * pageSize : 0);
            // limit and offset are appended after the caller's parameters, so they bind to the
            // last two ? placeholders.
            return ExecuteDataTable("select " + colNames + " from " + table + sqlWhere + sqlOrder + " limit ? offset ?", dbName, param.ToArray());
        }

        /// <summary>
        /// 把读取器的每一行按同名属性填成实体，读完关闭读取器
        /// </summary>
        public static List<T> FillEntityFromReader<T>(SQLiteDataReader reader) where T : new()
        {
            List<T> list = new List<T>();
            // The reader, and with it a CloseConnection connection, is disposed even if a
            // conversion throws.
            using (reader)
            {
                while (reader.Read())
                {
                    T model = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Columns are matched to properties by exact, case-sensitive name.
                        // Unmatched columns and NULL values are skipped, leaving the property's
                        // default.
                        System.Reflection.PropertyInfo pi = typeof(T).GetProperty(reader.GetName(i));
                        if (pi != null && pi.CanWrite && !reader.IsDBNull(i))
                        {
                            pi.SetValue(model, Encode.ConvertTo(reader.GetValue(i), pi.PropertyType), null);
                        }
                    }
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 压缩数据库
        /// </summary>
        public static bool VACUUMDB(string dbName)
        {
            // Any failure, including an unknown dbName, gives false.
            try
            {
                ExecuteNonQuery("VACUUM", dbName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
