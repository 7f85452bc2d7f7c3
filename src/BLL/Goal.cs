using Obremex.CommonLib.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// Winners in table GoalMan, keyed by the round's caption (LuckyItemNumber). A goal is first
    /// stored as Prepare (drawn in advance), becomes New when its round stops, Confirm when the
    /// round is closed, Cancel when forfeited, and a forfeited goal whose place was drawn again
    /// becomes Deleted while its replacement is Append.
    /// </summary>
    public class Goal
    {
        const string Columns = "LuckyItemNumber, BatchId, [Index], ShowNumber, Col1, Col2, Col3, Col4, Col5, Col6, Col7, Col8, Col9, Col10, NumberId, Time, Status, IsAllowRepeat";

        protected static Model.Goal hash2model(Hashtable hash)
        {
            return new Model.Goal
            {
                Id = Convert.ToInt32(hash["Id"]),
                LuckyItemNumber = hash["LuckyItemNumber"]?.ToString(),
                BatchId = Convert.ToInt32(hash["BatchId"]),
                Index = Convert.ToInt32(hash["Index"]),
                ShowNumber = hash["ShowNumber"]?.ToString(),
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
                NumberId = Convert.ToInt32(hash["NumberId"]),
                Time = Convert.ToDateTime(hash["Time"]),
                Status = (GoalStatus)Convert.ToInt32(hash["Status"]),
                IsAllowRepeat = Convert.ToInt32(hash["IsAllowRepeat"]),
            };
        }

        /// <summary>
        /// Time is stored as text like 2020-01-02 03:04:05, as in table Log; Status as its number.
        /// </summary>
        static object[] row(Model.Goal m)
        {
            return new object[] { m.LuckyItemNumber, m.BatchId, m.Index, m.ShowNumber, m.Col1, m.Col2, m.Col3, m.Col4, m.Col5, m.Col6, m.Col7, m.Col8, m.Col9, m.Col10,
                m.NumberId, m.Time.ToString("yyyy-MM-dd HH:mm:ss"), (int)m.Status, m.IsAllowRepeat };
        }

        public static List<Model.Goal> query_by_sql(string sql, params object[] args)
        {
            return SqlLiteHelper.Instance.query(sql, args).Select(hash2model).ToList();
        }

        /// <summary>
        /// " and Status in (...)" for the statuses, with their values added to args; an empty list
        /// gives "" so that every status matches.
        /// </summary>
        static string sql_status(List<object> args, IEnumerable<GoalStatus> status)
        {
            var values = status.Select(s => (object)(int)s).ToList();
            return values.Count == 0 ? "" : string.Format(" and Status in ({0})", SqlArgs.Add(args, values));
        }

        static int query_int(string sql, List<object> args)
        {
            return Convert.ToInt32(SqlLiteHelper.Instance.query_first(sql, args.ToArray())["V"]);
        }

        /// <summary>
        /// Goals read from the table (Id above zero) are updated in place, so a prepared goal
        /// turns into the result; others are inserted and their new Id is set.
        /// </summary>
        static bool save(Model.Goal model)
        {
            var args = row(model).ToList();
            if (model.Id > 0)
            {
                var sets = Columns.Split(',').Select((c, i) => string.Format("{0} = @p{1}", c.Trim(), i));
                args.Add(model.Id);
                string sql = string.Format("update {0} set {1} where Id = @p{2}", Model.Goal.TableName, string.Join(", ", sets), args.Count - 1);
                return SqlLiteHelper.Instance.executeNonQuery(sql, args.ToArray());
            }
            // One call, so that no other thread's insert comes between the row and its Id.
            string insert = string.Format("insert into {0} ({1}) values ({2}); select last_insert_rowid() as V", Model.Goal.TableName, Columns,
                string.Join(",", args.Select((v, i) => "@p" + i)));
            try
            {
                model.Id = query_int(insert, args);
            }
            catch (Exception ex)
            {
                Obremex.CommonLib.App.Log.OutputException(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Goals of the round with one of the statuses (all statuses for an empty list), in Index
        /// order; count -1 gives all of them, otherwise at most count.
        /// </summary>
        public static List<Model.Goal> query(string luckyItemNumber, List<GoalStatus> status, int count = -1)
        {
            var args = new List<object> { luckyItemNumber };
            string sql = string.Format("select * from {0} where LuckyItemNumber = @p0{1} order by [Index], Id", Model.Goal.TableName, sql_status(args, status));
            if (count >= 0)
            {
                sql += " limit " + SqlArgs.Add(args, new object[] { count });
            }
            return query_by_sql(sql, args.ToArray());
        }

        public static int get_goal_count(string luckyItemNumber, List<GoalStatus> status)
        {
            var args = new List<object> { luckyItemNumber };
            return query_int(string.Format("select count(*) as V from {0} where LuckyItemNumber = @p0{1}", Model.Goal.TableName, sql_status(args, status)), args);
        }

        /// <summary>
        /// The highest Index among the round's results, forfeited ones included, so that a full
        /// round reads its LuckyCount; 0 when the round has none.
        /// </summary>
        public static int get_last_index(string luckyItemNumber)
        {
            var args = new List<object> { luckyItemNumber };
            return query_int(string.Format("select ifnull(max([Index]), 0) as V from {0} where LuckyItemNumber = @p0{1}", Model.Goal.TableName,
                sql_status(args, new[] { GoalStatus.New, GoalStatus.Confirm, GoalStatus.Cancel, GoalStatus.Append })), args);
        }

        /// <summary>
        /// The highest Index among results not yet confirmed (New), and with withPrepare also
        /// among prepared goals; 0 when there is none. confirm closes a round, so the next round
        /// numbers its winners from 1 again.
        /// </summary>
        public static int get_last_index(bool withPrepare)
        {
            var args = new List<object>();
            var status = withPrepare ? new[] { GoalStatus.New, GoalStatus.Prepare } : new[] { GoalStatus.New };
            return query_int(string.Format("select ifnull(max([Index]), 0) as V from {0} where 1 = 1{1}", Model.Goal.TableName, sql_status(args, status)), args);
        }

        /// <summary>
        /// The highest BatchId among the round's results (prepared goals not counted); 0 when
        /// there is none.
        /// </summary>
        public static int get_last_batch(string luckyItemNumber)
        {
            return query_int(string.Format("select ifnull(max(BatchId), 0) as V from {0} where LuckyItemNumber = @p0 and Status <> @p1", Model.Goal.TableName),
                new List<object> { luckyItemNumber, (int)GoalStatus.Prepare });
        }

        /// <summary>
        /// The winners (new, confirmed or appended) of the round's latest batch, in Index order.
        /// </summary>
        public static List<Model.Goal> query_lastest_batch(string luckyItemNumber)
        {
            var args = new List<object> { luckyItemNumber, get_last_batch(luckyItemNumber) };
            string sql = string.Format("select * from {0} where LuckyItemNumber = @p0 and BatchId = @p1{1} order by [Index], Id", Model.Goal.TableName,
                sql_status(args, new[] { GoalStatus.New, GoalStatus.Confirm, GoalStatus.Append }));
            return query_by_sql(sql, args.ToArray());
        }

        /// <summary>
        /// Saves every goal (see save); stops at the first that fails and returns false.
        /// </summary>
        public static bool batch_add(List<Model.Goal> models)
        {
            return models.All(save);
        }

        /// <summary>
        /// The goal takes the place of the forfeited one: it gets its Index and becomes Append,
        /// and the forfeited goal becomes Deleted, so it is no longer counted as forfeited.
        /// </summary>
        public static bool append(Model.Goal goal, Model.Goal cancelled)
        {
            goal.Index = cancelled.Index;
            goal.Status = GoalStatus.Append;
            cancelled.Status = GoalStatus.Deleted;
            return save(goal) && save(cancelled);
        }

        /// <summary>
        /// Closes the round: its new results become confirmed.
        /// </summary>
        public static bool confirm(string luckyItemNumber)
        {
            return SqlLiteHelper.Instance.executeNonQuery(string.Format("update {0} set Status = @p0 where LuckyItemNumber = @p1 and Status = @p2", Model.Goal.TableName),
                (int)GoalStatus.Confirm, luckyItemNumber, (int)GoalStatus.New);
        }

        /// <summary>
        /// Deletes the goals prepared for the round.
        /// </summary>
        public static bool clear_prepare(string luckyItemNumber)
        {
            return SqlLiteHelper.Instance.executeNonQuery(string.Format("delete from {0} where LuckyItemNumber = @p0 and Status = @p1", Model.Goal.TableName),
                luckyItemNumber, (int)GoalStatus.Prepare);
        }

        /// <summary>
        /// Deletes the goals prepared for every round; results stay.
        /// </summary>
        public static bool clear()
        {
            return SqlLiteHelper.Instance.executeNonQuery(string.Format("delete from {0} where Status = @p0", Model.Goal.TableName), (int)GoalStatus.Prepare);
        }

        /// <summary>
        /// Deletes every goal of every round, so the draw starts over.
        /// </summary>
        public static bool clear_all()
        {
            return SqlLiteHelper.Instance.executeNonQuery(string.Format("delete from {0}", Model.Goal.TableName));
        }
    }
}
