/*
 * Builds SQL text for a log table and runs it through the shared SqlLiteHelper instance, turning
 * each result row, a Hashtable of column values, into a Model.Log. Writes go through sql_add and
 * sql_update, which escape the text fields and store Time as "yyyy-MM-dd HH:mm:ss" text. Reads go
 * through query_by_sql, which maps every row with hash2model. Entries are grouped by BizCode,
 * which is set from the name of a LogType value.
 */
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// 记录系统日志
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Doubles each single quote so the text can sit inside a '...' literal, e.g. O'Neil
        /// becomes O''Neil; null stays null, and string.Format writes it as nothing.
        /// </summary>
        private static string sql_escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads each column by name, so a missing column throws on ToString and unparsable Id or
        /// Time text throws FormatException; a null row gives null.
        /// </summary>
        protected static Model.Log hash2model(Hashtable hash)
        {
            if (hash == null)
            {
                return null;
            }
            // DateTime.Parse uses the current culture, so stored Time text must be readable under
            // it.
            Model.Log model = new Model.Log
            {
                Id = int.Parse(hash["Id"].ToString()),
                BizCode = hash["BizCode"].ToString(),
                Message = hash["Message"].ToString(),
                Time = DateTime.Parse(hash["Time"].ToString()),
            };
            return model;
        }

        public static List<Model.Log> query_by_sql(string sql)
        {
            var list = SqlLiteHelper.Instance.query(sql);
            var ret = new List<Model.Log>();
            foreach (var hash in list)
            {
                var model = Log.hash2model(hash);
                ret.Add(model);
            }
            return ret;
        }

        /// <summary>
        /// Id is not written, so its value comes from the table itself.
        /// </summary>
        public static string sql_add(Model.Log model)
        {
            string sql = string.Format(
                "insert into {0} (BizCode, Message, Time) values ('{1}', '{2}', '{3}')",
                Model.Log.TableName, sql_escape(model.BizCode), sql_escape(model.Message), model.Time.ToString("yyyy-MM-dd HH:mm:ss"));
            return sql;
        }

        public static string sql_update(Model.Log model)
        {
            // Id is argument {1} but is used only in the where clause, after the text fields {2}
            // to {4}.
            string sql = string.Format(
                 "update {0} set BizCode='{2}', Message='{3}', Time='{4}' where Id={1}",
                 Model.Log.TableName, model.Id, sql_escape(model.BizCode), sql_escape(model.Message), model.Time.ToString("yyyy-MM-dd HH:mm:ss"));
            return sql;
        }


        public static bool add(Model.LogType bizCode, string message)
        {
            var model = new Model.Log { BizCode = bizCode.ToString(), Message = message, Time = DateTime.Now };
            string sql = Log.sql_add(model);
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }

        /// <summary>
        /// Each message gets its own DateTime.Now, so times in one batch may differ slightly; all
        /// statements go to batchInsert together.
        /// </summary>
        public static bool batch_add(Model.LogType bizCode, List<string> msgs)
        {
            var sqls = new List<string>();
            foreach (var msg in msgs)
            {
                var model = new Model.Log { BizCode = bizCode.ToString(), Message = msg, Time = DateTime.Now };
                var sql = Log.sql_add(model);
                sqls.Add(sql);
            }
            return SqlLiteHelper.Instance.batchInsert(sqls);
        }

        /// <summary>
        /// Removes every entry with this BizCode, not just one.
        /// </summary>
        public static bool clear(LogType bizCode)
        {
            string sql = string.Format("delete from {0} where BizCode = '{1}'", Model.Log.TableName, bizCode.ToString());
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }

        public static bool update(Model.Log model)
        {
            string sql = Log.sql_update(model);
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }

        public static bool delete(int id)
        {
            string sql = string.Format("delete from {0} where Id={1}", Model.Log.TableName, id);
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }

        /// <summary>
        /// Ordering by Time text matches time order because the stored format runs from year down
        /// to second.
        /// </summary>
        public static List<Model.Log> query(Model.LogType BizCode)
        {
            return Log.query_by_sql(string.Format("select * from {0} where BizCode='{1}' order by Time", Model.Log.TableName, BizCode.ToString()));
        }
    }
}
