using Obremex.CommonLib.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// Keyboard shortcuts in table ShortKey, one row per BizCode (the action), the key stored by
    /// its name (e.g. "F5") and each modifier as 0 or 1.
    /// </summary>
    public class ShortKey
    {
        protected static Model.ShortKey hash2model(Hashtable hash)
        {
            return new Model.ShortKey
            {
                Id = Convert.ToInt32(hash["Id"]),
                BizCode = hash["BizCode"]?.ToString(),
                KeyCode = (Keys)Enum.Parse(typeof(Keys), hash["KeyCode"].ToString()),
                Control = Convert.ToInt32(hash["Control"]) != 0,
                Alt = Convert.ToInt32(hash["Alt"]) != 0,
                Shift = Convert.ToInt32(hash["Shift"]) != 0,
            };
        }

        public static List<Model.ShortKey> query()
        {
            return SqlLiteHelper.Instance.query(string.Format("select * from {0} order by Id", Model.ShortKey.TableName)).Select(hash2model).ToList();
        }

        /// <summary>
        /// The shortcut of the action, or null when it has none.
        /// </summary>
        public static Model.ShortKey query_by_bizcode(string bizCode)
        {
            var hash = SqlLiteHelper.Instance.query_first(string.Format("select * from {0} where BizCode = @p0 limit 1", Model.ShortKey.TableName), bizCode);
            return hash == null ? null : hash2model(hash);
        }

        /// <summary>
        /// Stores the key of model.BizCode (its Id is not read): updates the action's row, or adds
        /// one when the action has none.
        /// </summary>
        public static bool update(Model.ShortKey model)
        {
            object[] args = { model.BizCode, model.KeyCode.ToString(), model.Control ? 1 : 0, model.Alt ? 1 : 0, model.Shift ? 1 : 0 };
            string sql = SqlLiteHelper.Instance.hasRecord(string.Format("select Id from {0} where BizCode = @p0", Model.ShortKey.TableName), model.BizCode)
                ? "update {0} set KeyCode = @p1, Control = @p2, Alt = @p3, Shift = @p4 where BizCode = @p0"
                : "insert into {0} (BizCode, KeyCode, Control, Alt, Shift) values (@p0, @p1, @p2, @p3, @p4)";
            return SqlLiteHelper.Instance.executeNonQuery(string.Format(sql, Model.ShortKey.TableName), args);
        }
    }
}
