// Replacement for the maker's Obremex.CommonLib.Util.SqlLiteHelper: the program's SQLite access,
// done for real through Mono.Data.Sqlite (Debian's libmono-sqlite4.0-cil over the system libsqlite3).
using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Obremex.CommonLib.Util
{
    public class SqlLiteHelper
    {
        public static SqlLiteHelper Instance { get; } = new SqlLiteHelper();

        SqliteConnection conn;
        readonly object sync = new object();

        static string Native(string path) => path.Replace('\\', System.IO.Path.DirectorySeparatorChar);

        public void createNewDb(string path)
        {
            path = Native(path);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            SqliteConnection.CreateFile(path);
        }

        public bool connectToDatabase(string path)
        {
            try
            {
                conn?.Close();
                conn = new SqliteConnection("Data Source=" + Native(path));
                conn.Open();
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return false;
            }
        }

        SqliteCommand Command(string sql, object[] args)
        {
            var cmd = new SqliteCommand(sql, conn);
            for (int i = 0; args != null && i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            return cmd;
        }

        /// <summary>Runs the statements in one transaction; any failure rolls all back.</summary>
        public bool batch_execute(List<string> sqls)
        {
            lock (sync)
            {
                using (var tx = conn.BeginTransaction())
                {
                    try
                    {
                        foreach (var sql in sqls)
                            using (var cmd = Command(sql, null)) { cmd.Transaction = tx; cmd.ExecuteNonQuery(); }
                        tx.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex.Message);
                        tx.Rollback();
                        return false;
                    }
                }
            }
        }

        public bool batchInsert(List<string> sqls) => batch_execute(sqls);

        /// <summary>Values in args bind to @p0, @p1, ... in the text.</summary>
        public bool executeNonQuery(string sql, params object[] args)
        {
            lock (sync)
            {
                try
                {
                    using (var cmd = Command(sql, args)) cmd.ExecuteNonQuery();
                    return true;
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    return false;
                }
            }
        }

        /// <summary>Each row as a Hashtable of column name to value; NULL reads as null.</summary>
        public List<Hashtable> query(string sql, params object[] args)
        {
            var ret = new List<Hashtable>();
            lock (sync)
            {
                using (var cmd = Command(sql, args))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new Hashtable();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        ret.Add(row);
                    }
                }
            }
            return ret;
        }

        public Hashtable query_first(string sql, params object[] args)
        {
            var list = query(sql, args);
            return list.Count > 0 ? list[0] : null;
        }

        public bool hasRecord(string sql, params object[] args) => query(sql, args).Count > 0;
    }
}
