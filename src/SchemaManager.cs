/*
 * Coordinates a lottery run around one loaded Schema, reached through a lazily created singleton.
 * ReLoad reads the schema XML and then load_cache replays result.cache. BeginLucky starts over
 * with an empty cache, and Next chooses the round to draw and readies its candidates.
 * GenerateResult merges each draw into Results and rewrites the cache. LaunchTask starts a single
 * worker that calls execute_task repeatedly to lay out, regenerate names and signal the controller
 * window, and stop ends it. SaveNumbersForFile and SaveNamesForFile export name lists to Excel or
 * text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Newtonsoft.Json;
using Obremex.LuckyDraw.Schema;
using Obremex.LuckyDraw.BLL;


using Obremex.CommonLib.Model;
using Obremex.CommonLib.App;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.Draw;
using Obremex.LuckyDraw.UI;
using Obremex.CommonLib.IO;
using Obremex.CommonLib.Util;
using Log = Obremex.CommonLib.App.Log;
using Goal = Obremex.LuckyDraw.BLL.Goal;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// With OptIn, only members marked JsonProperty are serialized: Results, CurrentSchema and
    /// IsShowResult.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SchemaManager
    {
        /// <summary>
        /// Created on the first read of Instance. The public constructor still allows separate
        /// instances.
        /// </summary>
        protected static SchemaManager _Instance;

        public int RunTick;

        public static SchemaManager Instance
        {
            get
            {
                if (_Instance == null) { _Instance = new SchemaManager(); }
                return _Instance;
            }
        }

        /// <summary>
        /// Starts in full-screen mode with an empty Results list, a fresh NewResultScene and a tip
        /// font of size 10.
        /// </summary>
        public SchemaManager()
        {
            IsFullScreen = true;
            Results = new List<LuckyResult>();
            NewResultScene = new NewResultScene();
            DebugInfo = "";
            lfTip.Size = 10;
            lfTip.Family = "微软雅黑";
        }

        public string DebugInfo { set; get; }

        [JsonProperty]
        public List<LuckyResult> Results { set; get; }

        private Object _lockResult = new Object();
        /// <summary>
        /// True once Results holds at least one entry, for example after the first GenerateResult.
        /// </summary>
        public bool HasResult
        {
            get
            {
                bool hasResult = false;
                lock (_lockResult)
                {
                    hasResult = Results.Count > 0;
                }
                return hasResult;
            }
        }

        /// <summary>
        /// Checked at the start of every execute_task pass; false makes the pass return false
        /// without doing any work.
        /// </summary>
        public bool EnableRunTask { set; get; }

        public LuckyFont lfTip = new LuckyFont();

        Obremex.CommonLib.App.MultiThreadManager mtmExecute = new Obremex.CommonLib.App.MultiThreadManager();
        /// <summary>
        /// 当前摇号方案
        /// </summary>
        [JsonProperty]
        public Obremex.LuckyDraw.Schema.Schema CurrentSchema { set; get; }

        /// <summary>
        /// 是否采用屏幕分辨率
        /// </summary>
        public bool IsFullScreen { set; get; }

        /// <summary>
        /// 展示区域
        /// 适应屏幕分辨率的结果
        /// </summary>
        public RectangleF Bounds { set; get; }

        /// <summary>
        /// Always sets EnableRunTask, but adds and starts a worker only when mtmExecute reports no
        /// threads, so a second call while running just re-enables the flag. A non-numeric Sleep
        /// setting makes int.Parse throw before the task starts.
        /// </summary>
        public void LaunchTask(Control control)
        {
            EnableRunTask = true;
            if (mtmExecute.GetThreadCount() == 0)
            {
                string configValue = Obremex.CommonLib.App.Global.config.getValue("Sleep");
                int nTimeOut = string.IsNullOrEmpty(configValue) ? 10000 : int.Parse(configValue);
                nTimeOut = 1;
                
                mtmExecute.UseSingleThread = true;
                mtmExecute.ChangeSleepTimeOut(nTimeOut);
                
                mtmExecute.AddThread(execute_task, control, 1, null, null);
                
                mtmExecute.Start();
            }
        }

        /// <summary>
        /// One pass of the worker: layout is recomputed from the current canvas size, so a resize
        /// takes effect on the next pass. It then regenerates names for the current item, sends
        /// message 1025 to the controller's handle and sleeps. An exception is logged and true is
        /// returned, the same value as a successful pass.
        /// </summary>
        public bool execute_task(object param)
        {
            try
            {
                if (!EnableRunTask) { return false; }
                string configValue = Obremex.CommonLib.App.Global.config.getValue("ShowSleep");
                int nSleepTimeOut = 1;
                // TryParse leaves 0 when ShowSleep is missing or not a number, and 0 is raised to
                // 1. For example "abc" sleeps 1 ms, while "50" sleeps 50 ms.
                int.TryParse(configValue, out nSleepTimeOut);
                if (nSleepTimeOut == 0) { nSleepTimeOut = 1; }

                int nWidth = UI.Manager.Instance.GetCanvasCopy().Width;
                int nHeight = UI.Manager.Instance.GetCanvasCopy().Height;
                CurrentSchema.CountLayout(nWidth, nHeight);


                if (CurrentSchema.CurrentLuckyItem != null)
                {
                    CurrentSchema.CurrentLuckyItem.generateNames();
                }
                else
                {
                    // A missing current item is only reported to the debug queue; the message to
                    // the controller is still sent.
                    Global.Instance.mqDebug.Enqueue("CurrentSchema.CurrentLuckyItem", string.Format("CurrentSchema.CurrentLuckyItem is null"));
                
                }
                LotteryLib.WinAPI.SendMessage(UI.Manager.Instance.Controller.Handler, 1025, 0, 0);
                 
                System.Threading.Thread.Sleep(nSleepTimeOut);

                return true;
            }
            catch (Exception ex)
            {
                Log.OutputInfo("任务执行异常");
                Log.OutputException(ex);
                return true;
            }
        }

        /// <summary>
        /// Does nothing until a schema has been loaded; otherwise it forwards to the schema's
        /// clear_resource.
        /// </summary>
        public void clear_resource()
        {
            if (Instance.CurrentSchema != null)
            {
                CurrentSchema.clear_resource();
            }
        }

        /// <summary>
        /// Threads are removed before the flag is cleared, and clearing it makes any later
        /// execute_task call return false immediately.
        /// </summary>
        public void stop()
        {
            this.mtmExecute.RemoveAllThread();
            EnableRunTask = false;
            this.mtmExecute.Stop();
        }

        [JsonProperty]
        public bool IsShowResult { get; set; }

        /// <summary>
        /// Not marked JsonProperty, so it is left out of serialization.
        /// </summary>
        public NewResultScene NewResultScene{get;set;}

        /// <summary>
        /// 从缓存中加载数据
        /// </summary>
        public void load_cache()
        {
            try
            {
                string path = string.Format("{0}\\result.cache", Application.StartupPath);
                if (System.IO.File.Exists(path))
                {
                    string content = File.readEntireFileContent(path);
                    Cache cache = JsonConvert.DeserializeObject<Cache>(content);
                    CurrentSchema.BeginLucky(cache);
                }
            }
            catch (Exception ex)
            {
                Log.OutputException(ex);
            }
        }

        /// <summary>
        /// 在系统运行起来的过程中，再次用指定的方案进行重载
        /// </summary>
        public void ReLoad(string SchemaName = "系统默认.xml")
        {
            NameManager.Reload();
            string fp = string.Format("{0}\\Schema\\{1}", Application.StartupPath, SchemaName);
            if (!System.IO.File.Exists(fp))
            {
                string sample = string.Format("{0}\\Schema\\{1}", Application.StartupPath, "Sample.xml");
                
                if (System.IO.File.Exists(sample))
                {
                    System.IO.File.Copy(sample, fp, true);
                }
            }
            CurrentSchema = Obremex.LuckyDraw.Schema.Schema.LoadFromXml(fp);
            if(CurrentSchema==null)
            {
                MessageBox.Show(SchemaName + "方案读取错误，请重新安装软件");
                return;
            }
            CurrentSchema.Name = SchemaName;
            CurrentSchema.Number = SchemaName;
            load_cache();
        }



        /// <summary>
        /// With no current item, the result is true only if any items exist. Otherwise an item
        /// counts when it is in Plan, Running or Stop and has fewer Luckys than LuckyCount. For
        /// example, Stop with LuckyCount 5 and 3 Luckys gives true, while an Over item never
        /// counts.
        /// </summary>
        public bool HasNextLuckyItem()
        {
            if (CurrentSchema.CurrentLuckyItem == null) { return CurrentSchema.LuckyItems.Count > 0; }
            foreach (LuckyItem item in CurrentSchema.LuckyItems)
            {
                if (item.Status == LuckyRunStatus.Plan||item.Status==LuckyRunStatus.Running|| item.Status == LuckyRunStatus.Stop)
                {
                    if (item.LuckyCount > item.Luckys.Count)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The current item is kept while its LuckyCount exceeds the last index Goal records for
        /// its caption. Otherwise items are scanned in order: each stopped item whose count is met
        /// becomes Over and is confirmed, and the first item with LuckyCount above its last index,
        /// or with last index 0, is chosen. For example, LuckyCount 10 with last index 4 is chosen.
        /// </summary>
        public bool Next()
        {
            LuckyItem nextLI = null;

            Log.OutputDebug("Next-->");
            //原来上一个中的没有满足中签数量
            if (Global.CurSchema.CurrentLuckyItem != null)
            {
                int last_index = Goal.get_last_index(Global.CurSchema.CurrentLuckyItem.Title.Caption);
                if (Global.CurSchema.CurrentLuckyItem.LuckyCount > last_index)
                { nextLI = Global.CurSchema.CurrentLuckyItem; }
            }

            
            if (nextLI == null)
            {
                List<LuckyItem> list = new List<LuckyItem>();
                // The loop runs over a copy, so changes to LuckyItems during it cannot break
                // enumeration.
                list.AddRange(Global.CurSchema.LuckyItems);
                foreach (LuckyItem item in list)
                {
                    int last_index = Goal.get_last_index(item.Title.Caption);
                    if(item.LuckyCount==last_index&&item.Status==LuckyRunStatus.Stop)
                    {
                        item.Status = Model.LuckyRunStatus.Over;
                        Goal.confirm(item.Title.Caption);
                    }

                    //按照正常情况，当前0，中签数大于0,因此可以继续
                    //可是如果某些原因被结束了
                    //此处处理掉
                    if (item.LuckyCount > last_index || last_index == 0)
                    { nextLI = item; break; }
                }
            }

            // This is the only false return; a failed candidate preparation still returns true but
            // leaves CurrentLuckyItem unchanged.
            if (nextLI == null) 
            {
                MessageBox.Show("所有轮次都已完成");
                return false; 
            }
            Log.OutputInfo(nextLI.Title.Caption);
            nextLI.CountCurLuckyCount();

            bool btn_success = true;
            {
                // Fetches up to CurLuckyCount goals for the item in Name status. Any count
                // mismatch asks the schema to regenerate all candidates.
                List<Model.Goal> prepare_goals = Goal.query(nextLI.Number, Model.Goal.get_list_status(Const.GoalStatus.Name),nextLI.CurLuckyCount);
                Log.OutputDebug("prepare_goals"+prepare_goals.Count.ToString());
                Log.OutputDebug("nextLI.CurLuckyCount"+nextLI.CurLuckyCount.ToString());
                //当亲可用备选人数与应该摇号的人数不符时
                //需要重新生成备选名单
                if (prepare_goals.Count != nextLI.CurLuckyCount)
                {
                    if(Global.CurSchema.prepare_goals())
                    {
                        btn_success = true;
                    }
                    else
                    {
                        string Tip = "";
                        // For example, needing 20 when only 12 names have no goal yet gives the
                        // first tip with 20 and 12. Otherwise the generic tip is shown and Goal
                        // data is cleared.
                        if(nextLI.CurLuckyCount>NameManager.RunNameNoGoalCount)
                        {
                            Tip = string.Format("“{0}”需要抽取{1}{2}，未中签的名单为{3}{2}，并且“{0}”设定为不允许重复抽中，无法继续抽取。\n\n解决：请增加名单或减少中签数量。", nextLI.Title.Caption,nextLI.CurLuckyCount, Global.CurSchema.LuckyItemUnit,NameManager.RunNameNoGoalCount);
                        }
                        else
                        {
                            Tip = "表格设计或摇号范围有误，请重新设定";
                            Goal.clear();
                        }
                        
                        MessageBox.Show(Tip);
                        btn_success = false;
                    }
                   
                }
            }

            if (btn_success)
            {
                Global.CurSchema.CurrentLuckyItem = nextLI;
                // A Once-type item that has not been drawn yet waits in Plan with no pre-generated
                // names; every other item goes to Running with its show names prepared.
                if (Global.CurSchema.CurrentLuckyItem.LIShowType == LIShowType.Once && Global.CurSchema.CurrentLuckyItem.DidCount == 0)
                { 
                    Global.CurSchema.CurrentLuckyItem.Status = LuckyRunStatus.Plan;
                }
                else
                {
                    Global.CurSchema.CurrentLuckyItem.Status = LuckyRunStatus.Running;
                    Global.CurSchema.CurrentLuckyItem.pre_generate_show_names();
                }
            }

            return true;
        }

        /// <summary>
        /// Empties Results, deletes result.cache and writes a fresh cache holding no results and
        /// the current items. It then starts the schema with no cache to replay.
        /// </summary>
        public bool BeginLucky()
        {
            Instance.Results.Clear();
            string cachefp = string.Format("{0}\\result.cache", Application.StartupPath);
            if (System.IO.File.Exists(cachefp)) { System.IO.File.Delete(cachefp); }
            update_cache();
            return CurrentSchema.BeginLucky(null);
        }

        /// <summary>
        /// True when every cached item has at least one result with the same Number and every such
        /// result carries the item's DidCount. An item with no result, or a DidCount of 2 against a
        /// result holding 1, gives false. An empty item list gives true.
        /// </summary>
        public bool CacheIsOver(Cache cache)
        {
            foreach (LuckyItem item in cache.LuckyItems)
            {
                bool found = false;
                foreach (LuckyResult result in cache.Results)
                {
                    if (item.Number == result.LuckyItem.Number)
                    {
                        found = true;
                        if (item.DidCount != result.LuckyItem.DidCount)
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
        /// True when the current item is the last entry in LuckyItems, matched by Number, or is not
        /// in the list at all. For items A, B, C, a current B gives false and a current C gives
        /// true.
        /// </summary>
        public bool IsOver()
        {
            if (CurrentSchema.CurrentLuckyItem == null) { return CurrentSchema.LuckyItems.Count == 0; }
            bool foundCurrent = false;
            foreach (LuckyItem item in CurrentSchema.LuckyItems)
            {
                if (foundCurrent) { return false; }
                if (item.Number == CurrentSchema.CurrentLuckyItem.Number) { foundCurrent = true; }
            }

            return true;
        }

        /// <summary>
        /// Writes Results and CurrentSchema.LuckyItems as JSON in UTF-8 to result.cache, the file
        /// load_cache reads back.
        /// </summary>
        private void update_cache()
        {
            Cache cache = new Cache();
            cache.Results = Results;
            cache.LuckyItems = CurrentSchema.LuckyItems;
            string json_content = JsonConvert.SerializeObject(cache);
            Obremex.CommonLib.IO.File.WriteFileContent(string.Format("{0}\\result.cache", Application.StartupPath), json_content, System.Text.Encoding.GetEncoding("utf-8"), false);
        }

        /// <summary>
        /// Searches Results from newest to oldest for an entry for the same LuckyItem Number and
        /// merges the new names into it; otherwise the result is appended. The cache is rewritten,
        /// then one log line per drawn goal, with caption and ShowNumber, is added in a single
        /// batch. Always returns true.
        /// </summary>
        public bool GenerateResult(LuckyResult result)
        {

            bool found = false;
            for(int i=Instance.Results.Count-1;i>=0;i--)
            {
                LuckyResult one = Instance.Results[i];
                if (one.LuckyItem.Number== result.LuckyItem.Number)
                {
                    found = true;
                    one.AddLuckyNames(result.LuckyMans);
                    break;
                }
            }
            if(!found)
            {
                Instance.Results.Add(result);
            }
            update_cache();



            List<string> log = new List<string>();
            foreach (Model.Goal lucky in result.LuckyMans)
            {
                string s = string.Format("{0} 抽中: {1}", result.LuckyItem.Title.Caption,lucky.ShowNumber);
                log.Add(s);
            }

            Obremex.LuckyDraw.BLL.Log.batch_add(LogType.Result, log);

            return true;
        }

        /// <summary>
        /// Rewrites the cache from the current Results, then has the schema reset its result with
        /// true. Always returns true.
        /// </summary>
        public bool CancelResult(LuckyItem li,List<Model.Goal> mans)
        {
            update_cache();
            Global.CurSchema.ResetResult(true);
            
            return true;
        }

        /// <summary>
        /// Stops at the first name LuckyName.add rejects and returns false; names added before it
        /// remain. An empty list returns true.
        /// </summary>
        public bool SaveNames(List<Model.Number> names)
        {
            foreach (Model.Number number in names)
            {
                if (!LuckyName.add(number))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Columns come from ExtendColumns in order, up to the first one with an empty name. The
        /// first column gets a 1-based row number and the next ten get Col1 through Col10. With
        /// three columns, a row holds 1, Col1, Col2. Any column past the eleventh stays empty.
        /// </summary>
        public bool SaveNumbersForFile(string filepath, List<Model.Number> names)
        {
            System.Data.DataTable table = new System.Data.DataTable();
            foreach (ExtendColumn col in CurrentSchema.ColumnHeaders.ExtendColumns)
            {
                if (string.IsNullOrEmpty(col.Name))
                {
                    break;
                }
                table.Columns.Add(col.Name);
            }
            int count = table.Columns.Count;
            int n_NameId = 1;
            foreach (Number name in names)
            {
                System.Data.DataRow dr = table.NewRow();
                if (count > 0) { dr[0] = n_NameId.ToString(); }
                if (count > 1) { dr[1] = name.Col1; }
                if (count > 2) { dr[2] = name.Col2; }
                if (count > 3) { dr[3] = name.Col3; }
                if (count > 4) { dr[4] = name.Col4; }
                if (count > 5) { dr[5] = name.Col5; }
                if (count > 6) { dr[6] = name.Col6; }
                if (count > 7) { dr[7] = name.Col7; }
                if (count > 8) { dr[8] = name.Col8; }
                if (count > 9) { dr[9] = name.Col9; }
                if (count > 10) { dr[10] = name.Col10; }

                table.Rows.Add(dr);
                n_NameId ++;
            }

            // Only an extension of exactly ".xlsx" uses the 2007 format; anything else is written
            // in the 2003 format.
            if (Path.getExtName(filepath) == ".xlsx")
            {
                return ExcelIOHelper.Instance.Save07File(filepath, table, 0);
            }
            else
            {
                return ExcelIOHelper.Instance.Save03File(filepath, table, 0);
            }
        }

        /// <summary>
        /// One column per shown column whose DataFrom starts with "{Name:", filled from the name's
        /// column that DataFrom names, e.g. a column "{Name:Col3:Random}" takes Col3. A .txt file
        /// holds the same table as lines of tab-separated cells, the header line first.
        /// </summary>
        public bool SaveNamesForFile(string filepath, List<Model.Number> names)
        {
            System.Data.DataTable table = new System.Data.DataTable();
            List<string> headers = new List<string>();
            List<int> nameCols = new List<int>();
            for (int i = 0; i < CurrentSchema.ColumnHeaders.ExtendColumns.Count; i++)
            {
                ExtendColumn col = CurrentSchema.ColumnHeaders.ExtendColumns[i];
                if (col.IsShow && col.DataFrom.StartsWith("{Name:"))
                {
                    table.Columns.Add(col.Name);
                    headers.Add(col.Name);
                    nameCols.Add(col.getFromNameCol(i));
                }
            }

            foreach (Number name in names)
            {
                System.Data.DataRow dr = table.NewRow();
                string[] values = { "", name.Col1, name.Col2, name.Col3, name.Col4, name.Col5, name.Col6, name.Col7, name.Col8, name.Col9, name.Col10 };
                for (int k = 0; k < nameCols.Count; k++)
                {
                    // values puts Col1 at index 1, so a source index of 0 or above 10 produces an
                    // empty cell.
                    dr[k] = nameCols[k] <= 10 ? values[nameCols[k]] : "";
                }

                table.Rows.Add(dr);
            }

            if (Path.getExtName(filepath) == ".txt")
            {
                List<string> lines = new List<string>();
                foreach (System.Data.DataRow dr in table.Rows)
                {
                    lines.Add(string.Join("\t", dr.ItemArray));
                }
                // The header line is inserted after the rows are built, so it ends up first in the
                // file.
                lines.Insert(0, string.Join("\t", headers));
                // Every line, including the last, ends with CRLF.
                return File.WriteFileContent(filepath, string.Join("\r\n", lines) + "\r\n");
            }
            if (Path.getExtName(filepath) == ".xlsx")
            {
                return ExcelIOHelper.Instance.Save07File(filepath, table, 0);
            }
            else
            {
                return ExcelIOHelper.Instance.Save03File(filepath, table, 0);
            }
        }


    }

    /// <summary>
    /// Shape of the JSON in result.cache. load_cache passes it to the schema's BeginLucky, and
    /// CacheIsOver compares its Results against its LuckyItems.
    /// </summary>
    public class Cache
    {
        public List<LuckyResult> Results { set; get; }
        public List<LuckyItem> LuckyItems{set;get;}
    }
}
