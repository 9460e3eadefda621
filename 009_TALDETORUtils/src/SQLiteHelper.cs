/*
 * Runs SQL against a local SQLite file through static helpers that each open their own connection,
 * run one command and close it again. Every helper catches all exceptions and returns 0 or null
 * instead. A caller therefore cannot tell a failed command from one that touched no rows or found
 * nothing. OpenConnection feeds the other methods; when it returns null, the next call on the
 * connection throws, and that exception is caught in the same way.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.Windows;

namespace TALDETOR.Utils
{
    public class SQLiteHelper
    {
        /// <summary>
        /// Resolved against Environment.CurrentDirectory, so the database file moves with the
        /// process's working directory at the moment the class is first used.
        /// </summary>
        private static readonly string connStr = "Data Source=" + Environment.CurrentDirectory + "/sdata;version=3"; 
         /// <summary>
        /// 打开数据库连接
        /// </summary>
        public static SQLiteConnection OpenConnection()
        {
            try 
            {
                SQLiteConnection conn = new SQLiteConnection(connStr);
                conn.Open();
                return conn;
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// 执行NoQuery
        /// </summary>
        public static int ExecuteNonQuery(string commandText, SQLiteParameter[] paras)
        {
            try
            {
                using (SQLiteConnection conn = OpenConnection())
                {
                    SQLiteCommand command = conn.CreateCommand();
                    command.CommandText = commandText;
                    if (paras != null && paras.Length > 0) command.Parameters.AddRange(paras);
                    int result = command.ExecuteNonQuery();
                    conn.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                // 0 is also a valid count of affected rows, so this result alone does not show
                // that the command failed.
                return 0;
            }
        }
        /// <summary>
        /// 执行带事物的NoQuery
        /// </summary> 
        public static int ExecuteTransactNonQuery(string commandText, SQLiteParameter[] paras)
        {
            try
            {
                using (SQLiteConnection conn = OpenConnection())
                {
                    // When the command or commit throws, disposing the uncommitted transaction rolls it back.
                    using (var transaction = conn.BeginTransaction())
                    {
                        using (SQLiteCommand command = conn.CreateCommand())
                        {
                            command.CommandText = commandText;
                            if (paras != null && paras.Length > 0) command.Parameters.AddRange(paras);
                            int result = command.ExecuteNonQuery();
                            transaction.Commit();
                            conn.Close();
                            return result;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                return 0;
            }
        }
        /// <summary>
        /// 执行ExecuteScalar
        /// </summary>
        public static object ExecuteScalar(string commandText, SQLiteParameter[] paras)
        {
            try
            {
                using (SQLiteConnection conn = OpenConnection())
                {
                    SQLiteCommand command = conn.CreateCommand();
                    command.CommandText = commandText;
                    if (paras != null && paras.Length > 0) command.Parameters.AddRange(paras);
                    // Gives the first column of the first row, null when the query returns no
                    // rows, and DBNull when that cell is SQL NULL.
                    object result = command.ExecuteScalar();
                    conn.Close();
                    return result;
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 执行一个查询，返回为DataTable
        /// </summary>
        public static DataTable GetTable(string commandText, SQLiteParameter[] paras)
        {
            try
            {
                using (SQLiteConnection conn = OpenConnection())
                {
                    SQLiteCommand command = conn.CreateCommand();
                    command.CommandText = commandText;
                    if (paras != null && paras.Length > 0) command.Parameters.AddRange(paras);
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                    {
                        DataSet data = new DataSet();
                        // Fill adds one DataTable for each result set, and only the first of them
                        // is returned.
                        adapter.Fill(data);
                        if (data != null && data.Tables.Count > 0) return data.Tables[0];
                        return null;
                    }
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
