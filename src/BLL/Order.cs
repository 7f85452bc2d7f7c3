using Obremex.CommonLib.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// The order list in table [Order]: rows numbered by ShowOrder from 1, which a result column
    /// {Order:ColN:Order} reads by the winner's Index.
    /// </summary>
    public class Order
    {
        protected static Model.Order hash2model(Hashtable hash)
        {
            return new Model.Order
            {
                Id = Convert.ToInt32(hash["Id"]),
                Col1 = hash["Col1"]?.ToString(),
                Col2 = hash["Col2"]?.ToString(),
                Col3 = hash["Col3"]?.ToString(),
                Col4 = hash["Col4"]?.ToString(),
                Col5 = hash["Col5"]?.ToString(),
                ShowOrder = Convert.ToInt32(hash["ShowOrder"]),
            };
        }

        /// <summary>
        /// Every row in ShowOrder order; progress, when given, counts the rows as they are read.
        /// </summary>
        public static List<Model.Order> queryModels(ProgressInfo progress)
        {
            var list = SqlLiteHelper.Instance.query(string.Format("select * from {0} order by ShowOrder, Id", Model.Order.TableName));
            var ret = new List<Model.Order>();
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

        /// <summary>
        /// The row whose ShowOrder is showOrder, or null when there is none.
        /// </summary>
        public static Model.Order queryModel(int showOrder)
        {
            var hash = SqlLiteHelper.Instance.query_first(string.Format("select * from {0} where ShowOrder = @p0 order by Id limit 1", Model.Order.TableName), showOrder);
            return hash == null ? null : hash2model(hash);
        }

        public static bool clear()
        {
            return SqlLiteHelper.Instance.executeNonQuery(string.Format("delete from {0}", Model.Order.TableName));
        }

        public static bool batch_add(List<Model.Order> models)
        {
            return SqlArgs.InsertRows(Model.Order.TableName, "Col1, Col2, Col3, Col4, Col5, ShowOrder",
                models.Select(m => new object[] { m.Col1, m.Col2, m.Col3, m.Col4, m.Col5, m.ShowOrder }).ToList());
        }
    }
}
