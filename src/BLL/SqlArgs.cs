using Newtonsoft.Json;
using Obremex.CommonLib.Util;
using System.Collections.Generic;
using System.Linq;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// Builds the values of a statement as parameters: SqlLiteHelper binds its args to @p0, @p1, ...
    /// in order, so each value is added to the list and named by its position there.
    /// </summary>
    internal static class SqlArgs
    {
        /// <summary>
        /// Adds the values to args and returns their names joined by commas, e.g. "@p2,@p3".
        /// </summary>
        public static string Add(List<object> args, IEnumerable<object> values)
        {
            var names = new List<string>();
            foreach (var v in values)
            {
                names.Add("@p" + args.Count);
                args.Add(v);
            }
            return string.Join(",", names);
        }

        /// <summary>
        /// Inserts the rows in one statement, so either all are stored or none: they are bound as
        /// one value, a JSON array of rows, which SQLite's json_each reads back row by row.
        /// </summary>
        public static bool InsertRows(string table, string columns, List<object[]> rows)
        {
            var values = columns.Split(',').Select((c, i) => string.Format("json_extract(value, '$[{0}]')", i));
            string sql = string.Format("insert into {0} ({1}) select {2} from json_each(@p0)", table, columns, string.Join(", ", values));
            return SqlLiteHelper.Instance.executeNonQuery(sql, JsonConvert.SerializeObject(rows));
        }
    }
}
