/*
 * Reads and writes key/value settings kept in the SQLite setting table, with a static in-memory
 * cache in front of reads. get_value fills the cache lazily from get_setting_value, and
 * get_int_value and the DBKey getter build on it. set_setting and the DBKey setter save through
 * update_setting and refresh the cache through update_value. Every query is SQL text built with
 * string.Format, and values go through quote before they are placed inside quoted literals.
 */
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Obremex.LuckyDraw.BLL
{
    public class Setting
    {
        /// <summary>
        /// Shared by all callers for the life of the process. Keys are added on first read and
        /// overwritten by update_value. Nothing in this class removes entries, so a row changed by
        /// other means keeps its old cached value here.
        /// </summary>
        static Hashtable htCache = new Hashtable();
        /// <summary>
        /// Doubles each single quote so the text stays inside one SQL literal, e.g. it's becomes
        /// it''s; null passes through and formats as empty text.
        /// </summary>
        static string quote(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }
        /// <summary>
        /// A key with no row caches the empty string from get_setting_value, so later reads of that
        /// key return "" without querying again.
        /// </summary>
        public static string get_value(string key)
        {
            if (!htCache.Contains(key))
            {
                string v = get_setting_value(key);
                htCache.Add(key, v);
            }
            return htCache[key].ToString();
        }
        /// <summary>
        /// Updates the cache first, then loads the row by key and saves it. An existing row (Id
        /// &gt; 0) is updated; a missing one is inserted with only Key and Value set.
        /// </summary>
        static void update_value(string key, string v)
        {
            if (!htCache.Contains(key))
            {
                htCache.Add(key,v);
            }
            else
            {
                htCache[key] = v;
            }
            Model.Setting model = get_setting(key);
            if (model == null)
            {
                model = new Model.Setting();
            }
            model.Key = key;
            model.Value = v;
            update_setting(model);
        }
        /// <summary>
        /// Empty or missing values give dv; otherwise TryParse decides, so "42" gives 42 and "abc"
        /// gives 0, not dv.
        /// </summary>
        public static int get_int_value(string key, int dv = 0)
        {
            string v = get_value(key);
            if (string.IsNullOrEmpty(v))
            {
                return dv;
            }
            int i = 0;
            int.TryParse(v, out i);
            return i;
        }
        public static string DBKey
        {
            get
            {
                return get_value("DB.NumberKey.ColName");
            }
            set
            {
                update_value("DB.NumberKey.ColName", value);
            }
        }
        /// <summary>
        /// An Id above zero selects an UPDATE of that row by Id; Id 0, as on a new model, selects
        /// an INSERT. The result is whatever executeNonQuery reports.
        /// </summary>
        public static bool update_setting(Obremex.LuckyDraw.Model.Setting model)
        {
            string cmd;
            if (model.Id > 0)
                cmd = string.Format("update {0} set Value='{2}', GroupCode='{3}', Key='{4}', Remark='{5}' where Id={1}",
                Model.Setting.TableName, model.Id, quote(model.Value), quote(model.GroupCode), quote(model.Key), quote(model.Remark));
            else
                cmd = string.Format("insert into {0} (GroupCode, Key, Value, Remark) values ('{1}', '{2}', '{3}', '{4}')",
                Obremex.LuckyDraw.Model.Setting.TableName, quote(model.GroupCode), quote(model.Key), quote(model.Value), quote(model.Remark));
            return Obremex.CommonLib.Util.SqlLiteHelper.Instance.executeNonQuery(cmd);
        }
        /// <summary>
        /// Deletes every row whose GroupCode equals group; the cache is left unchanged.
        /// </summary>
        public static bool clear_group(string group)
        {
            string cmd = string.Format("delete from {0} where GroupCode = '{1}'", Obremex.LuckyDraw.Model.Setting.TableName, quote(group));
            return SqlLiteHelper.Instance.executeNonQuery(cmd);
        }
        /// <summary>
        /// group is used only when no row exists yet; for an existing row only Value changes.
        /// update_value runs only after a successful write, and it saves the row once more as well
        /// as refreshing the cache.
        /// </summary>
        public static bool set_setting(string key, string v, string group = "")
        {
            Model.Setting model = Setting.get_setting(key);
            if (model != null)
            {
                model.Value = v;
            }
            else
            {
                model = new Model.Setting();
                model.Key = key;
                model.Value = v;
                model.GroupCode = group;
                model.Remark = "";
            }
            bool isSuccess = Setting.update_setting(model);
            if (isSuccess)
            {
                Setting.update_value(key, v);
            }
            return isSuccess;
        }
        /// <summary>
        /// Reads every row with no filter; Id goes through int.Parse and the other four columns
        /// through ToString.
        /// </summary>
        public static List<Model.Setting> get_setting()
        {
            string cmd = string.Format("select * from {0}", Model.Setting.TableName);
            List<Hashtable> ht = SqlLiteHelper.Instance.query(cmd);
            List<Model.Setting> l = new List<Obremex.LuckyDraw.Model.Setting>();
            foreach(Hashtable item in ht)
            {
                Model.Setting model = new Obremex.LuckyDraw.Model.Setting();
                model.Id = int.Parse(item["Id"].ToString());
                model.GroupCode = item["GroupCode"].ToString();
                model.Key = item["Key"].ToString();
                model.Value = item["Value"].ToString();
                model.Remark = item["Remark"].ToString();
                l.Add(model);
            }
            return l;
        }
        /// <summary>
        /// Returns the first matching row, or null when none matches. A column that comes back null
        /// leaves that model field at its default.
        /// </summary>
        public static Model.Setting get_setting(string key)
        {
            string cmd = string.Format("select * from {0} where key = '{1}'", Model.Setting.TableName, quote(key));
            List<Hashtable> ht = SqlLiteHelper.Instance.query(cmd);
            foreach (Hashtable item in ht)
            {
                Model.Setting model = new Obremex.LuckyDraw.Model.Setting();
                model.Id = int.Parse(item["Id"].ToString());
                if (item["GroupCode"] != null)
                {
                    model.GroupCode = item["GroupCode"].ToString();
                }
                if (item["Key"]!=null)
                {
                    model.Key = item["Key"].ToString();
                }
                if (item["Value"] != null)
                {
                    model.Value = item["Value"].ToString();
                }
                if (item["Remark"] != null)
                {
                    model.Remark = item["Remark"].ToString();
                }
                return model;
            }
            return null;
        }
        /// <summary>
        /// Returns the Value of the first matching row, or "" when no row matches.
        /// </summary>
        public static string get_setting_value(string key)
        {
            string cmd = string.Format("select * from {0} where Key = '{1}'", Model.Setting.TableName, quote(key));
            List<Hashtable> ht = SqlLiteHelper.Instance.query(cmd);
            foreach (Hashtable item in ht)
            {
                return item["Value"].ToString();
            }
            return "";
        }
    }
}
