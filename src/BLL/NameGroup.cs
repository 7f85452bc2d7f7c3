/*
 * Manages rows of the name-group table through the shared SqlLiteHelper instance, reading and
 * writing Id and GroupName. add_group and modify_group both look the name up first, but react
 * differently: adding an existing name counts as success without inserting, while renaming to a
 * taken name is refused with false. Reads map the Id and GroupName columns of each row into a
 * Model.NameGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Obremex.LuckyDraw.Model;
using Obremex.CommonLib.Util;

namespace Obremex.LuckyDraw.BLL
{
    public class NameGroup
    {

        /// <summary>
        /// Doubles single quotes so a group name can sit inside a '...' literal; null stays null.
        /// </summary>
        private static string sql_escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// A name that already exists returns true without inserting, so callers see success and no
        /// second row is made.
        /// </summary>
        public static bool add_group(Obremex.LuckyDraw.Model.NameGroup model)
        {
            string sql = string.Format("select * from {0} where GroupName='{1}' limit 1", Obremex.LuckyDraw.Model.NameGroup.TableName, sql_escape(model.GroupName));
            if (SqlLiteHelper.Instance.hasRecord(sql))
            {
                return true;
            }
            sql = string.Format("insert into {0} (GroupName) values ('{1}')",
                Model.NameGroup.TableName, sql_escape(model.GroupName));
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }

        /// <summary>
        /// Returns groups sorted by name; an empty table gives an empty list.
        /// </summary>
        public static List<Model.NameGroup> get_group()
        {
            string sql = string.Format("select * from {0} order by GroupName",
                Model.NameGroup.TableName);
            var list = SqlLiteHelper.Instance.query(sql);
            var ret = new List<Model.NameGroup>();
            foreach (Hashtable hash in list)
            {
                var group = new Model.NameGroup();
                group.Id = int.Parse(hash["Id"].ToString());
                group.GroupName = hash["GroupName"].ToString();
                ret.Add(group);
            }
            return ret;
        }

        /// <summary>
        /// Returns null when no row has this Id.
        /// </summary>
        public static Obremex.LuckyDraw.Model.NameGroup get_group(int id)
        {
            string sql = string.Format("select * from {0} Where Id={1}", Model.NameGroup.TableName, id);
            var hash = SqlLiteHelper.Instance.query_first(sql);
            if (hash == null)
                return null;
            return new Model.NameGroup { Id=int.Parse(hash["Id"].ToString()),GroupName= hash["GroupName"].ToString() };
        }

        /// <summary>
        /// The name check covers every row, including the one being edited, so saving a group under
        /// its current name returns false.
        /// </summary>
        public static bool modify_group(Obremex.LuckyDraw.Model.NameGroup model)
        {
            string sql = string.Format("select * from {0} where GroupName='{1}' limit 1", Obremex.LuckyDraw.Model.NameGroup.TableName, sql_escape(model.GroupName));
            if (SqlLiteHelper.Instance.hasRecord(sql))
            {
                return false;
            }

            sql = string.Format("update {0} set GroupName='{2}' where Id={1}", Model.NameGroup.TableName, model.Id, sql_escape(model.GroupName));
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }

        /// <summary>
        /// Only model.Id is used; the other fields are ignored.
        /// </summary>
        public static bool delete_group(Obremex.LuckyDraw.Model.NameGroup model)
        {
            string sql = string.Format("delete from {0} where Id={1}", Model.NameGroup.TableName, model.Id);
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }

    }
}
