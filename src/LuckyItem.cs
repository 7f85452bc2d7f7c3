/*
 * Models one prize round of a lucky draw. It holds the round's settings, loaded from and saved to
 * XML, and runs the drawing cycle. pre_generate_goal_names picks random names through
 * BLL.LuckyName and stores them as Prepare-status goals. pre_generate_show_names fills an
 * in-memory pool, which generateNames samples to animate the scroll area while Status is Running
 * or a stop countdown is under way. Once Status is Stop, StopStepCount has reached zero and
 * IsGenerateResult is set, generateNames reads the stored goals, fills Luckys and a LuckyResult,
 * and queues the result for TaskManager to save. ShowGoals is shared by generateNames and the
 * drawing code under lockShowGoals, while counts such as DidCount and CancelCount are queried from
 * the database on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml;
using Obremex.CommonLib.App;
using Obremex.CommonLib.IO;
using Obremex.LuckyDraw.Model;
using System.Threading;
using Obremex.LuckyDraw.UI;
using LotteryLib;
using System.Windows.Forms;
using Log = Obremex.CommonLib.App.Log;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// A draggable prize round whose Title caption (exposed as Number) is the key for every goal
    /// query below.
    /// </summary>
    public class LuckyItem : DragObject
    {
        /// <summary>
        /// 标识当前LI是否是临时对象
        /// </summary>
        public bool IsTemp = false;

        /// <summary>
        /// Fallback column count, used by the constructor and by LoadFromXml when the ColumnCount
        /// attribute is missing or zero.
        /// </summary>
        private int default_ColumnCount=1;
        private int default_ColumnWidth=200;
        private int default_RowHeight=50;

        /// <summary>
        /// Cache behind CurLuckyCount. A value of zero makes the getter recompute it; any other
        /// value is returned as is until CountCurLuckyCount runs again.
        /// </summary>
        public int _CurLuckyCount;//当前抽奖数，计算赋值变量
        public bool IsNeedUpdate = false; //是否要重绘

        /// <summary>
        /// Names that transferNames turns into goals, in list order; clear_pre_names empties it.
        /// </summary>
        protected List<Number> preGoalNames = new List<Number>();

        /// <summary>
        /// Built by CountTitleLayout and drawn by DrawTitle, so the layout must be computed before
        /// the first draw or an empty title is drawn.
        /// </summary>
        private string ShowTitle = "";

        /// <summary>
        /// Goals currently shown in the scroll area. generateNames replaces them, and ShowScroll
        /// and GetShowNames read them; all of these lock lockShowGoals around the list.
        /// </summary>
        private List<Goal> ShowGoals = new List<Goal>(); 
        private object lockShowGoals = new object();

        /// <summary>
        /// Guards transferGoal; readers of transferGoal should take this same lock, because
        /// transferNames clears and refills the list inside it.
        /// </summary>
        public object lockTransfer = new object();
        public List<Goal> transferGoal = new List<Goal>();

        /// <summary>
        /// Size requested for the scroll-name pool; pre_generate_show_names raises it to
        /// CurLuckyCount when that is larger and never lowers it.
        /// </summary>
        private int max_cache_count = 10000;

        /// <summary>
        /// Pool filled by pre_generate_show_names and sampled without repeats by
        /// query_from_caches_for_scroll for each scroll frame.
        /// </summary>
        private List<Number> prepare_show_names = new List<Number>(); 
        /// <summary>
        /// Quotas is left null here, which GetQuota and QuotaIsUsed treat the same as having no
        /// quotas.
        /// </summary>
        public LuckyItem() {
            Image = new LuckyImage();
            ColumnCount = default_ColumnCount;
            IsAllowRepeatGoal = false;
            Luckys = new List<Goal>();
            Title = new LuckyTitle();
            Status = LuckyRunStatus.None;
        }

        public LuckyTitle Title { get; set; } //这个分组标志，******一等奖或一等奖********
        public string PrizeName { get; set; }  //奖品名称

        public int LuckyCount { get; set; }  //这个分组中抽奖个数

        public int ShowCount { get; set; }//（主窗体）滚动区域的显示个数，七个奖的个数

        public bool IsShowScroll { get; set; } //是否显示滚动区域，滚动区域包括： 图片，名字等中奖名单

        public LuckyImage Image { get; set; }

        /// <summary>
        /// Fixed at 1, so CountTitleLayout, PerGroupCount, PrevLuckyCount and CountCurLuckyCount
        /// always take their single-group path.
        /// </summary>
        public int GroupCount
        {
            get { return 1; }
        }

        public LIShowType LIShowType { get; set; }

        /// <summary>
        /// 是否根据初始化顺序在中奖名单中读取
        /// </summary>
        public bool IsGoalByOrderInWhiteNames { get; set; }

        /// <summary>
        /// 是否只在中奖名单中滚动
        /// </summary>
        public bool IsScrollOnlyInWhiteNames { get; set; }

        public List<LuckyQuota> Quotas { get; set; }

        /// <summary>
        /// Linear search by exact GroupName; the first matching quota wins, and null comes back
        /// when Quotas is null or no name matches.
        /// </summary>
        public LuckyQuota GetQuota(string groupName)
        {
            if (Quotas == null)
            {
                return null;
            }
            foreach (LuckyQuota quota in Quotas)
            {
                if (quota.GroupName == groupName)
                {
                    return quota;
                }
            }
            return null;
        }

        /// <summary>
        /// 是否使用了开奖分配模式
        /// </summary>
        public bool QuotaIsUsed
        {
            get
            {
                // The round counts as using quotas only when Quotas is non-empty, the global
                // serial equals "Enterprise", and at least one quota has a Count above zero.
                if (Quotas == null)
                {
                    return false;
                }
                if (Quotas.Count == 0)
                {
                    return false;
                }

                if (Obremex.CommonLib.App.Global.Serial != "Enterprise")
                {
                    return false;
                }

                foreach (LuckyQuota quota in Quotas)
                {
                    if (quota.Count > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns 0 both for an unknown group and for a quota whose Count is 0, so callers cannot
        /// tell the two apart.
        /// </summary>
        public int GetQuotaCount(string groupName)
        {
            LuckyQuota quota = GetQuota(groupName);
            if (quota == null)
            {
                return 0;
            }
            return quota.Count;
        }

        public int BatchId
        {
            get
            {
                // Read from the database on every access; goals created in this class take BatchId
                // + 1 as their batch.
                return BLL.Goal.get_last_batch(Number);
            }
        }

        /// <summary>
        /// 已抽奖名单
        /// </summary>
        public List<Goal> Luckys { get;  set; }

        /// <summary>
        /// 是否已抽满
        /// </summary>
        public bool IsOver
        {
            get
            {
                // With LuckyCount 10 and a stored last index of 10 the round is full; raising
                // LuckyCount to 12 makes it open again for two more places.
                return LuckyCount <= BLL.Goal.get_last_index(Number);
            }
        }

        /// <summary>
        /// Only in-memory state is reset here: Luckys is cleared, but stored goals remain, so
        /// DidCount and the other database counts keep their values.
        /// </summary>
        public void Reset()
        {
            Status = LuckyRunStatus.None;
            IsGenerateResult = false;
            IsAppendMode = false;
            Luckys.Clear();
        }

        public LuckyRunStatus Status { get; set; }

        /// <summary>
        /// 表示这个抽奖项是否已经从运行状态变成停止状态，但还没有产生结果
        /// </summary>
        public bool IsGenerateResult { get; set; }

        /// <summary>
        /// Countdown run after a stop. Each generateNames call sleeps and then decrements it, and a
        /// result is produced only once it reaches 0.
        /// </summary>
        public int StopStepCount { get; set; }

        public string Number
        {
            // The title caption doubles as the round's key in the goal queries, so renaming the
            // title detaches the round from its stored goals.
            get { return Title.Caption; }
        }

        public void CountLayout(int scrWidth,int scrHeight)
        {
            // Only the title needs laying out; the scroll area is positioned by the schema.
            CountTitleLayout(scrWidth, scrHeight);
        }

        public void CountTitleLayout(int scrWidth, int scrHeight)
        {
            // When the schema hides the title, ShowTitle and Title.Layout keep whatever the
            // previous call left in them.
            if (!Global.CurSchema.LuckyItemTitle.Layout.IsShow) return;
            string freeText = "";

            // freeText is used only for multi-group rounds; otherwise it stays empty and still
            // takes part in the height measurement.
            if (GroupCount > 1)
            {
                freeText = string.Format("{0}/{1}", DidCount, LuckyCount);
            }

            string total;
            bool isShowUnit = Global.CurSchema.LuckyItemTitle.IsShowTotalCount;
            // The unit defaults to 名 unless the current schema supplies one; with LuckyCount 10
            // and the default unit, total becomes "10名".
            string unit = "名";
            if (!string.IsNullOrEmpty(SchemaManager.Instance.CurrentSchema.LuckyItemUnit))
            {
                unit = SchemaManager.Instance.CurrentSchema.LuckyItemUnit;
            }
            total = LuckyCount.ToString() + unit; ;

            // When the schema turns off the total count, total becomes an empty string and adds
            // nothing to the title or its width.
            if (!isShowUnit)
            {
                total = "";
            }

            string groupTitle = Title.Caption;
            if (Global.CurSchema.LuckyItemTitle.IsShowGroupName && GroupCount > 1)
            {
                // For multi-group rounds the group number is DidCount divided by the group size,
                // plus one; for example, 10 places in 2 groups with 5 done gives 第2组.
                groupTitle += string.Format(" 第{0}组", DidCount / (LuckyCount / GroupCount) + 1);
            }

            SizeF group_size = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, groupTitle);
            SizeF caption_size = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, PrizeName);
            SizeF total_size = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, total);
            SizeF cur_size = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, freeText);

            int space = 10;

            // The centring width is the sum of the three measured parts plus two 10-pixel gaps.
            // For example, 80, 100 and 40 give 240, so the title starts at scrWidth/2 - 120.
            float width = group_size.Width + space +  caption_size.Width + space + total_size.Width;
            float height = Math.Max(Math.Max(group_size.Height, caption_size.Height),
                Math.Max(total_size.Height, cur_size.Height));

            // ShowTitle joins group title, prize name and total with no separators; its own
            // measured size, not the spaced width, becomes the title rectangle's size.
            ShowTitle = "";
            ShowTitle += groupTitle;
            ShowTitle += PrizeName;
            
            ShowTitle += total;

            Size s = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, ShowTitle);

            int left_new = (int)(scrWidth / 2 - width / 2);
            // Vertical placement is taken from the bottom of the schema's title rectangle, and
            // both axes get the schema's X and Y offsets added.
            int top_new = Global.CurSchema.LuckyItemTitle.Layout.RectAuto.Bottom;
            Title.Layout.RectAuto = new Rectangle(left_new + Global.CurSchema.LuckyItemTitle.Layout.XOffset,
                top_new + Global.CurSchema.LuckyItemTitle.Layout.YOffset, s.Width, s.Height);
        }

        private void DrawTitle(float width,float height)
        {
            // Draws ShowTitle at the top-left of Title.Layout.RectOwn; design mode adds an outline
            // of RectOccupy and, while dragging, the drag guides.
            Manager mgr = Manager.Instance;

            //标题
            if (Manager.Instance.IsDesignMode)
            {
                mgr.Controller.DrawRectangle(Const.ColorDefine.Rectangle,
                    Title.Layout.RectOccupy, false,
                    GdiScence.Cache);

                if (Title.Layout.IsDraging)
                {
                    Title.Layout.DrawDragLines();
                }
            }

            mgr.Controller.DrawText(
                ShowTitle,
                Global.CurSchema.ScrollArea.Font,
                Title.Layout.RectOwn.Left,
                Title.Layout.RectOwn.Y,
                GdiScence.Cache
                );
        }

        private void ShowLuckyItemPicture(float width, float height)
        {
            // A round with no image name draws nothing; otherwise the image goes into the schema's
            // description image rectangle.
            if (string.IsNullOrEmpty(Image.Name))
            {
                return;
            }
            Manager.Instance.Controller.DrawLuckyItemImage(this,
                 Global.CurSchema.Description.Image.Layout.RectOwn,
                GdiScence.Cache);
        }

        public int PerGroupCount
        {
            get
            {
                // A ceiling division for several groups; for example, 10 places over 3 groups
                // gives 4 per group.
                if (GroupCount == 1)
                {
                    return LuckyCount;
                }

                int perGroupCount = LuckyCount / GroupCount;
                if (LuckyCount % GroupCount != 0)
                {
                    perGroupCount += 1;
                }
                return perGroupCount;
            }
        }

        public int PrevLuckyCount
        {
            get
            {
                if (GroupCount == 1)
                {
                    return LuckyCount;
                }

                // Once the round is full, the last group holds the remainder; with 10 places, 3
                // groups and 4 per group, that is 10 - 2*4 = 2.
                if (IsOver)
                {
                    return LuckyCount - (GroupCount - 1) * PerGroupCount;
                }
                return PerGroupCount;
            }
        }

        public void CountCurLuckyCount()
        {
            _CurLuckyCount = 0;
            // Example for a single group: LuckyCount 10 with DidCount 4 and IsOver false gives 6;
            // once IsOver holds, the result is 10.
            if (GroupCount == 1)
            {
                // A round given more places after its draw (追加) draws only those; a full round
                // counts all of its places.
                _CurLuckyCount = IsOver ? LuckyCount : LuckyCount - DidCount;
                return;
            }

            // For several groups the next draw takes the smaller of a group's size and what is
            // left; with 10 places, 8 done and 4 per group, that gives 2.
            int remainCount = LuckyCount - DidCount;
            int perGroup = PerGroupCount;

            _CurLuckyCount = perGroup > remainCount ? remainCount : perGroup;
        }

        public int CurLuckyCount
        {
            get
            {
                // The value is computed lazily, so a genuine result of 0 triggers a recomputation,
                // with its database reads, on every access.
                if (_CurLuckyCount == 0)
                {
                    CountCurLuckyCount();
                }
                return _CurLuckyCount;
            }
        }

        public int CurGroupIndex
        {
            get { return 1; }
        }

        public void countParam(int show_count, float width, float height, out int rowCount, out float colWidth, out float rowHeight)
        {
            // Column width and row height are truncated to whole pixels. With 7 names, ColumnCount
            // 2 and an area of 500 by 400, this gives width 250, 4 rows and height 100.
            // ColumnCount must be nonzero, because the integer division for rowCount throws on
            // zero.
            colWidth = (int)(width / ColumnCount);
            
            rowCount = show_count / ColumnCount+(show_count % ColumnCount == 0 ? 0 : 1);
            rowHeight = (int)(height / rowCount);
        }

        public List<Goal> GetShowNames()
        {
            // Returns a copy taken under the lock, so callers can enumerate it while generateNames
            // replaces ShowGoals.
            List<Goal> ls = new List<Goal>();
            lock (lockShowGoals)
            {
                ls.AddRange(ShowGoals);
            }
            return ls;
        }

        //区域的显示，七个名单的显示
        public void ShowScroll()
        {
            // Lays out ShowGoals in ColumnCount blocks. Each block is split into the schema's
            // visible extend columns in proportion to their widths, and every extend column lists
            // the same goals row by row.
            float rowHeight = 0;
            float colWidth = 0;
            int colSpace=Global.CurSchema.ColumnHeaders.ColSpace;
            int rowSpace=Global.CurSchema.ColumnHeaders.RowSpace;
            int colCount = ColumnCount;
            Size spaceSize = new Size(colSpace, rowSpace);

            int resultCount = ShowGoals.Count;
            int rowCount = resultCount / colCount +
                (resultCount % colCount == 0 ? 0 : 1);

            // When headers are hidden, the header height is 0 and the names use the full height of
            // the scroll area.
            int colHeight = Global.CurSchema.ColumnHeaders.RowHeight;
            if (!Global.CurSchema.ColumnHeaders.IsShowHeader)
            {
                colHeight = 0;
            }

            float totalWidth = Global.CurSchema.ScrollArea.Layout.RectOccupy.Width;
            float totalHeight = Global.CurSchema.ScrollArea.Layout.RectOccupy.Height - colHeight;
            float totalLeft = Global.CurSchema.ScrollArea.Layout.RectOccupy.Left;
            float totalTop = Global.CurSchema.ScrollArea.Layout.RectOccupy.Top + colHeight;

            // countParam recomputes rowCount from the goal count and sets column width and row
            // height from the scroll area minus the header band.
            countParam(ShowGoals.Count, totalWidth, totalHeight, out rowCount, out colWidth, out rowHeight);

            // A ColumnCount of 0 makes the loop below use ShowCount as its number of blocks.
            if (colCount == 0)
            {
                colCount = ShowCount;
            }

            // Drawing works on a snapshot, so the lock is held only for the copy and not during
            // the text measuring and drawing.
            List<Goal> ls = new List<Goal>();
            lock (lockShowGoals)
            {
                ls.AddRange(ShowGoals);
            }
            //卡牌名单的样式
            LuckyFont nameFont = SchemaManager.Instance.CurrentSchema.ScrollArea.Font;
            LuckyFont headFont = SchemaManager.Instance.CurrentSchema.ColumnHeaders.Font;

            // Backgrounds are filled only when the schema's IsShowBGAlpha is on; bgColor then
            // comes from the schema, otherwise it keeps the half-transparent default.
            Color bgColor = BaseController.HalfTransparent;
            if (SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha)
            {
                bgColor = Global.CurSchema.BGEffect.BGColor;
            }
            // Sum of the extend column widths; each visible column takes its own width's share of
            // colWidth.
            int extendColumnsWidth = Global.CurSchema.GetTotalExtendColumnsWidth();
            // Goals are placed column by column: with rowCount 4, block 0 shows goals 0 to 3 and
            // block 1 starts at goal 4.
            for (int col = 0; col < colCount; col++)
            {
                float rowLeft = totalLeft+col*colWidth + spaceSize.Width;
                // The loop reads the first ten ExtendColumns entries by index, so the schema must
                // hold at least ten. rowLeft advances only past the visible ones.
                for (int e = 0; e < 10; e++)
                {
                    // goalIndex restarts for each extend column, so every field column of a block
                    // renders the same goals, each through its own getGoalText.
                    int goalIndex = col * rowCount;
                    float headTop = totalTop - colHeight;

                    ExtendColumn ec = Global.CurSchema.ColumnHeaders.ExtendColumns[e];

                    #region when show 状态
                    if (ec.IsShow)
                    {
                        SizeF headSize = D2DTools.MeasureString(headFont, ec.Name);

                        //这个是ColumnHeaders的名字
                        float headLeft = 0;
                        
                        //新增的调整比例代码
                        float currentWidth = (((float)ec.Width / (float)extendColumnsWidth) * colWidth) - (2 * spaceSize.Width);
                        // currentWidth is the column's share minus the spacing on both sides; for
                        // example, width 100 of 400 with colWidth 300 and spacing 5 gives 75 - 10
                        // = 65. Centred columns offset the header by half the free width, and
                        // other alignments leave headLeft at 0.
                        if (ec.Alignment == "Center")
                        {
                            headLeft = currentWidth / 2 - headSize.Width / 2;
                        }

                        float goalTop = headTop + colHeight;
                        float goalLeft = rowLeft + currentWidth;

                        if (Global.CurSchema.ColumnHeaders.IsShowHeader)
                        {
                            // Places the header text vertically within the header band, using the
                            // row spacing and the text height.
                            int colHeadTop = (int)(totalTop - (colHeight - spaceSize.Height) / 2 - (int)(headSize.Height / 2));
                            RectangleF colRect = new RectangleF(rowLeft, headTop, currentWidth, colHeight);
                            if (SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha)
                            {
                                Manager.Instance.Controller.FillRectangle(bgColor, colRect, GdiScence.Cache);
                            }
                            Manager.Instance.Controller.DrawText(ec.Name, headFont, rowLeft + headLeft, colHeadTop, GdiScence.Cache);
                        }

                        // Each name cell leaves twice the row spacing free, so cells are spaced by
                        // rowHeight overall.
                        float goalHeight = rowHeight - (2 * spaceSize.Height);

                        //横向变宽
                        for (int row = 0; row < rowCount; row++)
                        {
                            // Rows past the end of the snapshot are skipped, so the last block may
                            // be only partly filled.
                            if (goalIndex <= (ls.Count - 1))
                            {
                                Goal goal = ls[goalIndex];
                                string showGoalText = ec.getGoalText(goal, false);

                                // Rows step by goalHeight plus twice the spacing; with goalHeight
                                // 40 and spacing 5, row 2 starts at goalTop + 10 + 2*50 = goalTop
                                // + 110.
                                SizeF goalSize = D2DTools.MeasureString(nameFont, showGoalText);
                                //纵向变宽
                                float itemTop = goalTop + (2 * spaceSize.Height) + (row * (goalHeight + 2*spaceSize.Height));
                                
                                if (ec.Alignment == "Center")
                                {
                                    // headLeft is reused to centre each name within its cell; for
                                    // alignments other than Center it stays at 0.
                                    headLeft = currentWidth / 2 - goalSize.Width / 2;
                                }
                                RectangleF goalRect = new RectangleF(rowLeft, itemTop, currentWidth, goalHeight);
                                if (SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha)
                                {
                                    Manager.Instance.Controller.FillRectangle(bgColor,
                                             goalRect,
                                             GdiScence.Cache);
                                }
                                Manager.Instance.Controller.DrawText(showGoalText,
                                    nameFont,
                                    rowLeft + headLeft,
                                    itemTop + goalHeight / 2 - goalSize.Height / 2,
                                    GdiScence.Cache);
                                goalIndex++;
                            }
                        }
                        // The next extend column starts at the end of this one, plus the column
                        // spacing.
                        rowLeft = goalLeft + colSpace;
                    }
                    #endregion
                }

            }

        }

        //是否是增补模式, 在抽奖分配选项中，A选如果是10个名额，但是最后实际B选中奖了10个人但是弃权了1个，这个时候要增补一个人中奖
        public bool IsAppendMode { get; set; }
        /// <summary>
        /// compute a virtual goals
        /// </summary>
        public void transferNames()
        {
            // Turns preGoalNames directly into New goals and treats them as a finished result,
            // numbered after get_last_index(false) with batch BatchId + 1, without reading
            // prepared goals from the database.
            LuckyResult result = new LuckyResult();
            result.LuckyItem = this;

            int lastIndex = BLL.Goal.get_last_index(false);
            int index = 1;
            int batchId = BatchId;
            List<Goal> goals = new List<Goal>();
            foreach (Number number in preGoalNames)
            {
                Goal goal = new Goal();
                goal.from_number(number);
                goal.Index = lastIndex + index;
                goal.BatchId = batchId + 1;
                goal.LuckyItemNumber = this.Number;
                goal.Time = DateTime.Now;
                goal.Status = GoalStatus.New;
                goal.IsAllowRepeat = IsAllowRepeatGoal ? 1 : 0;

                goals.Add(goal);
                Luckys.Add(goal);
                result.AddLuckyName(goal);
                index++;
            }

            // In append mode the new goals are paired with cancelled goals only when the two
            // counts match; otherwise no pairing or log entry is made, but the goals still stay in
            // the result.
            if (IsAppendMode)
            {
                List<Goal> invalidGoals = BLL.Goal.query(Title.Caption,
                    Goal.get_list_status((int)GoalStatus.Cancel), -1);

                //如果放弃了，则调用这个方法，传入放弃的goal和追加的goal
                //理想的情况下为一一对应，无法一一对应，则只是简单的追加
                if (invalidGoals.Count == goals.Count)
                {
                    List<string> infos = new List<string>();

                    for (int i = 0; i < goals.Count; i++)
                    {
                        BLL.Goal.append(goals[i], invalidGoals[i]);
                        string log = string.Format("{0} 作废: {1} 补抽：{2}",
                            Title.Caption,
                            invalidGoals[i].ShowNumber,
                            goals[i].ShowNumber);
                        infos.Add(log);
                    }
                    BLL.Log.batch_add(Model.LogType.Result, infos);
                }
            }

            // The result is queued under TaskManager's lock_list with a new GUID as its key, and
            // only then is TaskManager's action set to SaveResult.
            lock (TaskManager.Instance.lock_list)
            {
                TaskManager.Instance.results.Enqueue(System.Guid.NewGuid().ToString(), result);
            }
            IsGenerateResult = false;
            TaskManager.Instance.Action = TaskAction.SaveResult;
            // Plays the goal music from Schema\Music\Goal under the start-up folder without
            // waiting for it to finish.
            string path = String.Format("{0}\\Schema\\Music\\Goal\\{1}", Application.StartupPath, Global.CurSchema.GoalMusic.Name);
            Mp3Manager.Instance.AsynPlay(path, false); 

            // transferGoal is cleared and refilled under lockTransfer, so a reader holding the
            // lock sees either the previous set or the complete new one.
            lock (lockTransfer)
            {
                transferGoal.Clear();
                transferGoal.AddRange(goals);
            }

            // In the Everyone print mode each batch is queued for printing, keyed by the current
            // tick count.
            if (BLL.Setting.get_setting_value("Print.Mode") == "Everyone")
            {
                PrintEntity entity = new PrintEntity();
                entity.goals.AddRange(goals);
                entity.li = this;
                PrintManager.Instance.caches.Enqueue(DateTime.Now.Ticks.ToString(), entity);
            }

        }
        /// <summary>
        /// 生成名单
        /// 进行一次查询，往showgoals赋值
        /// </summary>
        public void generateNames()
        {
            // The number to draw is the count of cancelled goals in append mode, and otherwise the
            // remaining count of the current group.
            int curCount = 0;
            if (IsAppendMode)
            {
                curCount = CancelCount;
            }
            else
            {
                curCount = CurLuckyCount;
            }


            Global.Instance.mqDebug.SetValue("generateNames", string.Format("generateNames begin. {0} {1} StopStepCount:{2}",
                Title.Caption,Status,StopStepCount));
            // Countdown pacing: StopStepCount 5, 4, 3, 2 and 1 sleep 100, 200, 300, 400 and 500
            // ms, so a countdown from 5 spans five calls and about 1.5 s. Because the decrement
            // comes before the check below, the call that reaches 0 goes straight on to produce
            // the result.
            if (StopStepCount > 0)
            {
                if (StopStepCount == 1)
                {
                    Thread.Sleep(500);
                }
                else if (StopStepCount > 1)
                {
                    Thread.Sleep((6 - StopStepCount) * 100);
                }
                StopStepCount--;
            }

            // The result is produced only after a stop whose countdown has finished; during the
            // countdown the Running branch keeps the names scrolling.
            if (Status == LuckyRunStatus.Stop && StopStepCount == 0)
            {
                // IsGenerateResult lets this branch run once per stop, because it is cleared again
                // after the result is queued.
                if (IsGenerateResult)
                {
                    Global.Instance.mqDebug.SetValue("GenerateResult", string.Format("GenerateResult begin. cur_lucky_count:{0}",curCount));
                    #region when stop and 产生结果
                    Global.Instance.gDateTime = DateTime.Now;
                    Global.Instance.gTestFlag = true;

                    LuckyResult result = new LuckyResult();
                    result.LuckyItem = this;

                    int lastIndex = BLL.Goal.get_last_index(Number);
                    int index = 1;
                    int batchId = BatchId;
                    //取最新的n条数据，n为ShowCount，在ShowScroll中使用
                    List<Goal> showGoals = BLL.Goal.query(Title.Caption, 
                        Goal.get_list_status(Const.GoalStatus.Name), ShowCount);

                    lock (lockShowGoals)
                    {
                        ShowGoals.Clear();
                        ShowGoals.AddRange(showGoals);
                    }

                    if (Manager.Instance.Controller.Handler != null)
                    {
                        // SendMessage is synchronous, so this call waits until the window handles
                        // the ShowResult message.
                        WinAPI.SendMessage(Manager.Instance.Controller.Handler, (int)UIProc.MessageType.ShowResult, 1, (int)ResultType.ShowNumbersOnly);
                    }

                    // TimeSpan.Milliseconds is only the millisecond component, so 1.2 s elapsed is
                    // shown as 200.
                    SchemaManager.Instance.DebugInfo = String.Format("名单：{0}",
                        (DateTime.Now - Global.Instance.gDateTime).Milliseconds.ToString());

                    //取抽奖的人数，比如第一奖是10个人，则数量为10
                    //非增补，count是整体的个数，
                    //增补，count是指定抽放弃的那个人
                    List<Goal> goals = BLL.Goal.query(Title.Caption,
                        Goal.get_list_status(Const.GoalStatus.Name), curCount);

                    if (!string.IsNullOrEmpty(Global.CurSchema.GoalMusic.Name))//音乐播放
                    {
                        string path = String.Format("{0}\\Schema\\Music\\Goal\\{1}", Application.StartupPath, Global.CurSchema.GoalMusic.Name);
                        Mp3Manager.Instance.AsynPlay(path, false);
                    }

                    if (IsAppendMode)//增补结果
                    {
                        //如果放弃了，则调用这个方法，传入放弃的goal和追加的goal
                        //理想的情况下为一一对应，无法一一对应，则只是简单的追加
                        List<Goal> invalidGoals =
                             BLL.Goal.query(Title.Caption, Goal.get_list_status((int)GoalStatus.Cancel), -1);
                        // Replacements are applied only when there are exactly as many cancelled
                        // goals as new ones; otherwise nothing is added to Luckys or to the
                        // result, and an empty result is still queued.
                        if (invalidGoals.Count == goals.Count)
                        {
                            List<string> infos = new List<string>();

                            for (int i = 0; i < goals.Count; i++)
                            {
                                BLL.Goal.append(goals[i], invalidGoals[i]);
                                this.Luckys.Add(goals[i]);
                                result.AddLuckyName(goals[i]);
                                string log = string.Format("{0} 作废: {1} 补抽：{2}",
                                    Title.Caption,
                                    invalidGoals[i].ShowNumber,
                                    goals[i].ShowNumber);
                                infos.Add(log);
                            }
                            BLL.Log.batch_add(Model.LogType.Result, infos);
                        }
                    }
                    else if (goals.Count == curCount)
                    {
                        foreach (Goal goal in goals)
                        {
                            goal.Index = lastIndex + index;
                            goal.BatchId = batchId + 1;
                            goal.Time = DateTime.Now;
                            goal.Status = GoalStatus.New;
                            this.Luckys.Add(goal);
                            result.AddLuckyName(goal);
                            index++;
                        }
                    }
                    lock (TaskManager.Instance.lock_list)
                    {
                        TaskManager.Instance.results.Enqueue(System.Guid.NewGuid().ToString(), result);
                    }
                    // Clearing the flag after queuing keeps later calls from queuing the same
                    // result again.
                    IsGenerateResult = false;
                    TaskManager.Instance.Action = TaskAction.SaveResult;

                    if (BLL.Setting.get_setting_value("Print.Mode") == "Everyone")
                    {
                        PrintEntity entity = new PrintEntity();
                        entity.goals.AddRange(goals);
                        entity.li = this;
                        PrintManager.Instance.caches.Enqueue(DateTime.Now.Ticks.ToString(), entity);
                    }
                    else if (BLL.Setting.get_setting_value("Print.Mode") == "EveryLI")
                    {
                        // The EveryLI print mode prints the whole round once, when the in-memory
                        // Luckys list reaches LuckyCount.
                        if (LuckyCount == Luckys.Count)
                        {
                            PrintEntity entity = new PrintEntity();
                            entity.goals.AddRange(Luckys);
                            entity.li = this;
                            PrintManager.Instance.caches.Enqueue(DateTime.Now.Ticks.ToString(), entity);
                        }
                    }
                    #endregion
                }
                else if (ShowGoals.Count == 0)//初始化的时候，显示历史记录
                {
                    // On first display the latest stored batch is shown, but only if it has at
                    // least ShowCount goals; it is cut to the first ShowCount, and a shorter batch
                    // leaves the display empty.
                    List<Goal> showGoals = BLL.Goal.query_lastest_batch(Title.Caption);
                    lock (lockShowGoals)
                    {
                        if (showGoals.Count >= ShowCount)
                        {
                            ShowGoals = showGoals.GetRange(0, ShowCount);
                        }
                    }
                }
            }
            else if (Status == LuckyRunStatus.Running || StopStepCount > 0)//running or 在循环点时停留3次的时候（这三次用于预留结果的生成）
            {
                // Samples curCount names from the pool; an empty pool skips this frame and leaves
                // the previous names on screen.
                List<Number> scrollNumbers = query_from_caches_for_scroll(curCount);
                if (scrollNumbers.Count == 0)
                {
                    return;
                }

                int lastIndex = BLL.Goal.get_last_index(Number);
                int index = 1;
                List<Goal> gs = new List<Goal>();
                if (IsAppendMode) //增补抽奖？
                {
                    gs = BLL.Goal.query(Title.Caption,
                        Goal.get_list_status((int)GoalStatus.Cancel), -1);
                }

                // When more names are drawn than shown, the displayed numbering starts at a random
                // offset; with curCount 20 and ShowCount 7 the offset is from 1 to 12, because
                // Next excludes its upper bound.
                Random ra = new Random((int)DateTime.Now.Ticks);
                if (curCount > ShowCount)//显示数量多，那么从第几个看起
                {
                    lastIndex = ra.Next(1, curCount - ShowCount);
                }

                // Only min(curCount, ShowCount) scroll names become display goals, so
                // scrollNumbers always has enough entries for the loop.
                int showCount = Math.Min(curCount, ShowCount);

                List<Goal> goals = new List<Goal>();
                for (int i = 0; i < showCount; i++)
                {
                    Number number = scrollNumbers[i];
                    Goal goal = new Goal();
                    goal.ShowNumber = number.KeyValue;
                    goal.NumberId = number.Id;
                    goal.from_number(number);
                    // In append mode a display goal borrows the index of the cancelled goal at the
                    // same position, but only when the counts match; otherwise its Index keeps its
                    // default.
                    if (IsAppendMode)
                    {
                        //增补抽奖
                        if (gs.Count == scrollNumbers.Count)
                        {
                            goal.Index = gs[i].Index;
                        }
                    }
                    else
                    {
                        goal.Index = lastIndex + index;
                    }
                    goal.BatchId = BatchId;
                    goal.LuckyItemNumber = this.Title.Caption;
                    goal.Time = DateTime.Now;
                    goal.Status = GoalStatus.New;
                    goal.IsAllowRepeat = IsAllowRepeatGoal ? 1 : 0;

                    goals.Add(goal);
                    index++;
                }
                // The finished frame replaces the displayed goals in one step under the lock.
                lock (lockShowGoals)
                {
                    ShowGoals.Clear();
                    ShowGoals.AddRange(goals);
                }
            }

        }

        /// <summary>
        /// 获取本奖项已中奖名单的ID列表
        /// </summary>
        /// <param name="isPrepare"></param>
        /// <returns></returns>
        private string get_except_ids(bool isPrepare)
        {
            // Builds a list of the NumberIds of this round's goals in status list 0, separated by
            // commas and with a trailing comma kept; for example, "12,15,".
            string ids = "";
            //获取本上所有该项目已经中的奖
            foreach (Goal goal in BLL.Goal.query(Title.Caption,
                Goal.get_list_status(0), -1))
            {
                ids += string.Format("{0},", goal.NumberId);
            }

            //暂时不取邻近组的中奖人了，统一采用使用之后都拉黑的方式

            if (Obremex.CommonLib.App.Global.IsDebugMode)
            {
                // The id list is logged only in debug mode.
                Log.OutputInfo("ids:" + ids);
            }
            return ids;
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void clear_pre_names()
        {
            // Empties the names transferNames would turn into goals.
            preGoalNames.Clear();
        }

        public void clear_pre_show_names()
        {
            // After this the scroll branch of generateNames returns early until
            // pre_generate_show_names refills the pool.
            prepare_show_names.Clear();
        }

        //从预抽奖的名单中，取出ShowCount个名字
        public List<Number> query_from_caches_for_scroll(int count)
        {
            // An empty pool yields an empty list, which makes generateNames skip its scroll
            // update.
            if (this.prepare_show_names.Count == 0)
            {
                return new List<Number>();
            }
            int poolCount = this.prepare_show_names.Count;
            int index = 0;

            List<Number> result = new List<Number>();
            Random ra = new Random((int)System.DateTime.Now.Ticks);

            List<Number> copy = new List<Number>();
            copy.AddRange(this.prepare_show_names);

            // Partial Fisher-Yates shuffle over a copy: each pick swaps the chosen entry into the
            // consumed prefix, so no name repeats within one call. count must not exceed the pool
            // size, or Next(index, poolCount) gets index > poolCount and throws.
            for (int i = 1; i <= count; i++)
            {

                // Next's upper bound is exclusive, so current is in [index, poolCount-1]; with 5
                // names and count 3, picks come from ranges [0,5), [1,5), [2,5).
                int current = ra.Next(index, poolCount);
                Number number = copy[current];
                copy[current] = copy[index];
                result.Add(number);
                index++;
            }

            return result;
        }

        /// <summary>
        /// Two checks: no two names share a KeyValue, and the count matches what the round still
        /// needs. A duplicate returns false without logging; a count mismatch is logged.
        /// </summary>
        private bool pre_verify_results(List<Number> preGoalNames)
        {
            //检测preGoalNames中是否有重复数据
            for (int i = 0; i < preGoalNames.Count; i++)
            {
                Number current = preGoalNames[i];

                for (int j = i + 1; j < preGoalNames.Count; j++)
                {
                    Number next = preGoalNames[j];
                    if (current.KeyValue == next.KeyValue)
                    {
                        return false;
                    }
                }
            }

            //在生成奖池后再增补抽奖可能与生成奖池的数据不一致
            bool valid = true;
            // Expected count: with LuckyCount 10 and DidCount 8, 2 names pass. In append mode a
            // count equal to CancelCount is accepted as well.
            if (preGoalNames.Count != (LuckyCount - DidCount))
            {
                if (IsAppendMode)
                {
                    if (preGoalNames.Count != CancelCount)
                    {
                        valid = false;
                    }
                }
                else
                {
                    valid = false;
                }
                if (!valid)
                {
                    valid = false;
                }

            }

            if (!valid)
            {
                Log.OutputInfo(string.Format("{0}抽取数量与设定数量不相符", Title.Caption));
                return false;
            }
            return true;
        }

        public bool pre_generate_append_goal_names()
        {
            // Draws one replacement per cancelled goal, stores them as Prepare goals with the
            // cancelled goals' indexes, and returns true whatever the outcome.
            List<Number> goalNames = new List<Number>();
            int count = CancelCount;
            goalNames.Clear();

            string except_ids = "";
            foreach (Goal goal in BLL.Goal.query(Number,
                Goal.get_list_status(Const.GoalStatus.Drawn), -1))
            {
                except_ids += string.Format("{0},", goal.NumberId);
            }
            // The comma-joined id list of already drawn goals loses its trailing comma, so
            // "12,15," becomes "12,15" before it is passed as the exclusion list.
            if (except_ids.Length > 0)
            {
                except_ids = except_ids.Substring(0, except_ids.Length - 1);
            }

            goalNames = BLL.LuckyName.query_random(count,
                IsAllowRepeatGoal,
                true, except_ids, "", "");

            int lastIndex = BLL.Goal.get_last_index(Number);
            int index = 1;
            int batchId = BatchId;
            List<Goal> oldGoals = BLL.Goal.query(Number,
                Goal.get_list_status((int)GoalStatus.Cancel), -1);
            List<Goal> goals = new List<Goal>();
            foreach (Number number in goalNames)
            {
                Goal goal = new Goal();
                goal.from_number(number);
                // Each new goal reuses the index of the cancelled goal at the same position, so
                // there must be at least as many cancelled goals as names returned, or the lookup
                // throws ArgumentOutOfRangeException.
                goal.Index = oldGoals[index - 1].Index;
                goal.BatchId = batchId + 1;
                goal.LuckyItemNumber = this.Title.Caption;
                goal.Time = DateTime.Now;
                goal.Status = GoalStatus.Prepare;
                goal.IsAllowRepeat = IsAllowRepeatGoal ? 1 : 0;
                goals.Add(goal);
                index++;
            }

            // Unlike pre_generate_goal_names, this stores the new goals without first clearing
            // earlier prepared goals.
            BLL.Goal.batch_add(goals);
            return true;
        }

        /// <summary>
        /// 生成Gui里的数据
        /// </summary>
        /// <param name="isFromPrepare"></param>
        /// <returns></returns>
        public bool pre_generate_goal_names(bool isFromPrepare = true)
        {
            // The number to draw is the cancelled count in append mode, and otherwise every place
            // not yet drawn.
            int count = 0;
            if (IsAppendMode)
            {
                count = CancelCount; //放弃抽奖的人数
            }
            else
            {                               
                count = LuckyCount - DidCount; //应该全部抽奖的人数
            }
            List<Number> goalNames = new List<Number>();

            // A null id list makes the method return false before anything is drawn or stored.
            string except_ids = get_except_ids(isFromPrepare);
            if (except_ids == null)
                return false;

            goalNames = BLL.LuckyName.query_random(count, IsAllowRepeatGoal, isFromPrepare, "", "", "");

            // Unless the names must keep their initial order, they are shuffled. writeNumbers is
            // the same list object as goalNames, so the loop empties goalNames while it fills
            // goalAfterScroll, and the copy back restores the full count in random order.
            if (!IsGoalByOrderInWhiteNames)
            {
                List<Number> goalAfterScroll = new List<Number>();
                List<Number> writeNumbers = goalNames;
                Random ra = new Random((int)System.DateTime.Now.Ticks);
                int whiteCount = writeNumbers.Count;

                for (int i = 0; i < whiteCount; i++)
                {
                    int nowCount = writeNumbers.Count;
                    int current = ra.Next(0, nowCount);
                    goalAfterScroll.Add(writeNumbers[current]);
                    writeNumbers.RemoveAt(current);
                }

                goalNames.Clear();
                goalNames.AddRange(goalAfterScroll);
            }

            int lastIndex = 0;

            // Temporary items number after the last unconfirmed result, regular items after the
            // round's own last result, as its stop stores them.
            if (IsTemp)
            {
                lastIndex = BLL.Goal.get_last_index(false);
            }
            else
            {
                lastIndex = BLL.Goal.get_last_index(Number);
            }

            int index = 1;
            int batchId = BatchId;
            List<Goal> gs = new List<Goal>();

            // In append mode the prepared goals take the cancelled goals' indexes, one for one,
            // and only when the counts match; otherwise gs stays empty.
            if (IsAppendMode)
            {
                List<Goal> goalofCancel = BLL.Goal.query(Number,
                    Goal.get_list_status((int)GoalStatus.Cancel), -1);
                if (goalofCancel.Count == goalNames.Count)
                {
                    foreach (Number number in goalNames)
                    {
                        Goal goal = new Goal();
                        goal.from_number(number);
                        goal.Index = goalofCancel[index - 1].Index;
                        goal.BatchId = batchId + 1;
                        goal.LuckyItemNumber = this.Title.Caption;
                        goal.Time = DateTime.Now;
                        goal.Status = GoalStatus.Prepare;
                        goal.IsAllowRepeat = IsAllowRepeatGoal ? 1 : 0;
                        gs.Add(goal);
                        index++;
                    }
                }

            }
            else
            {
                foreach (Number number in goalNames)
                {
                    Goal goal = new Goal();
                    goal.from_number(number);
                    // Regular numbering continues after lastIndex; with lastIndex 4, three names
                    // get indexes 5, 6 and 7.
                    goal.Index = lastIndex + index;
                    goal.BatchId = batchId + 1;
                    goal.LuckyItemNumber = this.Title.Caption;
                    goal.Time = DateTime.Now;
                    goal.Status = GoalStatus.Prepare;
                    goal.IsAllowRepeat = IsAllowRepeatGoal ? 1 : 0;
                    gs.Add(goal);
                    index++;
                }
            }
            // Prepared goals are stored before verification, so a failed check still leaves them
            // in the database. They take the place of the round's earlier prepared goals.
            BLL.Goal.clear_prepare(Number);
            BLL.Goal.batch_add(gs);
            
            //影响数据准备的速度
            return pre_verify_results(goalNames);

        }

        /// <summary>
        /// 生成此奖项的预生成奖项名单（内存中生成，只用于滚动展示）
        /// </summary>
        public void pre_generate_show_names()
        {
            // The pool is requested at least as large as the current draw count, because each
            // scroll frame takes that many distinct names from it.
            if (max_cache_count < CurLuckyCount)
            {
                max_cache_count = CurLuckyCount;
            }
            this.prepare_show_names = BLL.LuckyName.query_random(
                max_cache_count,
                IsAllowRepeatGoal, false, "", "", "");
        }

        /// <summary>
        /// 是否允许重复获奖
        /// </summary>
        public bool IsAllowRepeatGoal
        {
            // Passed to every random name query and recorded on each goal as 1 or 0.
            get;
            set;
        }

        /// <summary>
        /// 已完成抽奖名单个数
        /// </summary>
        public int DidCount
        {
            get
            {
                // Counts every goal drawn for this item, cancelled ones included, by querying the
                // database on every read.
                return BLL.Goal.get_goal_count(Number,
                    Goal.get_list_status(Const.GoalStatus.Drawn));
            }
        }

        /// <summary>
        /// 预抽定名单个数
        /// </summary>
        public int PrepareCount
        {
            get
            {
                // Counts this round's goals in the Name status list, the same list generateNames
                // reads results from.
                return BLL.Goal.get_goal_count(Title.Caption,
                    Goal.get_list_status(Const.GoalStatus.Name));
            }
        }

        /// <summary>
        /// 放弃抽奖的个数
        /// </summary>
        public int CancelCount
        {
            get
            {
                // Each count below runs a database query on every read, so a loop that reads one
                // repeatedly queries again each time.
                return BLL.Goal.get_goal_count(Number,
                   Goal.get_list_status((int)GoalStatus.Cancel));
            }
        }

        public int ConfirmCount
        {
            get
            {
                return BLL.Goal.get_goal_count(Number,
                   Goal.get_list_status((int)GoalStatus.Confirm));
            }
        }

        /// <summary>
        /// 已经成功抽中的人数
        /// </summary>
        public int OverCount
        {
            get
            {
                // Runs the same query as DidCount.
                return BLL.Goal.get_goal_count(Number,
                   Goal.get_list_status(Const.GoalStatus.Drawn));
            }
        }

        public int NewCount
        {
            get
            {
                return BLL.Goal.get_goal_count(Number,
                   Goal.get_list_status((int)GoalStatus.New));
            }
        }

        /// <summary>
        /// Number of blocks in the scroll area; countParam divides by it, so it must be nonzero.
        /// </summary>
        public int ColumnCount { get; set; }

        public LuckyItem Clone()
        {
            // Copies configuration only: Title is cloned, Image is assigned rather than cloned,
            // and Quotas, Luckys, Status and the displayed goals start fresh.
            LuckyItem li = new LuckyItem()
            {
                ColumnCount = this.ColumnCount,
                LuckyCount = this.LuckyCount,
                ShowCount = this.ShowCount,
                IsShowScroll = this.IsShowScroll,
                Title = this.Title.Clone(),
                Image = this.Image,
                IsAllowRepeatGoal = this.IsAllowRepeatGoal,
                IsTemp = this.IsTemp,
                PrizeName = this.PrizeName ,
                LIShowType = this.LIShowType,
                IsGoalByOrderInWhiteNames = this.IsGoalByOrderInWhiteNames,
                IsScrollOnlyInWhiteNames = this.IsScrollOnlyInWhiteNames
            };

            return li;
        }

        public static LuckyItem LoadFromXml(XmlNode node)
        {
            LuckyItem luckyItem = new LuckyItem();
            // Number is not read back from XML; it always comes from the loaded title's caption.
            luckyItem.Title = LuckyTitle.LoadFromXml(node, "Title");
            luckyItem.PrizeName = Xml.ReadStringAttributeValue(node,"PrizeName","");
            XmlAttribute attribute = node.Attributes["LuckyCount"];
            if (attribute != null)
            {
                // A missing LuckyCount leaves 0, and a non-numeric value makes Int32.Parse throw
                // FormatException.
                luckyItem.LuckyCount = Int32.Parse(attribute.Value);
            }
            // ShowCount defaults to LuckyCount, so a round without the attribute shows all of its
            // places.
            luckyItem.ShowCount = Xml.ReadIntAttributeValue(node, "ShowCount", luckyItem.LuckyCount);

            luckyItem.IsShowScroll = Xml.ReadBoolAttributeValue(node, "IsShowScroll", luckyItem.IsShowScroll);

            attribute = node.Attributes["IsAllowRepeatGoal"];
            if (attribute != null)
            {
                // Only the exact value "1" enables repeat wins; any other value or a missing
                // attribute disables them.
                luckyItem.IsAllowRepeatGoal = (attribute.Value == "1") ? true : false;
            }
            else
            {
                luckyItem.IsAllowRepeatGoal = false;
            }

            luckyItem.Image = LuckyImage.LoadFromXml(node, "Image");

            luckyItem.ColumnCount = Xml.ReadIntAttributeValue(node, "ColumnCount",0);
            // A missing or zero ColumnCount becomes 1, which keeps the divisions in countParam
            // valid.
            if (luckyItem.ColumnCount == 0)
            {
                luckyItem.ColumnCount = luckyItem.default_ColumnCount;
            }

            luckyItem.IsGoalByOrderInWhiteNames = Xml.ReadBoolAttributeValue(node, "IsGoalByOrderInWhiteNames", false);
            luckyItem.IsScrollOnlyInWhiteNames = Xml.ReadBoolAttributeValue(node, "IsScrollOnlyInWhiteNames", false);
            luckyItem.LIShowType = (LIShowType)Xml.ReadIntAttributeValue(node, "LIShowType", (int)LIShowType.No);

            luckyItem.Quotas = LuckyQuota.LoadFromXml(node, "Quotas");
            return luckyItem;
        }

        public XmlNode SaveToXml(XmlDocument document,string name)
        {
            // Number and GroupCount are written as derived values, and LoadFromXml never reads
            // them back.
            XmlNode itemNode = document.CreateElement(name);

            itemNode.AppendChild(Title.SaveToXml(document, "Title"));
            Xml.WriteStringAttributeValue(document, itemNode, "Number", this.Number);
            // An empty PrizeName is omitted, and LoadFromXml reads it back as an empty string.
            if(!string.IsNullOrEmpty(PrizeName))
            {
                Xml.WriteStringAttributeValue(document, itemNode, "PrizeName", this.PrizeName);
            }

            XmlAttribute luckcountAttribute = document.CreateAttribute("LuckyCount");
            luckcountAttribute.Value = LuckyCount.ToString();
            itemNode.Attributes.Append(luckcountAttribute);
            
            Xml.WriteIntAttributeValue(document,itemNode,"ShowCount",ShowCount);
            //是否显示滚动区域
            Xml.WriteBoolAttributeValue(document,itemNode,"IsShowScroll",IsShowScroll);

            XmlAttribute groupCountAttribute = document.CreateAttribute("GroupCount");
            groupCountAttribute.Value = GroupCount.ToString();
            itemNode.Attributes.Append(groupCountAttribute);  

            if (Image != null)
            {
                XmlNode image = Image.SaveToXml(document, "Image");
                itemNode.AppendChild(image);
            }

            Xml.WriteIntAttributeValue(document,itemNode,"ColumnCount",ColumnCount);

            XmlAttribute repeatAttribute = document.CreateAttribute("IsAllowRepeatGoal");
            repeatAttribute.Value = IsAllowRepeatGoal ? "1" : "0";
            itemNode.Attributes.Append(repeatAttribute);

            Xml.WriteBoolAttributeValue(document, itemNode, "IsGoalByOrderInWhiteNames", IsGoalByOrderInWhiteNames);
            Xml.WriteBoolAttributeValue(document, itemNode, "IsScrollOnlyInWhiteNames", IsScrollOnlyInWhiteNames);
            Xml.WriteIntAttributeValue(document, itemNode, "LIShowType", (int)LIShowType);
            // The quota node is appended only when Quotas is set and LuckyQuota.SaveToXml returns
            // a node.
            if (Quotas != null)
            {
                XmlNode quotasNode = LuckyQuota.SaveToXml(document, Quotas, "Quotas");
                if (quotasNode != null)
                {
                    itemNode.AppendChild(quotasNode);
                }
            }

            return itemNode;
        }
    }
}
