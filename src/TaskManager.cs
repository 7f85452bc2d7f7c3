/*
 * Runs result saving and cache writing on one background worker. LaunchTask starts a single-thread
 * MultiThreadManager loop that calls execute_task with the main form, and other code picks the job
 * by setting Action, as call_update_cache does. SaveResult drains queued LuckyResult batches from
 * results and stores their winners and log lines through the BLL layer. It then adds them to
 * SchemaManager's in-memory results, resets the current schema's result and rewrites the
 * result.cache file in the startup folder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obremex.CommonLib.App;
using Obremex.CommonLib.Model;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.BLL;
using Newtonsoft.Json;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    public enum TaskAction
    {
        None,
        SaveResult,
UpdateCache    }

    public class CancelEntity
    {
        public LuckyItem li;
        public List<string> mans;
    }
    public class TaskManager
    {
        protected static TaskManager _Instance = null;
        public static TaskManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new TaskManager();
                }
                return _Instance;
            }
        }

        public TaskManager()
        {
        }

        MultiThreadManager mtmExecute = new MultiThreadManager();

        public bool EnableRunTask{set;get;}


       /// <summary>
       /// Guards results; SaveResult takes its batch only while holding it.
       /// </summary>
       public object lock_list=new object();
       public SmartCache<LuckyResult> results = new SmartCache<LuckyResult>();
       public SmartCache<CancelEntity> cancels = new SmartCache<CancelEntity>();

        // A request set while a pass runs is noted, so the pass's reset leaves it for the next pass.
        object lock_action = new object();
        TaskAction _action;
        bool _isSetAgain;
        public TaskAction Action { get { return _action; } set { lock (lock_action) { _action = value; _isSetAgain = true; } } }

        public void LaunchTask(MainForm param)
        {
            this.EnableRunTask = true;

            // The worker is added only when none exists, so repeated calls do not add a second
            // one.
            if (mtmExecute.GetThreadCount() == 0)
            {
                var sleep = Obremex.CommonLib.App.Global.config.getValue("Sleep");

                int sleepTimeout = string.IsNullOrEmpty(sleep) ? 10000 : int.Parse(sleep);
                sleepTimeout = 1;

                mtmExecute.UseSingleThread = true;
                mtmExecute.ChangeSleepTimeOut(sleepTimeout);
                mtmExecute.AddThread(new ExecuteCallbackFunction(execute_task), param);

                mtmExecute.Start();
            }
        }

        /// <summary>
        /// Action is one-shot: it is reset to None after the pass that ran it, so each request runs
        /// once; a request set while the pass ran stays for the next pass.
        /// </summary>
        public bool execute_task(object param)
        {
            // Once stop has cleared EnableRunTask, a pass does nothing and returns false, leaving
            // Action untouched.
            if (!this.EnableRunTask)
            {
                return false;
            }

            TaskAction action;
            // Reading Action and clearing the flag together means only a set made after this point
            // counts as a new request.
            lock (lock_action) { action = _action; _isSetAgain = false; }
            switch (action)
            {
                case TaskAction.SaveResult:
                    {
                        this.SaveResult();
                    }
                    break;
                case TaskAction.UpdateCache:
                    {
                        this.update_cache();
                    }
                    break;
                case TaskAction.None:
                    break;
                default: break;
            }
            // Setting the same action again during its own pass also survives: a second
            // UpdateCache request made while update_cache runs makes it run once more.
            lock (lock_action) { if (!_isSetAgain) { _action = TaskAction.None; } }
            return true;
        }

        public void stop()
        {
            mtmExecute.RemoveAllThread();
            this.EnableRunTask = false;
            mtmExecute.Stop();
        }

        public void call_update_cache()
        {
            TaskManager.Instance.Action = TaskAction.UpdateCache;
        }

        public bool isSaveResult { get; set; }
        /// <summary>
        /// Writes the schema's results and current LuckyItems as JSON to result.cache in the
        /// startup folder, encoded as UTF-8. Any exception is logged and swallowed, so a failed
        /// write does not end the worker pass.
        /// </summary>
        void update_cache()
        {
            try
            {
                var str = JsonConvert.SerializeObject(new Cache { Results = SchemaManager.Instance.Results, LuckyItems = SchemaManager.Instance.CurrentSchema.LuckyItems });
                File.WriteFileContent(string.Format("{0}\\result.cache", System.Windows.Forms.Application.StartupPath), str, Encoding.GetEncoding("utf-8"),false);

            }
            catch (Exception e)
            {
                Obremex.CommonLib.App.Log.OutputException(e);
            }
        }
        bool SaveResult()
        {
            List<LuckyResult> data = new List<LuckyResult>();
            lock (lock_list)
            {
                data = results.Dequeue(10);
            }


            // Each batch's winners are stored first, and the batch then joins
            // SchemaManager.Results before update_cache runs, so the cache file written at the end
            // includes it.
            foreach (var item in data)
            {
                BLL.Goal.batch_add(item.LuckyMans);
            }

            //写结果到内存中。
            SchemaManager.Instance.Results.AddRange(data);

            //重置结果。
            Global.CurSchema.ResetResult(true);

            List<string> logs = new List<string>();

            // One log line per winner, giving the item caption and the winner's ShowNumber.
            foreach (var item in data)
            {
                foreach (Model.Goal g in item.LuckyMans)
                {
                    var str = string.Format("{0} 抽中: {1}", item.LuckyItem.Title.Caption, g.ShowNumber);

                    logs.Add(str);
                }
            }

            BLL.Log.batch_add(Model.LogType.Result, logs);

            //写到缓存文件中去。
            update_cache();

            // isSaveResult is cleared here even when the batch was empty.
            this.isSaveResult = false;

            return true;
        }
    }
}
