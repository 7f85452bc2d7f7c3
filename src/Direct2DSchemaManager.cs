/*
 * Drives the draw session on top of BaseSchemaManager. It loads a schema XML from the Schema
 * folder under the startup path and replays any saved result.cache into the global current schema.
 * It then picks which lucky item runs next. Each new result is merged into Results, and the whole
 * Results list, together with the schema's LuckyItems, is rewritten as JSON to result.cache, with
 * one log line batched per winner. BeginLucky wipes the results and the cache before starting, and
 * the other methods read Global.CurSchema, so ReLoad has to run first. Name lists are exported to
 * Excel through DataTables shaped by the schema's extend columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BaseLib;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.ViewModel;
using System.Drawing;
using Obremex.LuckyDraw.BLL;
using System.Xml.Serialization;
using System.Windows.Forms;
using Obremex.LuckyDraw.Schema;
using Newtonsoft.Json;
using System.IO;
using Obremex.CommonLib.Util;
using System.Data;
using Obremex.CommonLib.App;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Opt-in serialization: of the members shown here, only Results and IsShowResult carry
    /// JsonProperty and take part.
    /// </summary>
    [JsonObject(memberSerialization: MemberSerialization.OptIn)]
    public class SchemaManager : BaseSchemaManager
    {
        /// <summary>
        /// Lock object taken by HasResult around its read of Results.Count.
        /// </summary>
        private object _lockResult = new object();
        private Obremex.CommonLib.App.MultiThreadManager mtmExecute = new Obremex.CommonLib.App.MultiThreadManager();

        /// <summary>
        /// Starts full screen with an empty result list and a same-page result scene. It places the
        /// inherited tip font lfTip at the bottom left at size 10; ResultScrollScene draws its
        /// scroll prompt with lfTip through Global.schemaManager.
        /// </summary>
        public SchemaManager(BaseUIManager uiManager)
            : base(uiManager)
        {
            this.IsFullScreen = true;
            Results = new List<LuckyResult>();
            this.NewResultScene = new ResultSamePageScene();
            this.DebugInfo = "";

            this.lfTip.Position = ShowPosition.LeftButtom;
            this.lfTip.Size = 10;
            this.lfTip.Family = "微软雅黑";

        }

        /// <summary>
        /// Holds at most one entry per lucky item Number, because GenerateResult merges into an
        /// existing entry; update_cache also copies this list into result.cache.
        /// </summary>
        [JsonProperty]
        public List<LuckyResult> Results { get; set; }

        /// <summary>
        /// True once any result has been recorded; the count is read under _lockResult.
        /// </summary>
        public bool HasResult
        {
            get {
                bool r = false;
                lock (this._lockResult)
                {
                    r = this.Results.Count > 0;
                }

                return r; 
            }
        }
        /// <summary>
        /// Lays out the current schema for the canvas size, then has the current lucky item
        /// generate its names; with no current item it only posts a debug message. CurrentSchema
        /// must be a Schema.Schema, otherwise the as cast yields null and CountLayout throws.
        /// </summary>
        public override void do_task()
        {
            Schema.Schema schema = this.CurrentSchema as Schema.Schema;
            var w = this.uiManager.GetCanvasCopy().Width;
            var h = this.uiManager.GetCanvasCopy().Height;
            schema.CountLayout(w, h);
            
            if (schema.CurrentLuckyItem != null)
            {
                schema.CurrentLuckyItem.generateNames();
            }
            else
            {
                Global.Instance.mqDebug.Enqueue("CurrentSchema.CurrentLuckyItem", string.Format("CurrentSchema.CurrentLuckyItem is null"));
            }
        }

        [JsonProperty]
        public bool IsShowResult { get; set; }

        public ResultSamePageScene NewResultScene { get; set; }

        /// <summary>
        /// Restores a session from result.cache in the startup folder: the JSON is read back as a
        /// Cache of results plus lucky items and handed to Global.CurSchema.BeginLucky. A missing
        /// file does nothing. Any failure in reading, parsing or BeginLucky is logged and
        /// swallowed, so the session goes on without the cache.
        /// </summary>
        public void load_cache()
        {
            try
            {
                string cache = string.Format("{0}\\result.cache", Application.StartupPath);
                if (File.Exists(cache))
                {
                    string content = Obremex.CommonLib.IO.File.readEntireFileContent(cache);
                    Cache c = JsonConvert.DeserializeObject<Cache>(content);

                    Global.CurSchema.BeginLucky(c);
                }
            }
            catch (Exception ex)
            {
                Obremex.CommonLib.App.Log.OutputException(ex);
            }
        }

        /// <summary>
        /// Reloads the name list, then loads the named schema from the Schema folder, copying
        /// Sample.xml in under the requested name first if that file is missing. If loading fails,
        /// it shows a message and returns before touching Global.CurSchema or the cache. Otherwise
        /// it stamps the name on the global schema as both Name and Number, points the schema back
        /// at this manager and replays result.cache.
        /// </summary>
        public void ReLoad(string SchemaName = "系统默认.xml")
        {
            NameManager.Reload();
            string filename = string.Format("{0}\\Schema\\{1}", Application.StartupPath, SchemaName);
            if (!File.Exists(filename))
            {
                string defName = string.Format("{0}\\Schema\\{1}", Application.StartupPath, "Sample.xml");
                if (File.Exists(defName))
                {
                    // This only runs when the target is absent; if Sample.xml is absent too,
                    // LoadFromXml is handed a path that does not exist.
                    File.Copy(defName, filename, true);
                }
            }
            this.CurrentSchema = Schema.Schema.LoadFromXml(filename);
            if (this.CurrentSchema == null)
            {
                MessageBox.Show(SchemaName + "方案读取错误，请重新安装软件");
                return;
            }
            Global.CurSchema.Name = SchemaName;
            Global.CurSchema.Number = SchemaName;
            Global.CurSchema.sm = this;

            load_cache();
        }

        /// <summary>
        /// With no current item, the answer is true whenever the list has any items. Otherwise an
        /// item in Prepare, Begun or Done has draws left when LuckyCount exceeds the winners in its
        /// Luckys list; for example, LuckyCount 5 with 3 in Luckys returns true. Items in
        /// DoneComfirm or any other status are not counted.
        /// </summary>
        public bool HasNextLuckyItem()
        {
            if (Global.CurSchema.CurrentLuckyItem == null)
            {
                return Global.CurSchema.LuckyItems.Count > 0;
            }
            foreach (var li in Global.CurSchema.LuckyItems)
            {
                if (li.Status == LuckyRunStatus.Prepare || li.Status == LuckyRunStatus.Begun || li.Status == LuckyRunStatus.Done)
                {
                    if (li.LuckyCount > li.Luckys.Count)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Chooses the lucky item to run next and readies it. The current item is kept while its
        /// LuckyCount exceeds the stored last index; otherwise the items are scanned in order,
        /// confirming finished ones and taking the first with draws left. Goals are prepared when
        /// the queried count differs from CurLuckyCount, and on failure a message is shown and the
        /// current item stays unchanged. Returns false only when no item remains, so a preparation
        /// failure still returns true.
        /// </summary>
        public bool Next()
        {
            LuckyItem nextLI = null;

            Obremex.CommonLib.App.Log.OutputDebug("Next-->");

            if (Global.CurSchema.CurrentLuckyItem != null)
            {
                // The stored count is looked up by the item's caption text, not by its Number.
                int cnt = BLL.Goal.get_last_index(Global.CurSchema.CurrentLuckyItem.Title.Caption);
                if (Global.CurSchema.CurrentLuckyItem.LuckyCount > cnt)
                {
                    nextLI = Global.CurSchema.CurrentLuckyItem;
                }
            }

            if (nextLI == null)
            {
                // Iterates over a snapshot of LuckyItems rather than the live list.
                var copyList = new List<LuckyItem>();
                copyList.AddRange(Global.CurSchema.LuckyItems);
                foreach (LuckyItem li in copyList)
                {
                    int cnt = BLL.Goal.get_last_index(li.Title.Caption);
                    // An item whose stored count has reached LuckyCount and is still Done is
                    // promoted to DoneComfirm and confirmed in the goal store before it is tested
                    // as a candidate.
                    if (li.LuckyCount == cnt && li.Status == LuckyRunStatus.Done)
                    {
                        li.Status = LuckyRunStatus.DoneComfirm;
                        BLL.Goal.confirm(li.Title.Caption);
                    }
                    // cnt == 0 makes an item with nothing stored eligible even when its LuckyCount
                    // is 0. Example: LuckyCount 10 with 4 stored picks the item; LuckyCount 10
                    // with 10 stored skips it.
                    if (li.LuckyCount > cnt || cnt == 0)
                    {
                        nextLI = li;
                        break;
                    }

                }
            }
            if (nextLI == null)
            {
                MessageBox.Show("所有轮次都已完成");
                return false;
            }
            else
            {
                Obremex.CommonLib.App.Log.OutputInfo(nextLI.Title.Caption);
                nextLI.CountCurLuckyCount();
                bool isReady = true;
                // Queries this item's goals in Name status, passing CurLuckyCount; if the number
                // returned differs from CurLuckyCount, prepare_goals has to run.
                var preparedGoals = BLL.Goal.query(nextLI.Number, Model.Goal.get_list_status(Const.GoalStatus.Name), nextLI.CurLuckyCount);
                Obremex.CommonLib.App.Log.OutputDebug("prepare_goals"+preparedGoals.Count);
                Obremex.CommonLib.App.Log.OutputDebug("nextLI.CurLuckyCount" + nextLI.CurLuckyCount);
                if (preparedGoals.Count!= nextLI.CurLuckyCount)
                {
                    if (Global.CurSchema.prepare_goals())
                    {
                        isReady = true;
                    }
                    else
                    {
                        string msg = "";
                        // When more winners are wanted than RunNameNoGoalCount, the message gives
                        // the item caption, both counts and the unit. Otherwise the setup is
                        // reported as wrong and BLL.Goal.clear runs.
                        if (nextLI.CurLuckyCount > NameManager.RunNameNoGoalCount)
                        {
                            msg = string.Format("“{0}”需要抽取{1}{2}，未中签的名单为{3}{2}，并且“{0}”设定为不允许重复抽中，无法继续抽取。\n\n解决：请增加名单或减少中签数量。",
                             nextLI.Title.Caption,
                             nextLI.CurLuckyCount,
                             Global.CurSchema.LuckyItemUnit,
                             NameManager.RunNameNoGoalCount
                             );
                        }
                        else
                        {
                            msg = "表格设计或摇号范围有误，请重新设定";
                            BLL.Goal.clear();
                        }
                        MessageBox.Show(msg);
                        isReady = false;
                    }
                }
                
                if(isReady == true)
                {
                    Global.CurSchema.CurrentLuckyItem = nextLI;
                    // For Once and Always show types, an item with DidCount 0 goes straight to
                    // Begun. An item already drawn from, and every item of any other show type,
                    // goes to Prepare with its show names generated in advance.
                    if(Global.CurSchema.CurrentLuckyItem.LIShowType== LIShowType.Once ||
                        Global.CurSchema.CurrentLuckyItem.LIShowType== LIShowType.Always)
                    {
                        if (Global.CurSchema.CurrentLuckyItem.DidCount == 0)
                        {
                            Global.CurSchema.CurrentLuckyItem.Status = LuckyRunStatus.Begun;
                        }
                        else
                        {
                            Global.CurSchema.CurrentLuckyItem.Status = LuckyRunStatus.Prepare;
                            Global.CurSchema.CurrentLuckyItem.pre_generate_show_names();
                        }
                    }
                    else
                    {
                        Global.CurSchema.CurrentLuckyItem.Status = LuckyRunStatus.Prepare;
                        Global.CurSchema.CurrentLuckyItem.pre_generate_show_names();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Starts a fresh session. Results is cleared before the file is deleted and rewritten, so
        /// result.cache then holds empty results with the current lucky items; the schema then
        /// begins with no cache.
        /// </summary>
        public bool BeginLucky()
        {
            Results.Clear();
            string result_cache = string.Format("{0}\\result.cache", Application.StartupPath);
            if (File.Exists(result_cache))
            {
                File.Delete(result_cache);
            }
            update_cache();
            return Global.CurSchema.BeginLucky(null);
        }
        /// <summary>
        /// A cache is over when every lucky item in it has a result with the same Number and every
        /// such result has a matching LuckyItem.DidCount. An item with no result, or any mismatched
        /// DidCount, returns false. A cache with no lucky items is over, and either list being null
        /// throws in foreach.
        /// </summary>
        public bool CacheIsOver(Cache cache)
        {
            foreach (LuckyItem li in cache.LuckyItems)
            {
                bool found = false;
                foreach (LuckyResult result in cache.Results)
                {
                    if (li.Number == result.LuckyItem.Number)
                    {
                        found = true;
                        if (li.DidCount != result.LuckyItem.DidCount)
                        {
                            return false;
                        }
                    }
                }
                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when the current item is the last entry in LuckyItems or is not in the list
        /// at all; with no current item, it returns true only for an empty list. Example: with
        /// items A, B, C and current B, the loop reaches C with found set and returns false; with
        /// current C it returns true.
        /// </summary>
        public bool IsOver()
        {
            if (Global.CurSchema.CurrentLuckyItem == null)
            {
                return Global.CurSchema.LuckyItems.Count == 0;
            }
            bool found = false;
            foreach (LuckyItem li in Global.CurSchema.LuckyItems)
            {
                if (found)
                {
                    return false;
                }
                if (li.Number == Global.CurSchema.CurrentLuckyItem.Number)
                {
                    found = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes Results and the global LuckyItems together as UTF-8 JSON into result.cache under
        /// the startup path; load_cache reads the same Cache shape back.
        /// </summary>
        private void update_cache()
        {
            Cache cache = new Cache();
            cache.Results = this.Results;
            cache.LuckyItems = Global.CurSchema.LuckyItems;
            string json = JsonConvert.SerializeObject(cache);
            Obremex.CommonLib.IO.File.WriteFileContent(string.Format("{0}\\result.cache", Application.StartupPath), json, Encoding.GetEncoding("utf-8"), false);
        }

        /// <summary>
        /// Folds a new result into Results: searching from the end, the first result with the same
        /// lucky item Number receives the new winners through AddLuckyNames; otherwise the result
        /// is appended. The cache is then rewritten, and one log line per incoming winner, with
        /// caption and ShowNumber, is batched. Always returns true.
        /// </summary>
        public bool GenerateResult(LuckyResult result)
        {
            var existed = false;
            for (var i = Results.Count - 1; i >= 0; i--)
            {
                var oldResult = Results[i];
                if (oldResult.LuckyItem.Number == result.LuckyItem.Number)
                {
                    existed = true;
                    oldResult.AddLuckyNames(result.LuckyMans);
                    break;
                }
            }
            if (!existed)
            {
                Results.Add(result);
            }

 
            update_cache();

            List<string> contents = new List<string>();
            foreach (Model.Goal man in result.LuckyMans)
            {
                string content = string.Format("{0} 抽中: {1}", result.LuckyItem.Title.Caption, man.ShowNumber);
                contents.Add(content);
            }
            Obremex.LuckyDraw.BLL.Log.batch_add(LogType.Result, contents);

            return true;
        }

        /// <summary>
        /// Rewrites the cache from the current Results, then resets the schema's result, passing
        /// true.
        /// </summary>
        public bool CancelResult(LuckyItem li, List<Model.Goal> mans)
        {
            update_cache();
            Global.CurSchema.ResetResult(true);
            return true;
        }

        /// <summary>
        /// Adds each name through LuckyName.add in order and stops at the first failure with false;
        /// names added before that stay added. An empty list returns true.
        /// </summary>
        public bool SaveNames(List<Number> names)
        {
            foreach(var n in names)
            {
                if(!LuckyName.add(n))
                {
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// Columns come from the extend column names up to the first empty name. Column 0 gets a
        /// running index from 1, and columns 1 to 10 take Col1 to Col10, filled only as far as the
        /// columns exist; with 3 named columns a row holds the index, Col1 and Col2. A .xlsx path
        /// is saved in the 2007 format and any other extension in the 2003 format.
        /// </summary>
        public bool SaveNumbersForFile(string filepath, List<Number> names)
        {
            var dt = new DataTable();
            foreach (ExtendColumn extendColumn in Global.CurSchema.ColumnHeaders.ExtendColumns)
            {
                if (String.IsNullOrEmpty(extendColumn.Name))
                {
                    break;
                }
                dt.Columns.Add(extendColumn.Name);
            }
            var colCnt = dt.Columns.Count;
            var indexSeq = 1;
            foreach (Number number in names)
            {
                DataRow newRow = dt.NewRow();
                if (colCnt > 0) newRow[0] = indexSeq.ToString();
                if (colCnt > 1) newRow[1] = number.Col1;
                if (colCnt > 2) newRow[2] = number.Col2;
                if (colCnt > 3) newRow[3] = number.Col3;
                if (colCnt > 4) newRow[4] = number.Col4;
                if (colCnt > 5) newRow[5] = number.Col5;
                if (colCnt > 6) newRow[6] = number.Col6;
                if (colCnt > 7) newRow[7] = number.Col7;
                if (colCnt > 8) newRow[8] = number.Col8;
                if (colCnt > 9) newRow[9] = number.Col9;
                if (colCnt > 10) newRow[10] = number.Col10;

                dt.Rows.Add(newRow);
                indexSeq++;
            }
            var ext = Obremex.CommonLib.IO.Path.getExtName(filepath);
            if (ext == ".xlsx")
            {
                return Obremex.CommonLib.Util.ExcelIOHelper.Instance.Save07File(filepath, dt, 0);
            }
            else
            {
                return Obremex.CommonLib.Util.ExcelIOHelper.Instance.Save03File(filepath, dt, 0);
            }
        }

        /// <summary>
        /// Has no index column. Only the first ColumnHeaderCount extend columns whose DataFrom
        /// starts with {Name: become columns, and they take Col1 onward in order. Example: if only
        /// columns 2 and 4 qualify, the table has two columns, filled from Col1 and Col2 rather
        /// than from the columns' own positions.
        /// </summary>
        public bool SaveNamesForFile(string filepath, List<Number> names)
        {
            var dt = new DataTable();
            for (int i = 0; i < Global.CurSchema.ColumnHeaderCount; i++)
            {
                var extendColumn = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                if (!extendColumn.DataFrom.StartsWith("{Name:"))
                {
                    continue;
                }
                dt.Columns.Add(extendColumn.Name);
            }
            int colCnt = dt.Columns.Count;
            foreach (Number number in names)
            {
                DataRow newRow = dt.NewRow();
                if (colCnt > 0) newRow[0] = number.Col1;
                if (colCnt > 1) newRow[1] = number.Col2;
                if (colCnt > 2) newRow[2] = number.Col3;
                if (colCnt > 3) newRow[3] = number.Col4;
                if (colCnt > 4) newRow[4] = number.Col5;
                if (colCnt > 5) newRow[5] = number.Col6;
                if (colCnt > 6) newRow[6] = number.Col7;
                if (colCnt > 7) newRow[7] = number.Col8;
                if (colCnt > 8) newRow[8] = number.Col9;
                if (colCnt > 9) newRow[9] = number.Col10;

                dt.Rows.Add(newRow);
            }
            var ext = Obremex.CommonLib.IO.Path.getExtName(filepath);
            if (ext == ".xlsx")
            {
                return Obremex.CommonLib.Util.ExcelIOHelper.Instance.Save07File(filepath, dt, 0);
            }
            else
            {
                return Obremex.CommonLib.Util.ExcelIOHelper.Instance.Save03File(filepath, dt, 0);
            }
        }
    }

    /// <summary>
    /// Shape of result.cache, written by update_cache and read back by load_cache through Json.NET.
    /// </summary>
    public class Cache
    {
        public List<LuckyResult> Results { get; set; }
        public List<LuckyItem> LuckyItems { get; set; }
        public Cache()
        {
        }

    }
}
