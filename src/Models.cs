/*
 * Supports a prize draw with a round-picker dialog, plain data holders, two background job
 * managers, GDI point helpers and the UI manager hookup. PrintManager and TaskManager are each
 * reached through a shared Instance that is created on first read. Callers hand them work by
 * queuing into their SmartCache fields or by setting a flag or Action. The worker that LaunchTask
 * starts then picks that work up in execute_task. For printing, DoPrint builds a fresh
 * PrintDocument whose PrintPage handler draws winner rows and carries its row position across page
 * events. Saving moves queued results into storage, the schema's result list, the log and
 * result.cache, in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using System.Windows.Forms;
using BaseLib;
using Obremex.CommonLib;
using Obremex.CommonLib.Model;
using Obremex.LuckyDraw.BLL;
using Obremex.CommonLib.App;
using System.IO.Ports;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Obremex.LuckyDraw.Model;
using System.Printing;

namespace Obremex.LuckyDraw
{
    public partial class SelectLuckyItemForm : Form
    {
        /// <summary>
        /// Dispose releases this container only when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set by btnSave_Click to the schema LuckyItem whose Number equals the selected combo
        /// value; if no item matches, it keeps its previous value, which is null for a new form.
        /// </summary>
        public LuckyItem item { get; set; }
        /// <summary>
        /// Copied into lblTip when the form loads, so it must be set before the dialog is shown.
        /// </summary>
        public string tip { get; set; }

        /// <summary>
        /// Data source for the combo box; a caller can fill it before showing the form, otherwise
        /// the Load handler builds one entry per LuckyItem of the current schema; each entry's
        /// Value is the item Number that btnSave_Click matches on.
        /// </summary>
        public List<Obremex.CommonLib.Model.Dictionary> listLuckItems = new List<Obremex.CommonLib.Model.Dictionary>();
        /// <summary>
        /// Index of the chosen combo entry, recorded only when OK is pressed; 0 until then.
        /// </summary>
        public int select_index = 0;
        public SelectLuckyItemForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The selected value is an item Number because the combo binds ValueMember to Value; the
        /// first schema item with an equal Number wins, and setting DialogResult to OK closes the
        /// modal form so the caller can read item and select_index.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            foreach (LuckyItem li in Global.CurSchema.LuckyItems)
            {
                if (this.cbxLuckyItem.SelectedValue.ToString() == li.Number)
                {
                    this.item = li;
                    break;
                }
            }
            this.select_index = this.cbxLuckyItem.SelectedIndex;
            this.DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Entries are only generated when the caller left listLuckItems empty, so a prefilled list
        /// is shown as given; each caption joins the title caption, rule description and prize
        /// count, e.g. a count of 3 ends in "奖项3个".
        /// </summary>
        private void SelectLuckyItemForm_Load(object sender, EventArgs e)
        {
            this.lblTip.Text = this.tip;
            if( this.listLuckItems.Count == 0)
            {
                foreach (LuckyItem li in Global.CurSchema.LuckyItems)
                {
                    string caption = String.Format("{0} {1} 奖项{2}个", li.Title.Caption, li.RuleDescription, li.LuckyCount);
                    this.listLuckItems.Add(new Obremex.CommonLib.Model.Dictionary() { Name = caption, Value = li.Number });
                }
            }

            // With ValueMember and DisplayMember bound to the Dictionary properties, the box shows
            // Name while SelectedValue yields Value.
            this.cbxLuckyItem.DataSource = this.listLuckItems;
            this.cbxLuckyItem.ValueMember = "Value";
            this.cbxLuckyItem.DisplayMember = "Name";
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds a label, a DropDownList-style combo so only listed entries can be picked, and OK
        /// and Close buttons, then wires their Click handlers and the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTip = new System.Windows.Forms.Label();
            this.cbxLuckyItem = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(12, 25);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(0, 12);
            this.lblTip.TabIndex = 0;
            // 
            // cbxLuckyItem
            // 
            this.cbxLuckyItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLuckyItem.FormattingEnabled = true;
            this.cbxLuckyItem.Location = new System.Drawing.Point(48, 51);
            this.cbxLuckyItem.Name = "cbxLuckyItem";
            this.cbxLuckyItem.Size = new System.Drawing.Size(206, 20);
            this.cbxLuckyItem.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(132, 91);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "确定";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(213, 91);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // SelectLuckyItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 116);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cbxLuckyItem);
            this.Controls.Add(this.lblTip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectLuckyItemForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择轮次";
            this.Load += new System.EventHandler(this.SelectLuckyItemForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    public class SchemaCategory
    {
        public String Number { get; set; }
        public String Name { get; set; }
    }

    public class IO
    {
        public String Number { get; set; }
        public String Name { get; set; }
    }

    /// <summary>
    /// One print job; PrintPage_All prints goals in list order and restarts the per-round number
    /// whenever LuckyItemNumber changes, so goals of one round must be adjacent to share a count.
    /// </summary>
    public class PrintEntity
    {
        public LuckyItem li { get; set; }
        public List<Model.Goal> goals = new List<Model.Goal>();
    }

    /// <summary>
    /// Prints winner lists one queued job at a time on its own worker and reports printer status as
    /// text.
    /// </summary>
    public class PrintManager
    {
        /// <summary>
        /// Pending print jobs; execute_task takes at most one per run.
        /// </summary>
        public SmartCache<PrintEntity> caches = new SmartCache<PrintEntity>();
        private MultiThreadManager mtmExecute = new MultiThreadManager();
        /// <summary>
        /// Text returned by getStatus; holds its starting value until CheckPrinterStat runs.
        /// </summary>
        private string _status = "检测中...";
        /// <summary>
        /// Job currently printing; PrintPage_All reads its goals on every page event.
        /// </summary>
        private PrintEntity _pe = new PrintEntity();
        /// <summary>
        /// Replaced for every job in DoPrint; before the first job it only supplies the printer
        /// name used in the status message.
        /// </summary>
        private PrintDocument docToPrint = new PrintDocument();
        private Font fontTitle = new Font("Arial", 16, FontStyle.Bold);
        /// <summary>
        /// Row font; PrintPage_All recreates it when the Print.FontSize setting differs.
        /// </summary>
        private Font fontGoal = new Font("Arial", 9, FontStyle.Bold);
        private Brush brush = SystemBrushes.ActiveCaptionText;
        private Pen pen = SystemPens.ActiveCaptionText;
        /// <summary>
        /// Footer page number; execute_task resets it to 1 before each dequeue and PrintPage_All
        /// adds 1 after each page.
        /// </summary>
        private int _curPage = 1;
        /// <summary>
        /// Index of the first goal to draw on the next page; DoPrint resets it to 0 per job.
        /// </summary>
        private int _curRow;
        /// <summary>
        /// Position of the current goal within its round, passed to getGoalText.
        /// </summary>
        private int _inner_index = 1;
        /// <summary>
        /// Holds the LuckyItemNumber of the previous row, compared to detect where a new round
        /// starts.
        /// </summary>
        private string _last_li_caption = "";

        protected static PrintManager _Instance = null;
        /// <summary>
        /// Created on first read and shared by all later callers.
        /// </summary>
        public static PrintManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new PrintManager();
                }
                return _Instance;
            }
        }

        public LuckyItem CurLuckItem { get; set; }
        public String Name { get; set; }
        /// <summary>
        /// DoPrint clears this flag, so a true value lasts for a single job.
        /// </summary>
        public bool isManual = false;
        /// <summary>
        /// Clearing EnableRunTask makes any further execute_task call return false at once.
        /// </summary>
        public void stop()
        {
            this.mtmExecute.RemoveAllThread();
            this.EnableRunTask = false;
            this.mtmExecute.Stop();
        }
        //启动任务
        private bool EnableRunTask = false;
        /// <summary>
        /// EnableRunTask is set on every call, but a worker is added only when the manager has
        /// none, so repeated calls do not start a second loop; the worker runs execute_task with
        /// the control as its parameter.
        /// </summary>
        public void LaunchTask(Control control)
        {
            this.EnableRunTask = true;
            if (this.mtmExecute.GetThreadCount() == 0)
            {
                string sleep = Obremex.CommonLib.App.Global.config.getValue("Sleep");
                int sleepTimeout = !String.IsNullOrEmpty(sleep) ? int.Parse(sleep) : 10000;
                sleepTimeout = 1;
                this.mtmExecute.UseSingleThread = true;
                this.mtmExecute.ChangeSleepTimeOut(sleepTimeout);
                this.mtmExecute.AddThread(this.execute_task, control);
                this.mtmExecute.Start();
            }
        }

        public string getStatus()
        {
            return this._status;
        }
        /// <summary>
        /// Returns false when disabled; otherwise it does any requested status check, prints at
        /// most one queued job and returns true, even after an exception, which is only logged.
        /// </summary>
        public bool execute_task(object param)
        {
            try
            {
                if (!this.EnableRunTask)
                {
                    return false;
                }

                // CheckPrintStatus sets this flag from elsewhere; clearing it after the check
                // makes one request produce one check.
                if (this.isCheckStatus)
                {
                    this.CheckPrinterStat(this.docToPrint.PrinterSettings.PrinterName);
                    this.isCheckStatus = false;
                }

                _curPage = 1;
                List<PrintEntity> list = PrintManager.Instance.caches.Dequeue(1);
                foreach (PrintEntity pe in list)
                {
                    this.DoPrint(pe);
                }
                return true;
            }
            catch (Exception e)
            {
                Obremex.CommonLib.App.Log.OutputInfo("任务执行异常");
                Obremex.CommonLib.App.Log.OutputException(e);
                return true;

            }
        }

        bool isCheckStatus = false;
        /// <summary>
        /// Reads the local default print queue, not a queue by the given name; the name only
        /// appears in the error text. Status None yields printing or ready depending on the job
        /// count, Error yields a message to check the default printer, and other states show the
        /// enum name.
        /// </summary>
        void CheckPrinterStat(string PrinterDevice)
        {
            PrintQueue pq = LocalPrintServer.GetDefaultPrintQueue();

            PrintQueueStatus status = pq.QueueStatus;
            switch (status)
            {
                case PrintQueueStatus.None:
                    if(pq.NumberOfJobs > 0)
                    {
                        this._status = "正在打印...";
                    }
                    else
                    {
                        this._status = "准备就绪";
                    }
                    break;
                case PrintQueueStatus.Error:
                    this._status = String.Format("连接到{0}发生错误，请在设备与打印机中检查是否设置了默认", PrinterDevice);
                    break;

                default:
                    this._status = pq.QueueStatus.ToString();
                    break;
            }
            // The queue object is released after every check.
            pq.Dispose();
        }
        /// <summary>
        /// Only sets a flag; the check itself runs on the worker the next time execute_task runs.
        /// </summary>
        public void CheckPrintStatus() //检查状态
        {
            this.isCheckStatus = true;
        }
        /// <summary>
        /// Copies come from Print.Copies with 1 as default. StandardPrintController prints without
        /// a progress dialog. Print() raises PrintPage once per page until a handler leaves
        /// HasMorePages false.
        /// </summary>
        public void DoPrint(PrintEntity pe)
        {
            this._curRow = 0;
            this._pe = pe;
            // A fresh document per job means PrintPage_All is attached once per document, so
            // handlers do not pile up across jobs.
            if (docToPrint != null) { docToPrint.Dispose(); docToPrint = null; }
            docToPrint = new PrintDocument();
            int copies = Obremex.LuckyDraw.BLL.Setting.get_int_value("Print.Copies", 1);
            docToPrint.PrinterSettings.Copies = (Int16)copies;
            docToPrint.PrintController = new StandardPrintController();

            // Per-round numbering starts over for each job.
            this._inner_index = 1;
            this._last_li_caption = "";
            if (this.isManual)
            {
                this.isManual = false;
                docToPrint.PrintPage += new PrintPageEventHandler(PrintPage_All);
            }
            else
            {
                docToPrint.PrintPage += new PrintPageEventHandler(PrintPage_All);
            }

            docToPrint.Print();
        }

        /// <summary>
        /// Draws the title, a header row, as many goal rows as fit from _curRow, and a centered
        /// page footer. The shown extend columns share the remaining width in proportion to their
        /// Width, followed by optional round and time columns and a notes header.
        /// </summary>
        private void PrintPage_All(object sender, PrintPageEventArgs e)
        {
            int xPos = 0;
            int yPos = 0;

            e.Graphics.DrawString(Global.CurSchema.Title.Caption + " - 中签名单", this.fontTitle, this.brush, (float)xPos, (float)yPos);
            yPos += 60;

            // An empty or non-numeric setting falls back to 12.
            string fontSize = Obremex.LuckyDraw.BLL.Setting.get_setting_value("Print.FontSize");
            if (String.IsNullOrEmpty(fontSize))
            {
                fontSize = "12";
            }
            int _fontSize = 12;
            if (!int.TryParse(fontSize, out _fontSize))
            {
                _fontSize = 12;
            }
            // The size comparison truncates the current font size, and the font is recreated only
            // when that value changes.
            if (_fontSize != (int)this.fontGoal.Size)
            {
                this.fontGoal.Dispose();
                this.fontGoal = new Font("Arial", _fontSize, FontStyle.Bold);
            }
            // Both optional columns show unless their setting is exactly "0", so a missing setting
            // shows them.
            bool isShowCaption = Obremex.LuckyDraw.BLL.Setting.get_value("Print.IsTitle") != "0";
            bool isShowTime = Obremex.LuckyDraw.BLL.Setting.get_value("Print.IsTime") != "0";
            int captionWidth = 120;
            int timeWidth = 180;
            int noteOffsetWidth = 80;
            SizeF textSize = UITools.MeasureString(fontGoal, "测");

            int total_extend_width = Global.CurSchema.GetTotalExtendColumnsWidth();

            // Example: a page 827 wide with both optional columns leaves 827 - 120 - 180 - 80 =
            // 447 for the extend columns.
            int space_width = e.PageBounds.Width - (isShowCaption ? captionWidth : 0) - (isShowTime ? timeWidth : 0) - noteOffsetWidth;
            int offset_temp = 0;
            // Reads indexes 0 to 9, so ExtendColumns must hold at least ten entries.
            for (int i = 0; i < 10; i++)
            {
                ExtendColumn column = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                if (column.IsShow)
                {
                    textSize = UITools.MeasureString(fontGoal, column.Name);
                    // Example: Width 30 of a total of 100 with 447 to share gives (int)(0.3 * 447)
                    // = 134; text 40 wide is then drawn at offset + 67 - 20.
                    int columnWidth = (int)((((float)column.Width) / total_extend_width) * space_width);
                    xPos = offset_temp + (int)(columnWidth / 2 - textSize.Width / 2);
                    e.Graphics.DrawString(column.Name, this.fontGoal, this.brush, (float)xPos, (float)yPos);
                    offset_temp += columnWidth;
                }
            }

            xPos = offset_temp;
            if (isShowCaption)
            {
                e.Graphics.DrawString("轮次", this.fontGoal, this.brush, (float)xPos, (float)yPos);
                xPos += captionWidth;
            }
            if (isShowTime)
            {
                e.Graphics.DrawString("中签时间", this.fontGoal, this.brush, (float)xPos, (float)yPos);
                xPos += timeWidth;
            }

            e.Graphics.DrawString("备注", this.fontGoal, this.brush, (float)xPos, (float)yPos);

            yPos += 20;
            xPos = 0;
            e.Graphics.DrawLine(this.pen, xPos, yPos, e.PageBounds.Right, yPos);
            yPos += 5;

            // Counts rows drawn so far in the job, so it becomes the next page's start row.
            int printRow = this._curRow;
            for (int row = this._curRow; row < this._pe.goals.Count; row++)
            {
                Model.Goal goal = this._pe.goals[row];

                xPos = 0;
                offset_temp = 0;

                // Example: rows of rounds A, A, B get numbers 1, 2, 1; the fields keep their
                // values across pages, so a round split over a page break keeps counting.
                if (this._last_li_caption != goal.LuckyItemNumber)
                { 
                    this._last_li_caption = goal.LuckyItemNumber;
                    this._inner_index = 1;
                }
                else
                {
                    this._inner_index += 1;
                }

                for (int i = 0; i < 10; i++)
                {
                    ExtendColumn column = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                    if (column.IsShow)
                    {
                        string goalText = column.getGoalText(goal, this._inner_index,true);

                        textSize = UITools.MeasureString(fontGoal, goalText);
                        int columnWidth = (int)((((float)column.Width) / total_extend_width) * space_width);
                        xPos = offset_temp + (int)(columnWidth / 2 - textSize.Width / 2);
                        e.Graphics.DrawString(goalText, this.fontGoal, this.brush, (float)xPos, (float)yPos);
                        offset_temp += columnWidth;
                    }
                }

                xPos = offset_temp;
                LuckyItem li = Global.CurSchema.GetLuckyItem(goal.LuckyItemNumber);
                if (Obremex.LuckyDraw.BLL.Setting.get_value("Print.IsTitle") != "0")
                {
                    e.Graphics.DrawString(li.Title.Caption, this.fontGoal, this.brush, (float)xPos, (float)yPos);
                    xPos += captionWidth;
                }
                if (Obremex.LuckyDraw.BLL.Setting.get_value("Print.IsTime") != "0")
                {
                    e.Graphics.DrawString(goal.Time.ToString("yyyy-MM-dd HH:mm:ss"), this.fontGoal, this.brush, (float)xPos, (float)yPos);
                }
                // Row height comes from the last measured text, then 2 + 10 of gap and 5 after the
                // separator, so each row advances by text height + 17.
                yPos = yPos + (int)textSize.Height + 2;

                yPos += 10;
                xPos = 0;
                e.Graphics.DrawLine(this.pen, xPos, yPos, e.PageBounds.Right, yPos);
                yPos += 5;
                printRow += 1;

                // Once the next row would pass 80 above the printable bottom, the page ends and
                // _curRow tells the next PrintPage event where to resume; with no goals the loop
                // never runs and HasMorePages keeps its default of false.
                if (yPos > (int)e.PageSettings.PrintableArea.Bottom - 80)
                {
                    this._curRow = printRow;
                    e.HasMorePages = true;
                    break;
                }
                e.HasMorePages = false;
            }
            // The footer sits 50 above the printable bottom, centered on the printable width.
            yPos = (int)e.PageSettings.PrintableArea.Bottom - 50;
            String pageText = String.Format(" - 第 {0} 页 -", this._curPage);
            SizeF size = UITools.MeasureString(fontGoal, pageText);
            xPos = (int)e.PageSettings.PrintableArea.Width / 2 - (int)size.Width / 2;
            e.Graphics.DrawString(pageText, this.fontGoal, this.brush, (float)xPos, (float)yPos);
            this._curPage += 1;
        }
    }

    /// <summary>
    /// A round plus a list of strings, queued in TaskManager.cancels.
    /// </summary>
    public class CancelEntity
    {
        public LuckyItem li;
        public List<string> mans;
    }

    /// <summary>
    /// Runs draw bookkeeping on one background worker; the UI requests work through Action and
    /// queues finished draws in results.
    /// </summary>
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
        //后台任务
        private MultiThreadManager mtmExecute = new MultiThreadManager();
        /// <summary>
        /// SaveResult dequeues under this lock; it is public, so code that enqueues results can
        /// hold the same lock.
        /// </summary>
        public object lock_list = new object();
        /// <summary>
        /// Finished draws waiting to be stored; SaveResult takes at most ten per run.
        /// </summary>
        public SmartCache<LuckyResult> results = new SmartCache<LuckyResult>();
        public SmartCache<CancelEntity> cancels = new SmartCache<CancelEntity>();
        public TaskManager()
        {
        }

        public bool EnableRunTask { get; set; }
        /// <summary>
        /// Single pending request slot read and reset by execute_task.
        /// </summary>
        public TaskAction Action { get; set; }

        //启动监听任务
        public void LaunchTask(Form param)
        {
            // As in PrintManager, a worker is added only when none exists, so repeated calls only
            // re-enable the flag.
            this.EnableRunTask = true;
            if (this.mtmExecute.GetThreadCount() == 0)
            {
                string sleep = Obremex.CommonLib.App.Global.config.getValue("Sleep");
                int sleepTimeout = !String.IsNullOrEmpty(sleep) ? int.Parse(sleep) : 10000;
                sleepTimeout = 1;
                this.mtmExecute.UseSingleThread = true;
                this.mtmExecute.ChangeSleepTimeOut(sleepTimeout);
                this.mtmExecute.AddThread(this.execute_task, param);
                this.mtmExecute.Start();
            }
        }

        /// <summary>
        /// Returns false when EnableRunTask is off, otherwise true after handling at most one
        /// request.
        /// </summary>
        public bool execute_task(object param)
        {
            if (!this.EnableRunTask)
            {
                return false;
            }

            // Action holds a single pending request. A later call_update_cache or call_clear_cache
            // made before the worker picks up the first one replaces it. The request is taken and
            // Action goes back to None before handling, so each request runs once and one made
            // while this one runs waits for the next pass.
            TaskAction action = this.Action;
            this.Action = TaskAction.None;
            switch (action)
            {
                case TaskAction.SaveResult:
                    SaveResult();
                    break;
                case TaskAction.UpdateCache:
                    this.update_cache();
                    break;
                case TaskAction.ClearCache:
                    this.clear_cache();
                    break;
                case TaskAction.None:
                    break;
                default:
                    break;
            }

            return true;
        }

        public void stop()
        {
            this.mtmExecute.RemoveAllThread();
            this.EnableRunTask = false;
            this.mtmExecute.Stop();
        }

        /// <summary>
        /// Writes to the shared Instance rather than this, so a call made on any TaskManager object
        /// reaches the running worker.
        /// </summary>
        public void call_update_cache()
        {
            Instance.Action = TaskAction.UpdateCache;
        }

        public void call_clear_cache()
        {
            Instance.Action = TaskAction.ClearCache;
        }

        public bool isSaveResult { get; set; }
        /// <summary>
        /// Serializes the in-memory results and the current schema's lucky items to JSON in
        /// result.cache under the startup folder; failures are logged and not rethrown.
        /// </summary>
        private void update_cache()
        {
            try
            {
                String txt = JsonConvert.SerializeObject(new Cache()
                {
                    Results = Global.schemaManager.Results,
                    LuckyItems = Global.CurSchema.LuckyItems,
                });
                Obremex.CommonLib.IO.File.WriteFileContent(String.Format("{0}\\result.cache", Application.StartupPath), txt, Encoding.GetEncoding("utf-8"), false);
            }
            catch (Exception e)
            {
                Obremex.CommonLib.App.Log.OutputException(e);
            }
        }

        /// <summary>
        /// File.Delete does not throw when the file is already missing; other failures are logged.
        /// </summary>
        private void clear_cache()
        {
            try
            {
                System.IO.File.Delete(String.Format("{0}\\result.cache", Application.StartupPath));
            }
            catch (Exception e)
            {
                Obremex.CommonLib.App.Log.OutputException(e);
            }
        }

        //在新线程运行
        private bool SaveResult()
        {
            // Order matters: up to ten results are dequeued under the lock, each winner list is
            // stored, the batch joins the in-memory results, the schema result is reset, one log
            // line per winner is written, and result.cache is rewritten. An empty dequeue still
            // resets and rewrites the cache.
            List<LuckyResult> list = new List<LuckyResult>();
            lock (this.lock_list)
            {
                list = this.results.Dequeue(10);
            }

            foreach (LuckyResult lr in list)
            {
                Obremex.LuckyDraw.BLL.Goal.batch_add(lr.LuckyMans);
            }

            Global.schemaManager.Results.AddRange(list);

            Global.CurSchema.ResetResult(true);

            List<string> list_log = new List<string>();

            foreach (LuckyResult lr in list)
            {
                foreach (Model.Goal g in lr.LuckyMans)
                {
                    // Example: a round captioned A with winner 007 logs "A 抽中: 007".
                    string log = String.Format("{0} 抽中: {1}", lr.LuckyItem.Title.Caption, g.ShowNumber);
                    list_log.Add(log);
                }
            }
            Obremex.LuckyDraw.BLL.Log.batch_add(Obremex.LuckyDraw.Model.LogType.Result, list_log);

            this.update_cache();
            this.isSaveResult = false;
            return true;
        }
    }

    /// <summary>
    /// Extension helpers for shifting points and testing hits against rectangles.
    /// </summary>
    public static class GdiTools
    {
        public static PointF AddX(this PointF point, float offset)
        {
            return new PointF(point.X + offset, point.Y);
        }
        public static PointF AddY(this PointF point, float offset)
        {
            return new PointF(point.X, point.Y + offset);
        }

        /// <summary>
        /// Strict test: points on an edge are outside; for a rectangle at x 10 with width 20, x 10
        /// and x 30 fail while 11 through 29 pass.
        /// </summary>
        public static bool IsIn(this Point point, Rectangle rect)
        {
            if (point.X < rect.Right && point.X > rect.Left && point.Y > rect.Top && point.Y < rect.Bottom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests four strips, one per edge, each starting one pixel before that edge and 1 + 2 *
        /// offset thick. Example: Left 10, offset 3 gives a strip from x 9 to 16, and the strict
        /// test accepts x 10 through 15.
        /// </summary>
        public static bool IsIn(this Point point, Rectangle rect, int offset)
        {
            Rectangle r1 = new Rectangle(rect.Left - 1, rect.Top, 1 + offset * 2, rect.Height);
            if (point.IsIn(r1))
            {
                return true;
            }
            Rectangle r2 = new Rectangle(rect.Right - 1, rect.Top, 1 + offset * 2, rect.Height);
            if (point.IsIn(r2))
            {
                return true;
            }
            Rectangle r3 = new Rectangle(rect.Left, rect.Top - 1, rect.Width, 1 + offset * 2);
            if (point.IsIn(r3))
            {
                return true;
            }
            Rectangle r4 = new Rectangle(rect.Left, rect.Bottom - 1, rect.Width, 1 + offset * 2);
            if (point.IsIn(r4))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Adds no behavior of its own; everything comes from D2DController.
    /// </summary>
    public class UIController : BaseLib.D2DController
    {
        public UIController()
        {
        }
    }

    public class UIManager : BaseLib.BaseUIManager
    {
        /// <summary>
        /// Creates a new UIController on every call and initializes it with the control, this
        /// manager and the schema manager; always returns true.
        /// </summary>
        public override bool Init(Control control, BaseSchemaManager managerSchema)
        {
            this.Controller = new UIController();
            this.Controller.Init(control, this, managerSchema);
            return true;
        }
    }
}
