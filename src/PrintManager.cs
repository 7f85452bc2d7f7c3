/*
 * Prints lists of winning entries on a background worker. Callers enqueue PrintEntity objects in
 * the shared caches queue of the single Instance and start the worker with LaunchTask. Each tick
 * of execute_task first refreshes the printer status text if CheckPrintStatus asked for it, then
 * takes an entity and prints it through DoPrint. DoPrint builds a fresh PrintDocument whose
 * PrintPage handler lays out a title, a header row, one line per goal and a page number,
 * continuing across pages through the _curRow and _curPage fields; stop disables and stops the
 * worker.
 */
using System;
using System.Collections.Generic;
using Obremex.LuckyDraw.Model;
using System.Drawing;
using System.Drawing.Printing;
using Obremex.LuckyDraw.BLL;
using System.Printing;
using Goal = Obremex.LuckyDraw.Model.Goal;
using Setting = Obremex.LuckyDraw.BLL.Setting;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// One print job: the prize item and the winning goals listed on its pages.
    /// </summary>
    public class PrintEntity
    {
        public LuckyItem li { get; set; }

        /// <summary>
        /// Initialised, so a new entity prints an empty list.
        /// </summary>
        public List<Obremex.LuckyDraw.Model.Goal> goals = new List<Goal>();

        public PrintEntity()
        {
        }


    }

    public class PrintManager
    {
        #region ---------- 结果队列 -------------

        /// <summary>
        /// Shared between callers that enqueue jobs and the worker that dequeues them in
        /// execute_task.
        /// </summary>
        public Obremex.CommonLib.App.SmartCache<PrintEntity> caches = new Obremex.CommonLib.App.SmartCache<PrintEntity>();

        #endregion ------------ 结果队列 -----------

        Obremex.CommonLib.App.MultiThreadManager mtmExecute = new Obremex.CommonLib.App.MultiThreadManager();


        protected static PrintManager _Instance;
        /// <summary>
        /// Created on first access and reused afterwards; execute_task reaches the queue through
        /// it.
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

        /// <summary>
        /// Status text returned by getStatus; keeps this initial value until the first requested
        /// check.
        /// </summary>
        String _status = "检测中...";
        //当前打印的数据
        PrintEntity _pe = new PrintEntity();

        /// <summary>
        /// Replaced for every job in DoPrint; CheckPrinterStat reads only its printer name, for the
        /// error message.
        /// </summary>
        PrintDocument docToPrint = new PrintDocument();

        public String Name { get; set; }

        /// <summary>
        /// Clearing EnableRunTask makes any tick that still runs return false at once.
        /// </summary>
        public void stop()
        {
            mtmExecute.RemoveAllThread();
            this.EnableRunTask = false;
            mtmExecute.Stop();

        }

        /// <summary>
        /// Adds a worker only when none is registered, so repeated calls re-enable the task without
        /// starting a second thread; the control is passed as the task parameter.
        /// </summary>
        public void LaunchTask(System.Windows.Forms.Control control)
        {
            EnableRunTask = true;
            if (mtmExecute.GetThreadCount() == 0)
            {
                String sleep = Obremex.CommonLib.App.Global.config.getValue("Sleep");
                int sleepTimeout = string.IsNullOrEmpty(sleep) ? 10000 : int.Parse(sleep);
                sleepTimeout = 1;
                mtmExecute.UseSingleThread = true;
                mtmExecute.ChangeSleepTimeOut(sleepTimeout);
                mtmExecute.AddThread(execute_task, control, 1, null, null);
                mtmExecute.Start();
            }
        }

        public String getStatus()
        {
            return _status;
        }

        bool EnableRunTask = false;
        bool isCheckStatus = false;
        /// <summary>
        /// One worker tick. Returns false when the task is disabled; otherwise returns true, even
        /// after an exception, which is only logged.
        /// </summary>
        public Boolean execute_task(Object param)
        {
            try
            {
                if (!EnableRunTask)
                {

                    return false;
                }

                // The status check runs here on the worker thread. If it throws, the flag stays
                // set and the check is retried on the next tick.
                if (isCheckStatus)
                {
                    CheckPrinterStat(docToPrint.PrinterSettings.PrinterName);

                    isCheckStatus = false;
                }

                //打印最新的一条数据
                _curPage = 1;
                // Page numbering restarts at 1 for each job. One entity is requested per tick, and
                // DoPrint blocks until that entity is printed.
                foreach (PrintEntity entity in PrintManager.Instance.caches.Dequeue(1))
                {
                    DoPrint(entity);
                }

                return true;
            }
            catch (System.Exception ex)
            {
                Obremex.CommonLib.App.Log.OutputInfo("任务执行异常");
                Obremex.CommonLib.App.Log.OutputException(ex);
                return true;
            }
        }

        /// <summary>
        /// Reads the default local print queue, not the queue of PrinterDevice, which appears only
        /// in the error text. An idle queue with jobs reads as printing, an idle empty queue as
        /// ready, Error as the error message, and any other status as its enum name.
        /// </summary>
        private void CheckPrinterStat(String PrinterDevice)
        {
            PrintQueue pq = LocalPrintServer.GetDefaultPrintQueue();
            PrintQueueStatus queueStatus = pq.QueueStatus;

            switch (queueStatus)
            {
                case PrintQueueStatus.None:
                    if (pq.NumberOfJobs > 0)
                        _status = "正在打印...";
                    else
                        _status = "准备就绪";
                    break;

                case PrintQueueStatus.Error:
                    _status = "连接到" + PrinterDevice + "发生错误，请在设备与打印机中检查是否设置了默认";
                    break;

                default:
                    _status = pq.QueueStatus.ToString();
                    break;
            }
        }

        /// <summary>
        /// Only sets a flag; the check itself runs on the next worker tick.
        /// </summary>
        public void CheckPrintStatus()
        {
            isCheckStatus = true;
        }

        /// <summary>
        /// DoPrint resets this flag, and both of its branches attach PrintPage_All, so the flag
        /// changes nothing else there.
        /// </summary>
        public bool isManual = false;

        /// <summary>
        /// Index of the first goal on the next page; DoPrint resets it, and PrintPage_All advances
        /// it at each page break.
        /// </summary>
        int _curRow = 0;

        /// <summary>
        /// Page number drawn in the footer, raised after each page.
        /// </summary>
        int _curPage = 1;

        private Font fontTitle = new Font("Arial", 16, FontStyle.Bold);

        /// <summary>
        /// Replaced in PrintPage_All whenever the Print.FontSize setting differs from its size.
        /// </summary>
        private Font fontGoal = new Font("Arial", 9, FontStyle.Bold);

        // Black on the paper: the caption text colour of the desktop can be white.
        Brush brush = Brushes.Black;
        Pen pen = Pens.Black;

        /// <summary>
        /// Prints one job synchronously. The previous document is disposed and a new one is built
        /// for each job, so handlers from earlier jobs stay off it.
        /// </summary>
        public void DoPrint(PrintEntity pe)
        {
            _curRow = 0;
            _pe = pe;
            if (docToPrint != null)
            {
                docToPrint.Dispose();

                docToPrint = null;
            }
            docToPrint = new PrintDocument();

            //打印份数
            int copy = Setting.get_int_value("Print.Copies", 1);
            // The copy count comes from Print.Copies, default 1; the cast to short wraps values
            // above 32767.
            docToPrint.PrinterSettings.Copies = (short)copy;

            // StandardPrintController prints without a progress dialog.
            StandardPrintController customPrintController = new StandardPrintController();
            docToPrint.PrintController = customPrintController;

            if (isManual)
            {
                isManual = false;
                //手动调用
                docToPrint.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintPage_All);
            }
            else
            {
                //自动调用
                docToPrint.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintPage_All);
            }
            // Raises PrintPage once per page until the handler leaves HasMorePages false.
            docToPrint.Print();
        }

        /// <summary>
        /// Draws one page. Every page repeats the title and the header row, then continues the goal
        /// list from _curRow until the list ends or the next row would reach the footer band, and
        /// finally draws the page number at the bottom right. Coordinates are in the page's units
        /// from the top-left corner.
        /// </summary>
        private void PrintPage_All(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            //得到每一行高度是多少,计算出打印面积下能打印多少条

            int marginX = 0;
            int marginY = 0;

            int currentX = marginX;
            int currentY = marginY;

            // Mono leaves the printable area empty; the page then stands for it.
            RectangleF printableArea = e.PageSettings.PrintableArea.IsEmpty ? e.PageBounds : e.PageSettings.PrintableArea;


            e.Graphics.DrawString(Global.CurSchema.Title.Caption + " - 中签名单", fontTitle, brush, currentX, currentY);
            // Leaves 60 units between the title and the header row.
            currentY += 60;

            //从设置获取打印字体大小
            String s = Setting.get_setting_value("Print.FontSize");
            if (string.IsNullOrEmpty(s))
                s = "12";

            // A setting that is not a whole number prints in 12.
            int _printFontSize = 12;
            if (!int.TryParse(s, out _printFontSize)) { _printFontSize = 12; }

            // The font is rebuilt only when the size changes.
            if (_printFontSize != (int)fontGoal.Size)
            {
                fontGoal.Dispose();
                fontGoal = new Font("Arial", _printFontSize, FontStyle.Bold);
            }

            // A line of text as the page draws it, in the page's units.
            SizeF sizeText = e.Graphics.MeasureString("测", fontGoal);

            // Visible columns share 450 units in proportion to Width; e.g. with totalCols 5, a
            // column of Width 1 gets (1/5)*450 = 90, truncated to an int.
            int totalCols = Global.CurSchema.GetTotalExtendColumnsWidth();
            int totalWidth = 450;
            // Indexes columns 0 to 9, which relies on ColumnHeader.LoadFromXml always producing
            // ten columns.
            for (int i = 0; i < 10; i++)
            {
                ExtendColumn col = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                if (col.IsShow)
                {
                    int w = (int)((1.0f * col.Width / totalCols) * totalWidth);
                    e.Graphics.DrawString(col.Name, fontGoal, brush, currentX, currentY);
                    currentX += w;
                }
            }

            String title = Setting.get_value("Print.IsTitle");
            // Only the exact value "0" hides the round column, and a missing setting shows it; the
            // round and time columns take a fixed 120 units each.
            if (title != "0")
            {
                e.Graphics.DrawString("轮次", fontGoal, brush, currentX, currentY);
                currentX += 120;
            }

            String time = Setting.get_value("Print.IsTime");
            if (time != "0")
            {
                e.Graphics.DrawString("中签时间", fontGoal, brush, currentX, currentY);
                currentX += 120;
            }

            // The remarks column has a heading only; the rows draw nothing under it.
            e.Graphics.DrawString("备注", fontGoal, brush, currentX, currentY);
            currentY += (int)sizeText.Height;
            currentX = marginX;

            // A rule across the full page width under the header, followed by 5 units of space.
            e.Graphics.DrawLine(pen, currentX, currentY, e.PageBounds.Right, currentY);
            currentY += 5;

            int nextRow = _curRow;
            // Each row advances by the text height, then 5 units, a rule and 5 more units. With an
            // empty goal list the loop does not run and HasMorePages keeps its default false, so
            // one page with headers only is printed.
            for (int i = _curRow; i < _pe.goals.Count; i++)
            {
                Goal goal = _pe.goals[i];

                currentX = marginX;
                for (int j = 0; j < 10; j++)
                {
                    ExtendColumn col = Global.CurSchema.ColumnHeaders.ExtendColumns[j];
                    if (col.IsShow)
                    {
                        // Passing true skips Privacy masking, so printed values are unmasked.
                        String colValue = col.getGoalText(goal, true);

                        int w = (int)((1.0f * col.Width / totalCols) * totalWidth);

                        e.Graphics.DrawString(colValue, fontGoal, brush, currentX, currentY);
                        currentX += w;
                    }
                }

                // Needed only for the round caption; the item is looked up for each goal by its
                // number.
                LuckyItem li = Global.CurSchema.GetLuckyItem(goal.LuckyItemNumber);

                if (title != "0")
                {
                    e.Graphics.DrawString(li.Title.Caption, fontGoal, brush, currentX, currentY);
                    currentX += 120;
                }

                // The time is the last value drawn, so currentX is not advanced after it.
                if (time != "0")
                {
                    e.Graphics.DrawString(goal.Time.ToString("yyyy-MM-dd HH:mm:ss"), fontGoal, brush, currentX, currentY);
                }

                currentY += (int)sizeText.Height;

                currentY += 5;

                currentX = marginX;

                e.Graphics.DrawLine(pen, currentX, currentY, e.PageBounds.Right, currentY);

                currentY += 5;


                // E.g. with the printable bottom at 1100 and a text height of 20, the page breaks
                // once currentY exceeds 1020 while at least one row is left.
                nextRow++;
                // Breaks while rows are left and the next one would reach into the last 60 units
                // above the printable bottom, where the page number sits.
                if (nextRow < _pe.goals.Count && currentY + (int)sizeText.Height > (int)printableArea.Bottom - 60)
                {
                    // The next page resumes from this row; on the last row HasMorePages is set to
                    // false, which ends the document.
                    _curRow = nextRow;
                    e.HasMorePages = true;
                    break;
                }
                else
                    e.HasMorePages = false;
            }


            // Places the footer 50 units above the printable bottom and about ten character widths
            // from the right edge; e.g. with the right edge at 800 and a width of 16, it starts at
            // x 640.
            currentY = (int)printableArea.Bottom - 50;
            currentX = (int)printableArea.Right - (int)sizeText.Width * 10;
            //统计页数
            String Page = String.Format(" - 第 {0} 页 -", _curPage);
            e.Graphics.DrawString(Page, fontGoal, brush, currentX, currentY);

            // DoPrint does not reset this counter; execute_task sets it to 1 before each job.
            _curPage++;
        }

    }
}
