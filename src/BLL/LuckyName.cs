using Obremex.CommonLib.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// The participants in table Number, and the random draw among those who may still win.
    /// </summary>
    public class LuckyName
    {
        const string Columns = "Col1, Col2, Col3, Col4, Col5, Col6, Col7, Col8, Col9, Col10, GroupId, ShowOrder";

        protected static Model.Number hash2model(Hashtable hash)
        {
            return new Model.Number
            {
                Id = Convert.ToInt32(hash["Id"]),
                Col1 = hash["Col1"]?.ToString(),
                Col2 = hash["Col2"]?.ToString(),
                Col3 = hash["Col3"]?.ToString(),
                Col4 = hash["Col4"]?.ToString(),
                Col5 = hash["Col5"]?.ToString(),
                Col6 = hash["Col6"]?.ToString(),
                Col7 = hash["Col7"]?.ToString(),
                Col8 = hash["Col8"]?.ToString(),
                Col9 = hash["Col9"]?.ToString(),
                Col10 = hash["Col10"]?.ToString(),
                GroupId = Convert.ToInt32(hash["GroupId"]),
                ShowOrder = Convert.ToInt32(hash["ShowOrder"]),
            };
        }

        static object[] row(Model.Number m)
        {
            return new object[] { m.Col1, m.Col2, m.Col3, m.Col4, m.Col5, m.Col6, m.Col7, m.Col8, m.Col9, m.Col10, m.GroupId, m.ShowOrder };
        }

        public static List<Model.Number> query_by_sql(string sql, params object[] args)
        {
            return SqlLiteHelper.Instance.query(sql, args).Select(hash2model).ToList();
        }

        /// <summary>
        /// Ids of the names that have already won in a round without repeats: results that are
        /// new, confirmed or appended, and with withPrepare also the goals prepared for coming
        /// rounds. Winners of rounds that allow repeats stay in the pool. The statuses are added
        /// to args.
        /// </summary>
        static string sql_goal_ids(bool withPrepare, List<object> args)
        {
            var status = new List<object> { (int)GoalStatus.New, (int)GoalStatus.Confirm, (int)GoalStatus.Append };
            if (withPrepare)
            {
                status.Add((int)GoalStatus.Prepare);
            }
            return string.Format("select NumberId from {0} where IsAllowRepeat = 0 and Status in ({1})",
                Model.Goal.TableName, SqlArgs.Add(args, status));
        }

        /// <summary>
        /// All names of the group, or of every group when groupId is -1, in ShowOrder then Id
        /// order. progress, when given, counts the rows as they are read.
        /// </summary>
        public static List<Model.Number> query(ProgressInfo progress, int groupId = -1)
        {
            string sql = string.Format("select * from {0}{1} order by ShowOrder, Id", Model.Number.TableName, groupId == -1 ? "" : " where GroupId = @p0");
            var list = groupId == -1 ? SqlLiteHelper.Instance.query(sql) : SqlLiteHelper.Instance.query(sql, groupId);
            var ret = new List<Model.Number>();
            if (progress != null)
            {
                progress.Max = list.Count;
            }
            foreach (var hash in list)
            {
                ret.Add(hash2model(hash));
                if (progress != null)
                {
                    progress.Cur = ret.Count;
                }
            }
            return ret;
        }

        public static bool add(Model.Number model)
        {
            return SqlArgs.InsertRows(Model.Number.TableName, Columns, new List<object[]> { row(model) });
        }

        public static bool batch_add(List<Model.Number> models)
        {
            return SqlArgs.InsertRows(Model.Number.TableName, Columns, models.Select(row).ToList());
        }

        /// <summary>
        /// Deletes the names of the group, or every name when groupId is -1. Results keep their
        /// copy of the columns.
        /// </summary>
        public static bool clear(int groupId)
        {
            if (groupId == -1)
            {
                return SqlLiteHelper.Instance.executeNonQuery(string.Format("delete from {0}", Model.Number.TableName));
            }
            return SqlLiteHelper.Instance.executeNonQuery(string.Format("delete from {0} where GroupId = @p0", Model.Number.TableName), groupId);
        }

        public static int get_all_count()
        {
            var hash = SqlLiteHelper.Instance.query_first(string.Format("select count(*) as C from {0}", Model.Number.TableName));
            return Convert.ToInt32(hash["C"]);
        }

        /// <summary>
        /// How many names can still win in a round without repeats; with withPrepare, names
        /// already prepared for a coming round count as taken.
        /// </summary>
        public static int get_nogoal_count(bool withPrepare)
        {
            var args = new List<object>();
            string sql = string.Format("select count(*) as C from {0} where Id not in ({1})", Model.Number.TableName, sql_goal_ids(withPrepare, args));
            return Convert.ToInt32(SqlLiteHelper.Instance.query_first(sql, args.ToArray())["C"]);
        }

        /// <summary>
        /// Draws up to count different names at random, fewer when the pool is smaller (none for a
        /// count below 1). Unless isAllowRepeat, names that have already won a round without
        /// repeats are left out, and with isFromPrepare (drawing winners in advance, not names to
        /// scroll) so are those prepared for other rounds. exceptIds ("3,8,15") are always left
        /// out; a groupName keeps the draw to that name group. unused: every caller passes an
        /// empty string and none gives it a meaning, so it changes nothing.
        /// </summary>
        public static List<Model.Number> query_random(int count, bool isAllowRepeat, bool isFromPrepare = false, string exceptIds = "", string unused = "", string groupName = "")
        {
            var args = new List<object>();
            string sql = string.Format("select * from {0} where 1 = 1", Model.Number.TableName);
            if (!isAllowRepeat)
            {
                sql += string.Format(" and Id not in ({0})", sql_goal_ids(isFromPrepare, args));
            }
            var ids = (exceptIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => (object)int.Parse(s)).ToList();
            if (ids.Count > 0)
            {
                sql += string.Format(" and Id not in ({0})", SqlArgs.Add(args, ids));
            }
            if (!string.IsNullOrEmpty(groupName))
            {
                sql += string.Format(" and GroupId in (select Id from {0} where GroupName = {1})", Model.NameGroup.TableName, SqlArgs.Add(args, new object[] { groupName }));
            }
            sql += string.Format(" order by random() limit {0}", SqlArgs.Add(args, new object[] { Math.Max(count, 0) }));
            return query_by_sql(sql, args.ToArray());
        }
    }
}
