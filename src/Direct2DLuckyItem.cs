/*
 * Models one prize-draw item: its settings, the state of a running draw, the drawing of its title
 * and scrolling name grid, the picking of winners through BLL.LuckyName and BLL.Goal, and XML load
 * and save. A draw is prepared ahead of time: pre_generate_show_names fills a random pool for the
 * scroll, and pre_generate_goal_names stores the winners with Prepare status. generateNames then
 * runs once per call. While Status is Start, or stop steps remain, it refreshes ShowGoals from the
 * pool. After Stop, once StopStepCount reaches zero and IsGenerateResult is set, it loads the
 * stored goals, queues a LuckyResult for TaskManager, raises SaveResult and may queue printing.
 * ShowGoals is written by generateNames and read by ShowScroll and GetShowNames, always under
 * lockShowGoals.
 */
using System;
using BaseLib.Const;
using Obremex.CommonLib.App;
using Obremex.CommonLib.IO;
using Obremex.CommonLib.Util;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BaseLib;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Counts such as DidCount, CancelCount and BatchId are not cached; each read queries BLL.Goal
    /// again, keyed by the title caption.
    /// </summary>
    public class LuckyItem : DragObject
    {
        /// <summary>
        /// pre_generate_goal_names uses this to pick which get_last_index overload numbers new
        /// goals: the false overload when set, the true one otherwise. Clone copies it.
        /// </summary>
        public bool IsTemp;//标识是否是临时结果
        /// <summary>
        /// Cached size of the current round, filled by CountCurLuckyCount. The CurLuckyCount getter
        /// recomputes it whenever it is zero, so a round that really computes to zero is recomputed
        /// on every read.
        /// </summary>
        public int _CurLuckyCount;
        public bool IsNeedUpdate;
        public Model.NameGroup nameGroup = new Model.NameGroup();

        /// <summary>
        /// Fallback column count, used by the constructor and by LoadFromXml when ColumnCount is
        /// missing or zero, so the divisions by ColumnCount in countParam and ShowScroll have a
        /// non-zero divisor.
        /// </summary>
        private int default_ColumnCount = 1;
        private int default_ColumnWidth = 200;
        private int default_RowHeight = 50;

        #region attribute property

        /// <summary>
        /// Names read by transferNames, which turns each into a Goal. clear_pre_names empties it.
        /// </summary>
        protected List<Model.Number> preGoalNames = new List<Model.Number>();
        // 显示的标题
        private string ShowTitle = "";
        /// <summary>
        /// Goals currently shown in the scroll grid. generateNames replaces the contents, and
        /// readers take a copy; every access that changes it holds lockShowGoals.
        /// </summary>
        private List<Model.Goal> ShowGoals = new List<Model.Goal>();
        private Object lockShowGoals = new Object();
        /// <summary>
        /// Public, so code outside this class can lock it while reading transferGoal.
        /// </summary>
        public Object lockTransfer = new Object();
        /// <summary>
        /// The latest batch produced by transferNames, replaced as a whole under lockTransfer.
        /// </summary>
        public List<Model.Goal> transferGoal = new List<Model.Goal>();
        /// <summary>
        /// Size of the scroll pool. pre_generate_show_names raises it to the round size when the
        /// round is larger and never lowers it, so it only grows over the object's life.
        /// </summary>
        private int max_cache_count = 10000;
        /// <summary>
        /// Random pool the scroll samples from. pre_generate_show_names fills it and
        /// query_from_caches_for_scroll draws from a copy of it.
        /// </summary>
        private List<Model.Number> prepare_show_names = new List<Model.Number>();

        #endregion
        #region construct function
        /// <summary>
        /// Quotas stays null here. GetQuota and QuotaIsUsed treat null as "no quotas", and
        /// query_quota_names is reached only after QuotaIsUsed has returned true.
        /// </summary>
        public LuckyItem()
        {
            this.Image = new LuckyImage();
           
            this.ColumnCount = default_ColumnCount;
            this.IsAllowRepeatGoal = false;
            this.Luckys = new List<Model.Goal>();
            this.Title = new LuckyTitle();
            this.Status = LuckyRunStatus.None;
        }
        #endregion
        #region property
        /// <summary>
        /// 抽奖对象标题
        /// </summary>
        public LuckyTitle Title { get; set; }
        /// <summary>
        /// 规则描述
        /// </summary>
        public string RuleDescription { get; set; }
        /// <summary>
        /// 中奖人数，存储
        /// </summary>
        public int LuckyCount { get; set; }
        /// <summary>
        /// 滚屏显示人数,存储
        /// </summary>
        public int ShowCount { get; set; }
        /// <summary>
        /// 是否显示滚屏人名
        /// </summary>
        public bool IsShowScroll { get; set; }
        /// <summary>
        /// 图像
        /// </summary>
        public LuckyImage Image { get; set; }
        /// <summary>
        /// Fixed at 1, so every branch below guarded by GroupCount &gt; 1 is not taken, and
        /// SaveToXml always writes 1.
        /// </summary>
        public int GroupCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// 中奖人员显示模式
        /// </summary>
        public LIShowType LIShowType { get; set; }
        /// <summary>
        /// 中奖人员类型
        /// </summary>
        public LIType LIType { get; set; }
        /// <summary>
        /// 保持抽取顺序，不打乱名单
        /// </summary>
        public bool IsGoalByOrderInWhiteNames { get; set; }
        /// <summary>
        /// 滚屏只显示白名单的人员
        /// </summary>
        public bool IsScrollOnlyInWhiteNames { get; set; }/// <summary>
        /// 各个组奖额
        /// </summary>
        public List<LuckyQuota> Quotas { get; set; }
        /// <summary>
        /// 取得指定组名的奖额
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public LuckyQuota GetQuota(string groupName)
        {
            // Linear search that returns the first quota whose group name matches exactly. It
            // returns null when Quotas is null or nothing matches.
            if (this.Quotas == null)
                return null;
            foreach (LuckyQuota lq in Quotas)
            {
                if (lq.GroupName == groupName)
                    return lq;
            }
            return null;
        }
        /// <summary>
        /// 指标是否可用
        /// </summary>
        public bool QuotaIsUsed
        {
            get
            {
                // Quotas count only in a non-trial "Enterprise" build with a non-empty list
                // holding at least one positive Count. For example, counts {0, 0} give false.
                if (Obremex.CommonLib.App.Global.IsTrial) return false;
                if (this.Quotas == null) return false;
                if (this.Quotas.Count == 0) return false;
                if (Obremex.CommonLib.App.Global.Serial != "Enterprise") return false;
                foreach (LuckyQuota lq in Quotas)
                {
                    if (lq.Count > 0) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 取得指标数
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public int GetQuotaCount(string groupName)
        {
            // A group without a quota entry reads as 0, the same as a zero quota.
            LuckyQuota lq = GetQuota(groupName);
            if (lq == null) return 0;
            return lq.Count;
        }
        /// <summary>
        /// 批次标识
        /// </summary>
        public int BatchId
        {
            get
            {
                // Callers give new goals this value plus one, so each stored batch follows the
                // last one stored for this item.
                return BLL.Goal.get_last_batch(this.Number);
            }
        }
        /// <summary>
        /// 中奖结果记录
        /// </summary>
        public List<Model.Goal> Luckys { get; set; }
        /// <summary>
        /// 是否全部抽奖完毕
        /// </summary>
        public bool IsOver
        {
            get
            {
                // The item is done once the last stored index reaches the prize count. For
                // example, LuckyCount 10 with last index 10 gives true.
                return (this.LuckyCount <= BLL.Goal.get_last_index(this.Number));
            }
        }
        /// <summary>
        /// 重置为初始状态
        /// </summary>
        public void Reset()
        {
            // Only the in-memory run state is reset. ShowGoals, the scroll pool and the goals
            // already stored stay as they are.
            this.Status = LuckyRunStatus.None;
            this.IsGenerateResult = false;
            this.IsAppendMode = false;
            this.Luckys.Clear();
        }
        /// <summary>
        /// 抽取状态
        /// </summary>
        public LuckyRunStatus Status { get; set; }
        /// <summary>
        /// 是否已经产生结果
        /// </summary>
        public bool IsGenerateResult { get; set; }
        /// <summary>
        /// 需要停止的计数
        /// </summary>
        public int StopStepCount { get; set; }
        /// <summary>
        /// 抽奖活动标识编号
        /// </summary>
        public string Number
        {
            // The caption doubles as the item's key in every BLL query, so changing the caption
            // detaches the item from its stored goals.
            get { return this.Title.Caption; }
        }
        #endregion
        #region draw function

        #region layout
        /// <summary>
        /// 计算布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void CountLayout(int scrWidth, int scrHeight)
        {
            // Only the title needs layout; the scroll grid is placed on every ShowScroll call.
            CountTitleLayout(scrWidth, scrHeight);
        }
        /// <summary>
        /// 计算抽奖对象布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void CountTitleLayout(int scrWidth, int scrHeight)
        {
            // When the schema hides the title, the method returns early and keeps the previous
            // rectangle and ShowTitle.
            if (!Global.CurSchema.LuckyItemTitle.Layout.IsShow)
                return;
            string groupIndex = "";
            if (this.GroupCount > 1)
            {
                groupIndex = string.Format("{0}/{1}", this.DidCount, this.LuckyCount);
            }
            bool isShowTotal = Global.CurSchema.LuckyItemTitle.IsShowTotalCount;
            string unit = "名";
            if (!string.IsNullOrEmpty(Global.CurSchema.LuckyItemUnit))
            {
                unit = Global.CurSchema.LuckyItemUnit;
            }
            // For LuckyCount 10 and no schema unit, this gives "10名". It becomes empty when the
            // schema hides the total.
            string count = this.LuckyCount.ToString() + unit;
            if (!isShowTotal)
            {
                count = "";
            }
            string showText1 = this.Title.Caption;
            if (Global.CurSchema.LuckyItemTitle.IsShowGroupName && this.GroupCount > 1)
            {
                showText1 += string.Format(" 第{0}组", this.DidCount / (this.LuckyCount / this.GroupCount) + 1);
            }
            SizeF sf1 = Global.Controller.MeasureString(Global.CurSchema.ScrollArea.Font, showText1);
            SizeF sf2 = Global.Controller.MeasureString(Global.CurSchema.ScrollArea.Font, this.Title.Caption);
            SizeF sf3 = Global.Controller.MeasureString(Global.CurSchema.ScrollArea.Font, count);
            SizeF sf4 = Global.Controller.MeasureString(Global.CurSchema.ScrollArea.Font, groupIndex);
            // The caption and the count are joined with no separator. Caption "X" and a count of
            // 10 give "X10名".
            ShowTitle = "";
            ShowTitle += showText1;
            ShowTitle += count;
            Size sfTitle = Global.Controller.MeasureString(Global.CurSchema.ScrollArea.Font, this.ShowTitle);
            // The shown title is centred by its own measured width.
            int left1 = (int)(scrWidth / 2 - sfTitle.Width / 2f);
            // The title sits just below the schema's item-title area, then the schema's X and Y
            // offsets shift it.
            int top1 = Global.CurSchema.LuckyItemTitle.Layout.RectAuto.Bottom;
            // The rectangle takes the measured text size, so it grows and shrinks with the
            // caption.
            this.Title.Layout.RectAuto = new Rectangle(left1 + Global.CurSchema.LuckyItemTitle.Layout.XOffset,
                top1 + Global.CurSchema.LuckyItemTitle.Layout.YOffset, sfTitle.Width, sfTitle.Height);
        }
        #endregion
        #region Naievigation
        /// <summary>
        /// 布局：显示抽奖名单标题
        /// </summary>
        private void DrawTitle(float width, float height)
        {
            // In design mode the occupied rectangle is outlined, and drag guides are drawn while
            // the title is being dragged.
            if (Global.Instance.managerUI.IsDesignMode)
            {
                Global.Instance.managerUI.Controller.DrawRectangle(ColorDefine.Rectangle, Title.Layout.RectOccupy, false);
                if (Title.Layout.IsDraging)
                {
                    this.Title.Layout.DrawDragLines(Global.Controller);
                }
            }
            // Draws the text that CountTitleLayout last built, so layout must run first or the
            // text is empty.
            Global.Instance.managerUI.Controller.DrawText(ShowTitle, Global.CurSchema.ScrollArea.Font,
                Title.Layout.RectOwn.Left, Title.Layout.RectOwn.Y);
        }

        /// <summary>
        /// 显示图片
        /// </summary>
        private void ShowLuckyItemPicture(float width, float height)
        {
            // Nothing is drawn when no image is named or the file is not under
            // Schema\Images\Items.
            if (string.IsNullOrEmpty(this.Image.Name))
                return;
            string path = string.Format("{0}\\Schema\\Images\\Items\\{1}", BaseGlobal.RootPath, Image.Name);
            if (!File.Exists(path))
                return;
            string key = string.Format("LuckyItem.Bitmp.{0}", Image.Name);
            // The image goes into the schema Description image rectangle, not a rectangle of this
            // item. The key is built from the image name.
            Global.Instance.managerUI.Controller.DrawImageByKey(key, Global.CurSchema.Description.Image.Layout.RectOwn, path);
        }


        #endregion
        /// <summary>
        /// 计算本轮抽几人
        /// </summary>
        /// <returns></returns>
        public int PerGroupCount
        {
            get
            {
                // Ceiling division: 10 prizes over 3 groups gives 3 with remainder 1, so 4 per
                // group.
                if (this.GroupCount == 1)
                    return this.LuckyCount;
                int count = this.LuckyCount / this.GroupCount;
                if (this.LuckyCount % this.GroupCount != 0)
                    count += 1;
                return count;
            }
        }
        /// <summary>
        /// 计算上一轮应抽人数
        /// </summary>
        public int PrevLuckyCount
        {
            get
            {
                if (this.GroupCount == 1)
                    return this.LuckyCount;
                // The last round gets what remains. With 10 prizes, 3 groups and 4 per group, that
                // is 10 − 2 × 4 = 2.
                return (IsOver ? (this.LuckyCount - (this.GroupCount - 1) * this.PerGroupCount) : this.PerGroupCount);
            }
        }
        public void CountCurLuckyCount()
        {
            this._CurLuckyCount = 0;
            if (this.GroupCount == 1)
            {
                this._CurLuckyCount = this.LuckyCount;
                return;
            }
            // The round is capped by what is left. With PerGroupCount 4 and 2 still to draw, the
            // round is 2.
            int remainCount = this.LuckyCount - DidCount;
            int cur = this.PerGroupCount;
            this._CurLuckyCount = (cur > remainCount) ? remainCount : cur;
        }
        /// <summary>
        /// 本轮抽几人
        /// </summary>
        public int CurLuckyCount
        {
            get
            {
                if (_CurLuckyCount == 0 && this._CurLuckyCount == 0)
                    CountCurLuckyCount();
                return _CurLuckyCount;
            }
        }
        /// <summary>
        /// 本轮中奖的组索引
        /// </summary>
        public int CurGroupIndex
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// 计算参数
        /// </summary>
        /// <param name="show_count"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="rowCount"></param>
        /// <param name="colWidth"></param>
        /// <param name="rowHeight"></param>
        public void countParam(int show_count, float width, float height,
            out int rowCount, out float colWidth, out float rowHeight)
        {
            // Column width is the width minus the gaps, split evenly and truncated. Width 1000
            // with 3 columns and a gap of 20 gives (1000 − 40) / 3 = 320.
            colWidth = (int)((width - (this.ColumnCount - 1) * Global.CurSchema.ColumnHeaders.GridSpace) / this.ColumnCount);
            // Rows are rounded up: 7 names in 3 columns need 3 rows.
            rowCount = show_count / this.ColumnCount + ((show_count % this.ColumnCount) != 0 ? 1 : 0);
            // Each row gets an equal, truncated share of the height.
            rowHeight = (int)(height / rowCount);
        }
        /// <summary>
        /// 获取滚屏姓名用于显示
        /// </summary>
        /// <returns></returns>
        public List<Model.Goal> GetShowNames()
        {
            // Returns a copy taken under the lock, so callers can iterate it while generateNames
            // replaces the contents.
            List<Model.Goal> ret = new List<Model.Goal>();
            lock (this.lockShowGoals)
            {
                ret.AddRange(ShowGoals);
            }
            return ret;
        }
        /// <summary>
        /// 滚动屏显示
        /// </summary>
        public void ShowScroll()
        {
            float colWidth = 0;
            float rowHeight = 0;
            int colCount = this.ColumnCount;

            Size autoSize = new Size(Global.CurSchema.ColumnHeaders.ColSpace, Global.CurSchema.ColumnHeaders.RowSpace);
            int total_count = ShowGoals.Count;
            int rowCount = total_count / colCount + (total_count % colCount != 0 ? 1 : 0);
            int headerHeight = Global.CurSchema.ColumnHeaders.RowHeight;
            if (!Global.CurSchema.ColumnHeaders.IsShowHeader) {
              headerHeight = 0;
            }
            
            // The grid area is the schema scroll area minus the header band, when a header is
            // shown.
            float width = Global.CurSchema.ScrollArea.Layout.RectOccupy.Width ;
            float height = Global.CurSchema.ScrollArea.Layout.RectOccupy.Height - headerHeight;
            float oriLeft = Global.CurSchema.ScrollArea.Layout.RectOccupy.Left;
            float oriTop = Global.CurSchema.ScrollArea.Layout.RectOccupy.Top + headerHeight;
            // Replaces the rowCount computed just above with the one from countParam.
            countParam(this.ShowGoals.Count, width, height, out rowCount, out colWidth, out rowHeight);
            if (colCount == 0)
                colCount = this.ShowCount;

            // A snapshot taken under the lock; every name drawn below comes from this copy.
            List<Model.Goal> ShowNames = new List<Model.Goal>();
            lock (lockShowGoals)
            {
                ShowNames.AddRange(this.ShowGoals);
            }
            LuckyFont scrollFont = Global.CurSchema.ScrollArea.Font;
            LuckyFont headFont = Global.CurSchema.ColumnHeaders.Font;
            Color bkColor = BaseController.HalfTransparent;
            // Header and cell backgrounds are filled only when IsShowBGAlpha is set, and then with
            // the schema background color.
            if (Global.CurSchema.BGEffect.IsShowBGAlpha)
            {
                bkColor = Global.CurSchema.BGEffect.BGColor;
            }

            // Each extend column gets a share of a name column's width in proportion to its
            // configured Width against this total.
            int totalWidth = Global.CurSchema.GetTotalExtendColumnsWidth();
            
            // Names run down the columns: column c starts at name c × rowCount. Inside each name
            // column, the extend columns are laid out left to right.
            for (int col_index = 0; col_index < colCount; col_index++)
            {
                float exLeft = oriLeft + col_index * colWidth + col_index * Global.CurSchema.ColumnHeaders.GridSpace;
                // All ten extend-column slots are visited. A hidden column skips the exLeft
                // advance at the end of the loop, so it takes up no width.
                for(int exIndex = 0; exIndex < 10; exIndex++) {
                  
                  int i = col_index * rowCount;
                  float top = oriTop - headerHeight;
                  
                  ExtendColumn ec = Global.CurSchema.ColumnHeaders.ExtendColumns[exIndex];
                  if(!ec.IsShow) {
                    continue;
                  }
                  SizeF sf = Global.Controller.MeasureString(headFont, ec.Name);
                 
                  // For example, with totalWidth 300, ec.Width 100, colWidth 320 and ColSpace 10,
                  // the width is 320 / 3 − 10 ≈ 96.7.
                  float  w =  1.0f * ec.Width / totalWidth * colWidth - Global.CurSchema.ColumnHeaders.ColSpace;
                  // Offset that centres the header text within its column.
                  float dx = w / 2 - sf.Width/2;
                  float exTop = top + headerHeight;
                  float left = exLeft + w + Global.CurSchema.ColumnHeaders.ColSpace;;
                
                  if (Global.CurSchema.ColumnHeaders.IsShowHeader)
                  {
                      // Vertically centres the header text in the band above the grid.
                      int y = (int)(oriTop - (headerHeight - autoSize.Height) / 2 - (int)(sf.Height/2));
                      RectangleF rect = new RectangleF(exLeft, top, w, headerHeight);
                      if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                      {
                          Global.Controller.FillRectangle(bkColor, rect);
                      }
                      Global.Controller.DrawText( ec.Name, headFont, exLeft + dx , y);
                  }
                  // Reuses height as the cell height: the row height minus twice RowSpace. Row r
                  // then starts at exTop + 2·RowSpace + r·rowHeight. With rowHeight 50 and
                  // RowSpace 5, cells are 40 high, at exTop + 10, then + 60.
                  height = rowHeight - 2*autoSize.Height;
                  
                  for (int row_index = 0; row_index < rowCount; row_index++)
                  {
                      // Slots past the end of the snapshot are skipped, so the last column may be
                      // short.
                      if (i > ShowNames.Count - 1)
                      {
                          continue;
                      }
                      Model.Goal g = ShowNames[i];

                      //获取行 列 索引值，用于显示序号
                      int index = row_index + 1 + col_index * rowCount;
                      // The text depends on the extend column. It gets the goal and its 1-based
                      // column-major serial number: with rowCount 4, column 1, row 0 is number 5.
                      string goalText = ec.getGoalText(g, index, false);
                      
                      SizeF sf_goal = Global.Controller.MeasureString(scrollFont, goalText);
                      float wordCount = sf_goal.Width / autoSize.Width;
                      top = exTop + 2* autoSize.Height + row_index * (height + 2 * autoSize.Height);
                      
                      RectangleF rect_2 = new RectangleF(exLeft, top, w, height);
                      if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                      {
                          Global.Controller.FillRectangle(bkColor, rect_2);
                      }

                      // A column with its own font overrides the scroll-area font for its cells.
                      if (ec.OwnerFont == null)
                      {
                          // 单行完全靠列宽，有具体单元格设置才会起作用
                          Global.Controller.DrawText(goalText, scrollFont, rect_2);
                      }
                      else
                      {
                          Global.Controller.DrawText(goalText, ec.OwnerFont, rect_2);
                      }
                      i++;
                  }

                  // Moves right by this column's width plus ColSpace, ready for the next visible
                  // extend column.
                  exLeft = left;
                }
            }
        }
        /// <summary>
        /// 是否追加模式
        /// </summary>
        public bool IsAppendMode { get; set; }

        /// <summary>
        /// Turns preGoalNames into new goals, numbered after get_last_index(false) and tagged with
        /// the next batch. They are added to Luckys and to a queued LuckyResult, and published
        /// through transferGoal.
        /// </summary>
        public void transferNames() {
            LuckyResult result = new LuckyResult();
            result.LuckyItem = this;
            int index = BLL.Goal.get_last_index(false);
            int count = 1;
            int batch_id = BatchId;
            List<Model.Goal> gs = new List<Model.Goal>();
            foreach (Model.Number name in this.preGoalNames) {
                Model.Goal goal = new Model.Goal();
                goal.from_number(name);
                // For example, a last index of 12 numbers the new goals 13, 14 and on.
                goal.Index = index + count;
                goal.BatchId = batch_id + 1;
                goal.LuckyItemNumber = this.Number;
                goal.Time = System.DateTime.Now;
                goal.Status = GoalStatus.New;
                goal.IsAllowRepeat = this.IsAllowRepeatGoal ? 1 : 0;
                gs.Add(goal);
                this.Luckys.Add(goal);
                result.AddLuckyName(goal);
                count++;
            }
           
            if (this.IsAppendMode) {
                // 作废当前抽签的号并恢复号码用于补抽
                List<Model.Goal> cancelGoals = BLL.Goal.query(Number, Model.Goal.get_list_status(3));
                // In append mode, new goals are paired by position with the goals CancelCount
                // counts, and only when both lists have the same length. On a mismatch, nothing is
                // appended or logged, but the result is still queued.
                if (cancelGoals.Count == gs.Count) {
                    List<string> loginfos = new List<string>();
                    for (int i = 0; i < gs.Count; i++) {
                        BLL.Goal.append(gs[i], cancelGoals[i]);
                        string logInfo = string.Format("{0} 作废: {1} 补抽：{2}", Title.Caption, cancelGoals[i].ShowNumber, gs[i].ShowNumber);
                        loginfos.Add(logInfo);
                    }
                    BLL.Log.batch_add(Model.LogType.Result, loginfos);
                }
            }
            
            {
                // lock_list guards TaskManager's results queue. Each result is keyed by a fresh
                // GUID.
                lock(TaskManager.Instance.lock_list) {
                    TaskManager.Instance.results.Enqueue(Guid.NewGuid().ToString(), result);
                }
            }
            this.IsGenerateResult = false;
            // 通知 保存线程保存结果
            TaskManager.Instance.Action = TaskAction.SaveResult;
            string music_path = string.Format("{0}\\Schema\\Music\\Goal\\{1}", System.Windows.Forms.Application.StartupPath, Global.CurSchema.GoalMusic.Name);
            Mp3Manager.Instance.AsynPlay(music_path, false);

            // transferGoal is replaced under its lock, so a reader holding lockTransfer sees
            // either the old batch or the new one, never a mix.
            lock(this.lockTransfer) {
                this.transferGoal.Clear();
                this.transferGoal.AddRange(gs);
            }

            // In "Everyone" print mode, each batch is queued for printing, keyed by the current
            // tick count.
            if (BLL.Setting.get_setting_value("Print.Mode") == "Everyone") {

                PrintEntity pe = new PrintEntity();
                pe.goals.AddRange(gs);
                pe.li = this;
                PrintManager.Instance.caches.Enqueue(System.DateTime.Now.Ticks.ToString(), pe);
            }
            
        }
        /// <summary>
        /// 开始抽取名单
        /// </summary>
        public void generateNames() {
            int curLuckyCount = 0;
            // Append mode redraws exactly as many names as have been cancelled; otherwise the
            // current round size is used.
            if (this.IsAppendMode) {
                curLuckyCount = this.CancelCount;
            } else {
                curLuckyCount = this.CurLuckyCount;
            }
            Global.Instance.mqDebug.SetValue("generateNames", string.Format("generateNames begin. {0} {1} StopStepCount:{2}",
                Title.Caption,
                this.Status, this.StopStepCount));
           // Slows the scroll as it stops. StopStepCount 5 sleeps 100 ms, 4 sleeps 200, up to 2 at
           // 400, and 1 sleeps 500. One step is consumed per call.
           if (this.StopStepCount > 0)
            {
                if (this.StopStepCount == 1)
                {
                    Thread.Sleep(500);
                }
                else if (this.StopStepCount > 1)
                {
                    Thread.Sleep((6 - this.StopStepCount) * 100);
                }
                this.StopStepCount--;
            }
            // The check uses the decremented count. A Stop with StopStepCount 1 therefore sleeps
            // 500 ms, drops to 0 and produces the result in the same call.
            if ((Status == LuckyRunStatus.Stop) && (this.StopStepCount == 0))
            {
              // IsGenerateResult is cleared further down, so later calls in Stop take the history
              // branch instead of producing the result again.
              if(this.IsGenerateResult) {
                Global.Instance.mqDebug.SetValue("GenerateResult", string.Format("GenerateResult begin. cur_lucky_count:{0}",
                    curLuckyCount));
                // Marks the start time that the DebugInfo line below measures from.
                Global.Instance.gDateTime = DateTime.Now;
                Global.Instance.gTestFlag = true;
                //初始化结果集
                LuckyResult result = new LuckyResult();
                result.LuckyItem = this;
                int id = BLL.Goal.get_last_index(false);
                int count = 1;
                int batch_id = BatchId;
                // 更新显示的结果集
                List<Model.Goal> results = BLL.Goal.query(Title.Caption, Model.Goal.get_list_status(Const.GoalStatus.Name), this.ShowCount);
                lock (this.lockShowGoals)
                {
                    this.ShowGoals.Clear();
                    this.ShowGoals.AddRange(results);
                }

                WinAPI.SendMessage(Global.Controller.Handler, 1025, 1, 0);
                // TimeSpan.Milliseconds is only the millisecond part (0–999) of the elapsed time.
                Global.schemaManager.DebugInfo = "名单：" + (DateTime.Now - Global.Instance.gDateTime).Milliseconds.ToString();
                results = BLL.Goal.query(Title.Caption, Model.Goal.get_list_status(Const.GoalStatus.Name), curLuckyCount);
                if (!string.IsNullOrEmpty(Global.CurSchema.GoalMusic.Name)) {
                    string path = string.Format("{0}\\Schema\\Music\\Goal\\{1}",
                        Application.StartupPath, Global.CurSchema.GoalMusic.Name);
                    Mp3Manager.Instance.AsynPlay(path, false);
                }
                // In append mode, the loaded goals go only to BLL.Goal.append, paired by position
                // with the goals CancelCount counts. Luckys and the queued result receive no
                // names.
                if (this.IsAppendMode) {
                    // 作废当前抽签的号并恢复号码用于补抽
                    List<Model.Goal> cancelGoals = BLL.Goal.query(Title.Caption, Model.Goal.get_list_status(3));
                    if (cancelGoals.Count == results.Count) {
                        List<string> loginfos = new List<string>();
                        for (int i = 0; i < results.Count; i++) {
                            BLL.Goal.append(results[i], cancelGoals[i]);
                            string logInfo = string.Format("{0} 作废: {1} 补抽：{2}", Title.Caption, cancelGoals[i].ShowNumber, results[i].ShowNumber);
                            loginfos.Add(logInfo);
                        }
                        BLL.Log.batch_add(Model.LogType.Result, loginfos);
                    }
                } else if (results.Count == curLuckyCount) {
                    foreach (Model.Goal goal in results)
                    {
                        goal.Index = id + count;
                        goal.BatchId = batch_id + 1;
                        goal.Time = System.DateTime.Now;
                        goal.Status = GoalStatus.New;
                        this.Luckys.Add(goal);
                        result.AddLuckyName(goal);
                        count++;
                    }
                }
                {
                    lock(TaskManager.Instance.lock_list) {
                        TaskManager.Instance.results.Enqueue(Guid.NewGuid().ToString(), result);
                    }    
                }
                
                this.IsGenerateResult = false;
                // 通知 保存线程保存结果
                TaskManager.Instance.Action = TaskAction.SaveResult;
                // "Everyone" prints each batch. "EveryLI" prints the whole item once Luckys holds
                // all prizes: with 10 prizes drawn as 4, 4 and 2, printing happens after the third
                // batch.
                if (BLL.Setting.get_setting_value("Print.Mode") == "Everyone") {

                    PrintEntity pe = new PrintEntity();
                    pe.goals.AddRange(results);
                    pe.li = this;
                    PrintManager.Instance.caches.Enqueue(System.DateTime.Now.Ticks.ToString(), pe);
                } else if(BLL.Setting.get_setting_value("Print.Mode") == "EveryLI" && this.LuckyCount == this.Luckys.Count) {

                    PrintEntity pe = new PrintEntity();
                    pe.goals.AddRange(this.Luckys);
                    pe.li = this;
                    PrintManager.Instance.caches.Enqueue(System.DateTime.Now.Ticks.ToString(), pe);
                }

                
              }  else if(this.ShowGoals.Count == 0) {
                // 当切换到抽签状态下，则显示保存的历史记录
                List<Model.Goal> batchList = BLL.Goal.query_lastest_batch(this.Title.Caption);
                lock (this.lockShowGoals)
                {
                    if (batchList.Count >= this.ShowCount) {
                        this.ShowGoals = batchList.GetRange(0, this.ShowCount);
                    }
                }
              }
            }
            
            else if ((Status == LuckyRunStatus.Start) || (StopStepCount > 0))
            {
                List<Model.Number> ShowNames = null;
                // Samples curLuckyCount distinct names from the pool. An empty pool returns early
                // and leaves the display unchanged.
                ShowNames = this.query_from_caches_for_scroll(curLuckyCount);
                if (ShowNames.Count == 0)
                    return;

                int id = BLL.Goal.get_last_index(false);
                int count = 1;
                List<Model.Goal> all_show_goals = new List<Model.Goal>();
                // Append mode loads the goals CancelCount counts, so the scroll can reuse their
                // serial numbers when the counts match.
                if (IsAppendMode) {
                    all_show_goals = BLL.Goal.query(Title.Caption, Model.Goal.get_list_status(3));
                }
                Random random = new Random((int)System.DateTime.Now.Ticks);
                // When the round is larger than the display, the numbering base is random, from 1
                // up to curLuckyCount − ShowCount − 1, so the serials on screen vary.
                if (curLuckyCount > this.ShowCount)
                {
                    id = random.Next(1, curLuckyCount - this.ShowCount);
                }
                // The sample holds curLuckyCount names, so every index below this bound is within
                // it.
                int maxCount = Math.Min(curLuckyCount ,this.ShowCount);
               
                List<Model.Goal> goals = new List<Model.Goal>();
                for (int i = 0; i < maxCount; i++)
                {
                    Model.Number name = ShowNames[i];
                    Model.Goal goal = new Model.Goal();
                    goal.ShowNumber = name.KeyValue;
                    goal.NumberId = name.Id;
                    goal.from_number(name);
                    if (IsAppendMode) {
                        if (all_show_goals.Count == ShowNames.Count) {
                            goal.Index = all_show_goals[i].Index;
                        }
                    } else {
                        goal.Index = id + count;
                    }
                    // Scroll goals are for display only. They are never stored, and they carry the
                    // current batch id, not the next one.
                    goal.BatchId = this.BatchId;
                    goal.LuckyItemNumber = this.Title.Caption;
                    goal.Time = System.DateTime.Now;
                    goal.Status = GoalStatus.New;
                    goal.IsAllowRepeat = this.IsAllowRepeatGoal ? 1 : 0;
                    goals.Add(goal);
                    count++;
                }
                lock (lockShowGoals)
                {
                    this.ShowGoals.Clear();
                    this.ShowGoals.AddRange(goals);
                }
            }
        }
        // 获取需要排除的名单ids
        private string get_except_ids(bool isPrepare) {
            // Collects the NumberIds of this item's goals in status list 0 as "4,9". The trailing
            // comma is cut, and with no goals the result is "".
            string except_ids = "";
            foreach (Model.Goal goal in BLL.Goal.query(this.Title.Caption, Model.Goal.get_list_status(0))) {
                except_ids += string.Format("{0},", goal.NumberId);
            }
           
            if (except_ids.Length > 0) {
                except_ids = except_ids.Substring(0, except_ids.Length - 1);
            }
            if (Obremex.CommonLib.App.Global.IsDebugMode)
                Log.OutputInfo("ids:" + except_ids);
            return except_ids;
        }

        public void clear_pre_names() {
            this.preGoalNames.Clear();
        }

        public void clear_pre_show_names() {
            this.prepare_show_names.Clear();
        }
        /// <summary>
        /// A partial Fisher–Yates shuffle over a copy of the pool. Step k picks a random slot in
        /// [k, total), takes its name and moves slot k's name into it, so no name is taken twice
        /// and the pool itself is unchanged. count must not exceed the pool size; a larger count
        /// throws.
        /// </summary>
        public List<Model.Number> query_from_caches_for_scroll(int count) {
            if (this.prepare_show_names.Count == 0) {
                return new List<Model.Number>();
            }
            int total = this.prepare_show_names.Count;
            int index = 0;
            List<Model.Number> rets = new List<Model.Number>();

          
            Random random = new Random((int)System.DateTime.Now.Ticks);

            List<Model.Number> list = new List<Model.Number>();
            list.AddRange(this.prepare_show_names);
            for (int i = 1; i <= count; i++) {
                int ran = random.Next(index, total);
                Model.Number number = list[ran];
                list[ran] = list[index];
                rets.Add(number);
                index++;
            }
            return rets;
        }

        /// <summary>
        /// The quota draw of curLuckyCount places: each group draws what its quota still lacks,
        /// within the places left, leaving out exceptIds; the rest come from everyone not yet drawn.
        /// </summary>
        private List<Model.Number> query_quota_names(int curLuckyCount, string exceptIds) {
            List<Model.Number> names = new List<Model.Number>();
            foreach(LuckyQuota lq in this.Quotas) {
                if (lq.Count == 0) continue;
                // 之前抽过的
                int quotaDidCount = 0;
                // Counts this item's stored goals (status list 10) whose name belongs to the
                // quota's group. Each goal costs a name lookup and a group lookup, repeated for
                // every quota.
                foreach(Model.Goal g in BLL.Goal.query(Title.Caption, Model.Goal.get_list_status(10))) {
                  Model.NameGroup group = BLL.NameGroup.get_group(BLL.LuckyName.query(g.NumberId).GroupId);
                  if (group != null && group.GroupName == lq.GroupName) {
                      quotaDidCount++;
                  }
                }
                // For example, a quota of 3 with 1 already drawn asks for min(2, places still
                // open).
                if (quotaDidCount < lq.Count) {
                    // A group gets no more than the places still open.
                    List<Model.Number> tmps = BLL.LuckyName.query_random(Math.Min(lq.Count - quotaDidCount, curLuckyCount - names.Count), this.IsAllowRepeatGoal, true, exceptIds, "", lq.GroupName);
                    if (tmps.Count > 0) {
                        names.AddRange(tmps);
                    }
                }
            }
            // 获取其余抽签号码，不受指标设置约束
            int left = curLuckyCount - names.Count;
            if (left > 0) {
              // Names already drawn for the groups are left out too.
              string fillIds = exceptIds;
              foreach (Model.Number name in names) {
                  fillIds += string.Format(",{0}", name.Id);
              }
              // Trim removes the leading comma left when exceptIds is empty: "" plus ",7" becomes
              // "7".
              List<Model.Number> tmps = BLL.LuckyName.query_random(left, this.IsAllowRepeatGoal, true, fillIds.Trim(','), ""); ;
              if (tmps.Count > 0) {
                names.AddRange(tmps);
              }
            }
            return CollectionHelper.Random<Model.Number>(names);
        }

        /// <summary>
        /// Redraws as many names as have been cancelled, leaving out every name in this item's
        /// status list 99. Each name is stored as a Prepare goal that takes the Index of the
        /// cancelled goal at the same position. It always returns true.
        /// </summary>
        public bool pre_generate_append_goal_names() {
            List<Model.Number> preGoalNames = new List<Model.Number>();
            int curLuckyCount = this.CancelCount;
           
            preGoalNames.Clear();
            string exceptIds = "";
            foreach (Model.Goal did in BLL.Goal.query(this.Number, Model.Goal.get_list_status(99))) {
                exceptIds += string.Format("{0},", did.NumberId);
            }
            if (exceptIds.Length > 0) {
                exceptIds = exceptIds.Substring(0, exceptIds.Length - 1);
            }
          
            // The plain random draw, replaced below when quotas apply.
            preGoalNames = BLL.LuckyName.query_random(curLuckyCount, this.IsAllowRepeatGoal, true, exceptIds);

            // 配额逻辑
            if (this.QuotaIsUsed) {
                preGoalNames = query_quota_names(curLuckyCount, exceptIds);
            }

            int index = BLL.Goal.get_last_index(this.Number);
            int count = 1;
            int batch_id = BatchId;
            List<Model.Goal> gs = BLL.Goal.query(this.Number, Model.Goal.get_list_status(3));
            List<Model.Goal> goals = new List<Model.Goal>();
            foreach (Model.Number name in preGoalNames) {
                Model.Goal goal = new Model.Goal();
                goal.from_number(name);
                // Takes the serial of the matching cancelled goal, so the names drawn must not
                // outnumber the goals in gs.
                goal.Index = gs[count - 1].Index;
                goal.BatchId = batch_id + 1;
                goal.LuckyItemNumber = this.Title.Caption;
                goal.Time = System.DateTime.Now;
                goal.Status = GoalStatus.Prepare;
                goal.IsAllowRepeat = this.IsAllowRepeatGoal ? 1 : 0;
                goals.Add(goal);
                count++;
            }
            BLL.Goal.batch_add(goals);
            return true;
        }

        /// <summary>
        /// 生成预抽名单
        /// </summary>
        public bool pre_generate_goal_names(bool isFromPrepare = true) {
            // Unlike generateNames, the non-append path prepares every remaining prize at once:
            // LuckyCount 10 with 4 drawn prepares 6.
            int curLuckyCount = 0;
            if (this.IsAppendMode) {
                curLuckyCount = this.CancelCount;
            } else {
                curLuckyCount = this.LuckyCount - this.DidCount;
            }
            List<Model.Number> result = new List<Model.Number>();
            string except_ids = get_except_ids(isFromPrepare);
            // Names listed by get_except_ids are left out of the draw.
            result = BLL.LuckyName.query_random(curLuckyCount, this.IsAllowRepeatGoal, isFromPrepare, except_ids);

            // 随机打乱名单顺序
            if (!this.IsGoalByOrderInWhiteNames) {
                // Moves a random remaining element into tmp until result is empty, giving a
                // uniform shuffle. With 3 names, the first pick is one of 3, the next one of 2.
                List<Model.Number> tmp = new List<Model.Number>();

                Random ran = new Random((int)System.DateTime.Now.Ticks);
                int toalLuckyCount = result.Count;
                for (int i = 0; i < toalLuckyCount; i++) {
                    int ranIndex = ran.Next(0, result.Count);
                    tmp.Add(result[ranIndex]);
                    result.RemoveAt(ranIndex);
                  }
                result.Clear();
                result.AddRange(tmp);
            }

            // Quotas replace the shuffled list with per-group draws that exclude names already
            // listed by get_except_ids. Groups with a zero quota contribute nothing. Each group
            // draws what its quota still lacks, within the places left; the rest of the places
            // are drawn from everyone.
            if (this.QuotaIsUsed) {
                result = query_quota_names(curLuckyCount, except_ids);
            }
            int index = 0;
            if (this.IsTemp) {
                index = BLL.Goal.get_last_index(false);
            } else {
                index = BLL.Goal.get_last_index(true);
            }
            int count = 1;
            int batch_id = BatchId;

            List<Model.Goal> goals = new List<Model.Goal>();
            // Append mode reuses, by position, the serials of the goals CancelCount counts. This
            // happens only when the counts match; otherwise goals stays empty and nothing is
            // stored.
            if (this.IsAppendMode) {
                 List<Model.Goal> gs = BLL.Goal.query(this.Number, Model.Goal.get_list_status(3));
                 if (gs.Count == result.Count) {
                     foreach (Model.Number name in result) {
                         Model.Goal goal = new Model.Goal();
                         goal.from_number(name);
                         goal.Index = gs[count - 1].Index;
                         goal.BatchId = batch_id + 1;
                         goal.LuckyItemNumber = this.Title.Caption;
                         goal.Time = System.DateTime.Now;
                         goal.Status = GoalStatus.Prepare;
                         goal.IsAllowRepeat = this.IsAllowRepeatGoal ? 1 : 0;
                         goals.Add(goal);
                         count++;
                     }
                 }

            } else {
                // New goals are numbered consecutively after the last index: an index of 20 with 6
                // names gives 21 to 26.
                foreach (Model.Number name in result) {
                    Model.Goal goal = new Model.Goal();
                    goal.from_number(name);
                    goal.Index = index + count;
                    goal.BatchId = batch_id + 1;
                    goal.LuckyItemNumber = this.Title.Caption;
                    goal.Time = System.DateTime.Now;
                    goal.Status = GoalStatus.Prepare;
                    goal.IsAllowRepeat = this.IsAllowRepeatGoal ? 1 : 0;
                    goals.Add(goal);
                    count++;
                }
            }
            // Stores all prepared goals with Prepare status in one batch and returns true
            // regardless of how many were drawn.
            BLL.Goal.batch_add(goals);
            return true;
        }
        /// <summary>
        /// 预先生成滚屏名单
        /// </summary>
        public void pre_generate_show_names() {
            int curLuckyCount = 0;
            if (this.IsAppendMode) {
                curLuckyCount = this.CancelCount;
            } else {
                curLuckyCount = this.CurLuckyCount;
            }
            
            // The pool is at least one round in size. The raised value stays in the field for
            // later calls.
            if(max_cache_count < curLuckyCount) {
                max_cache_count = curLuckyCount;
            }
            this.prepare_show_names = BLL.LuckyName.query_random(max_cache_count, this.IsAllowRepeatGoal, false, "");
        }
        #endregion
        #region attribute property
        /// <summary>
        /// 是否允许重复中奖
        /// </summary>
        public bool IsAllowRepeatGoal { get; set; }
        /// <summary>
        /// 获取已抽取人数
        /// </summary>
        public int DidCount
        {
            get
            {
                // Counts this item's goals in the Drawn status; OverCount below runs the same
                // query.
                return BLL.Goal.get_goal_count(Number, Model.Goal.get_list_status(Const.GoalStatus.Drawn));
            }
        }
        /// <summary>
        /// 获取待揭晓获奖人数
        /// </summary>
        public int PrepareCount
        {
            get
            {
                // Keyed by the caption directly, which is the same value as Number.
                return BLL.Goal.get_goal_count(Title.Caption, Model.Goal.get_list_status(Const.GoalStatus.Name));
            }
        }
        /// <summary>
        /// 获取作废获奖人数
        /// </summary>
        public int CancelCount
        {
            get
            {
                // The size of the append-mode redraw in generateNames, pre_generate_goal_names and
                // pre_generate_append_goal_names.
                return BLL.Goal.get_goal_count(Number, Model.Goal.get_list_status(3));
            }
        }
        /// <summary>
        /// 获取已获奖人数
        /// </summary>
        public int ConfirmCount
        {
            get
            {
                return BLL.Goal.get_goal_count(Number, Model.Goal.get_list_status(2));
            }
        }
        /// <summary>
        /// 获取兑换结束人数
        /// </summary>
        public int OverCount
        {
            get
            {
                return BLL.Goal.get_goal_count(Number, Model.Goal.get_list_status(Const.GoalStatus.Drawn));
            }
        }
        /// <summary>
        /// 获取新获奖人数
        /// </summary>
        public int NewCount
        {
            get
            {
                return BLL.Goal.get_goal_count(Number, Model.Goal.get_list_status(1));
            }
        }
        /// <summary>
        /// 姓名列表显示列数
        /// </summary>
        public int ColumnCount { get; set; }
        # endregion
        #region duplicate function
        /// <summary>
        /// 复制当前对象
        /// </summary>
        /// <returns></returns>
        public LuckyItem Clone()
        {
            // Title is cloned through Title.Clone. Status, Luckys and Quotas are not copied: the
            // clone starts with None, an empty Luckys list and null Quotas, as the constructor
            // leaves them.
            return new LuckyItem()
            {
                ColumnCount = this.ColumnCount,
                LuckyCount = this.LuckyCount,
                ShowCount = this.LuckyCount,
                IsShowScroll = this.IsShowScroll,
                Title = this.Title.Clone(),
                Image = this.Image,
                IsAllowRepeatGoal = this.IsAllowRepeatGoal,
                IsTemp = this.IsTemp,
                RuleDescription = this.RuleDescription,

                IsGoalByOrderInWhiteNames = this.IsGoalByOrderInWhiteNames,
                IsScrollOnlyInWhiteNames = this.IsScrollOnlyInWhiteNames,
                LIShowType = this.LIShowType,
                nameGroup = this.nameGroup
            };
        }

        #endregion
        #region serialize
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static LuckyItem LoadFromXml(XmlNode node)
        {
            // Starts from constructor defaults, so every attribute missing from the node keeps its
            // default value.
            LuckyItem item = new LuckyItem();

            item.Title = LuckyTitle.LoadFromXml(node, "Title");
            item.RuleDescription = Xml.ReadStringAttributeValue(node, "RuleDescription", "");

            XmlAttribute attribute = node.Attributes["LuckyCount"];
            if (attribute != null)
            {
                // int.Parse throws a FormatException on a non-integer value. A missing attribute
                // leaves LuckyCount at 0.
                item.LuckyCount = int.Parse(attribute.Value);
            }
            // ShowCount falls back to LuckyCount when it is absent.
            item.ShowCount = Xml.ReadIntAttributeValue(node, "ShowCount", item.LuckyCount);
            item.IsShowScroll = Xml.ReadBoolAttributeValue(node, "IsShowScroll", item.IsShowScroll);
            string s = Xml.ReadStringAttributeValue(node, "LIShowType", LIShowType.Once.ToString());
            // Text that matches none of the three names leaves LIShowType at its default enum
            // value.
            if (s == LIShowType.No.ToString())
            {
                item.LIShowType = LIShowType.No;
            }
            else if (s == LIShowType.Once.ToString())
            {
                item.LIShowType = LIShowType.Once;
            }
            else if (s == LIShowType.Always.ToString())
            {
                item.LIShowType = LIShowType.Always;
            }

            item.RuleDescription = Xml.ReadStringAttributeValue(node, "RuleDescription", "");
            XmlAttribute attrRepeatGoal = node.Attributes["IsAllowRepeatGoal"];
            if (attrRepeatGoal != null)
            {
                // Only "1" means true, matching the "0"/"1" that SaveToXml writes.
                item.IsAllowRepeatGoal = (attrRepeatGoal.Value == "1") ? true : false;
            }
            else
            {
                item.IsAllowRepeatGoal = false;
            }
            item.Image = LuckyImage.LoadFromXml(node, "Image");
            item.ColumnCount = Xml.ReadIntAttributeValue(node, "ColumnCount", 0);
            // A missing or zero ColumnCount becomes the default of 1, which keeps countParam's
            // divisions valid.
            if (item.ColumnCount == 0) {
                item.ColumnCount = item.default_ColumnCount;
            }
            item.IsGoalByOrderInWhiteNames = Xml.ReadBoolAttributeValue(node, "IsGoalByOrderInWhiteNames", false);
            item.IsScrollOnlyInWhiteNames = Xml.ReadBoolAttributeValue(node, "IsScrollOnlyInWhiteNames", false);
            item.Quotas = LuckyQuota.LoadFromXml(node, "Quotas");

            return item;
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="document"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            node.AppendChild(this.Title.SaveToXml(document, "Title"));
            // Number and GroupCount are written here, but LoadFromXml does not read them back; on
            // load, Number comes from the Title child.
            Xml.WriteStringAttributeValue(document, node, "Number", this.Number);
            if (!string.IsNullOrEmpty(RuleDescription))
            {
                Xml.WriteStringAttributeValue(document, node, "RuleDescription", RuleDescription);
            }
            XmlAttribute att = document.CreateAttribute("LuckyCount");
            att.Value = this.LuckyCount.ToString();
            node.Attributes.Append(att);

            Xml.WriteIntAttributeValue(document, node, "ShowCount", this.ShowCount);
            Xml.WriteBoolAttributeValue(document, node, "IsShowScroll", this.IsShowScroll);

            att = document.CreateAttribute("GroupCount");
            att.Value = this.GroupCount.ToString();
            node.Attributes.Append(att);

            XmlNode tmp;
            // The Image child is written only when Image is set. LoadFromXml reads it back through
            // LuckyImage.LoadFromXml.
            if (this.Image != null)
            {
                tmp = this.Image.SaveToXml(document, "Image");
                node.AppendChild(tmp);
            }
            Xml.WriteIntAttributeValue(document, node, "ColumnCount", this.ColumnCount);
            Xml.WriteStringAttributeValue(document, node, "LIShowType", this.LIShowType.ToString());
            Xml.WriteStringAttributeValue(document, node, "RuleDescription", this.RuleDescription);
            att = document.CreateAttribute("IsAllowRepeatGoal");
            att.Value = !this.IsAllowRepeatGoal ? "0" : "1";
            node.Attributes.Append(att);
            Xml.WriteBoolAttributeValue(document, node, "IsGoalByOrderInWhiteNames", this.IsGoalByOrderInWhiteNames);
            Xml.WriteBoolAttributeValue(document, node, "IsScrollOnlyInWhiteNames", this.IsScrollOnlyInWhiteNames);
            // Quotas get a child node only when the list is set and its serializer returns a node.
            if (Quotas != null)
            {
                XmlNode Quotasnode = LuckyQuota.SaveToXml(document, Quotas, "Quotas");
                if (Quotasnode != null)
                {
                    node.AppendChild(Quotasnode);
                }
            }
            return node;
        }
        #endregion
    }
}
