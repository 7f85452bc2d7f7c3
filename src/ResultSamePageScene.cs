/*
 * Renders lucky-draw results one prize at a time, as a timed slideshow of pages of winners laid
 * out in side-by-side column groups. mergeResult folds ShowResults into one entry per prize
 * number, loads each prize's winners through BLL.Goal.query, and caches that list until clear()
 * empties it. draw_direct, called each frame with a controller, moves the shared paging state
 * (cur_result_index, cur_result_man_index, dtLastPageTurn) forward on a timer and then draws the
 * current page. draw renders the current page onto a WIC target without turning pages. Both
 * drawing methods record last_page_showcount, which the next timed page turn reads to decide where
 * the following page starts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.BLL;
using Obremex.CommonLib;


using BaseLib;
using Obremex.LuckyDraw.UI;

namespace Obremex.LuckyDraw
{
    public class ResultSamePageScene : BaseLib.PageScene
    {
        /// <summary>
        /// Starts with an empty ShowResults so mergeResult and clear can use it without a null
        /// check.
        /// </summary>
        public ResultSamePageScene()
        {
            this.ShowResults = new List<LuckyResult>();
        }

        /// <summary>
        /// Raw results to display; several entries may share one prize number, and mergeResult
        /// folds them into one.
        /// </summary>
        public List<LuckyResult> ShowResults { get; set; }
        int result_real_height = 0;//实际计算高度
        public int fixedColCount = 0; // 固定列数
        public bool isDescOrder = false; // 是否为倒叙公布
        /// <summary>
        /// Index, in the merged list, of the prize being shown; the draw methods wrap it to 0 once
        /// it passes the end.
        /// </summary>
        int cur_result_index = 0;
        /// <summary>
        /// Index, within the current prize's LuckyMans, of the first winner on the current page.
        /// </summary>
        int cur_result_man_index = 0;
        /// <summary>
        /// Offset from cur_result_man_index of the last winner drawn on the current page; a page
        /// turn moves the start index by this plus one.
        /// </summary>
        int last_page_showcount = 0;

        int show_y = -1;
        int gap_height = 50;
        /// <summary>
        /// Empties both the raw and the merged lists, so the next mergeResult rebuilds from
        /// whatever ShowResults then holds; the paging indexes are not reset here, but the draw
        /// methods wrap them when they exceed the new count.
        /// </summary>
        public void clear()
        {
            ShowResults.Clear();
            CacheResults.Clear();
        }
        /// <summary>
        /// Merged per-prize results. Once this list is non-empty it is returned as it stands, so
        /// later additions to ShowResults are not seen until clear() is called.
        /// </summary>
        List<LuckyResult> CacheResults = new List<LuckyResult>();
        /// <summary>
        /// Time of the last page turn. MinValue means no page has been shown yet, and draw_direct
        /// replaces it with the current time.
        /// </summary>
        DateTime dtLastPageTurn = DateTime.MinValue;
        public List<LuckyResult> mergeResult() {
            // An empty cache is rebuilt on every call, so while ShowResults is empty each frame
            // repeats this scan.
            if (CacheResults.Count > 0) {
                return CacheResults;
            }

            Dictionary<string, LuckyResult> _LuckyResultCache = new Dictionary<string, LuckyResult>();

            foreach (LuckyResult tmpLuckyResult in ShowResults)
            {
                string number = tmpLuckyResult.LuckyItem.Number;
                // Only the first entry for each prize number is kept; later duplicates are
                // skipped.
                if (!_LuckyResultCache.ContainsKey(number))
                {
                    LuckyResult _lr = new LuckyResult();
                    _lr.LuckyItem = tmpLuckyResult.LuckyItem;
                    // The merged entry takes its winners from this query by prize number, not from
                    // the LuckyMans of the incoming result.
                    _lr.LuckyMans = BLL.Goal.query(number, Model.Goal.get_list_status(10), -1);
                    _LuckyResultCache.Add(number, _lr);
                }
            }

            CacheResults.AddRange(_LuckyResultCache.Values);
            return CacheResults;
        }
        /// <summary>
        /// 确定有效的列数，未指定列数时取奖项设置的列数。
        /// </summary>
        /// <param name="colCount">当前指定的列数。</param>
        /// <returns>有效的列数。</returns>
        public int getColCount(int colCount, LuckyItem li) {
            // Example: a colCount of 0 with ColumnCount 4 gives 4; a colCount of 3 gives 3
            // whatever the prize says.
            if (colCount == 0) {
                return li.ColumnCount;
            }
            return colCount;
        }
        #region Render

        public override Size2F count_size(SharpDX.DirectWrite.Factory factory_dw, object param1 = null, object param2 = null)
        {
            LuckyFont fontTitle = this.resultArea.CaptionFont;
            // The height of a two-character sample caption in the caption font is used as the
            // title height that is added on top of the area's own height.
            SizeF titleSize = Global.Controller.MeasureString(fontTitle, "测试");

            Size2F sizeF = new Size2F(this.resultArea.Layout.RectOccupy.Width, this.resultArea.Layout.RectOccupy.Height + titleSize.Height);
            return sizeF;
        }

        public override void next_page(SharpDX.Direct2D1.RenderTarget rt, Rectangle rectShow, object param1 = null, object param2 = null)
        {
        }

        /// <summary>
        /// Per-frame entry point. It first updates the timed paging state and then lays out the
        /// current page inside rect through the controller. Columns of winners are repeated across
        /// colCount groups, and each visible extend column gets its own header and cells.
        /// </summary>
        public override void draw_direct(Rectangle rect, object param1 = null, object param2 = null)
        {
            Rectangle rectDraw = new Rectangle(0, 0, resultArea.Layout.RectAuto.Width, resultArea.Layout.RectAuto.Height);
            
            // From here on, the passed rect is the area that is drawn into.
            rectDraw = rect;

            // While scrolling is stopped, an optional tip is drawn over the area and paging is
            // frozen.
            if (this.StopScroll)
            {
                string msg_top = " ** 点此开始自动翻页 ** ";
                BaseController control = param1 as BaseController;
                if (control != null && Global.CurSchema.IsShowScrollTip)
                {
                    control.DrawText(msg_top, Global.schemaManager.lfTip,
                    new RectangleF(rectDraw.Left, rectDraw.Top, rectDraw.Width, rectDraw.Height));

                }
                // Resetting the timer on every stopped frame keeps spDuring below the interval, so
                // no page turns while StopScroll is set; paging resumes one full interval after it
                // clears.
                this.dtLastPageTurn = DateTime.Now;
            }

            // Catches the initial MinValue, so the first page is held for a full interval instead
            // of turning at once.
            if (dtLastPageTurn.Year < 2000)
            {
                dtLastPageTurn = DateTime.Now;
            }

            List<LuckyResult> tmpResults = mergeResult();
            if (tmpResults.Count == 0) return;
            #region 将逐包轮训的过程分解为生成器遍历（同一个LuckyItem要分页连续输出，不能采用外层循环）

            // Guards against a shrunken merged list, for example after clear(), before indexing
            // into it.
            if (cur_result_index >= tmpResults.Count)
            {
                cur_result_index = 0;
                cur_result_man_index = 0;
            }

            LuckyResult result = tmpResults[cur_result_index];

            // Page interval in seconds: speed 0 gives 9, speed 2 gives 5, and any speed of 4 or
            // more gives the floor of 1.
            int sec = Math.Max(1, 9 - 2 * Global.CurSchema.ResultScrollSpeed);
            LuckyItem li = result.LuckyItem;
            int colCount = 0;
            // Same rule as the recomputation after the turn: the smaller of ColumnCount and
            // PerGroupCount, or 1 when that is 0.
            if (colCount == 0)
            {
                if (li.PerGroupCount > li.ColumnCount)
                {
                    colCount = li.ColumnCount;
                }
                else
                {
                    colCount = li.PerGroupCount;
                }
            }
            if(colCount == 0) {
                colCount = 1;
            }
            TimeSpan spDuring = DateTime.Now - this.dtLastPageTurn;
            /////////////////////////////计算偏移量//////////////////////////////////
            // 翻页
            if (spDuring.TotalSeconds > sec)
            {
                //分页：
                //  当(cur_result_man_index + last_page_showcount) - (result.LuckyMans.Count - 1) >= 0时，进行下一节点输出：
                if ((cur_result_man_index + last_page_showcount) - (result.LuckyMans.Count - 1) >= 0)
                {
                    // Example with 25 winners and 10 per page: start 0 ends at offset 9, and 9 −
                    // 24 < 0, so the start moves to 10 and then to 20; at start 20 the last offset
                    // is 4, and 24 − 24 = 0, so this branch moves on to the next prize.
                    cur_result_index += 1;
                    cur_result_man_index = 0;
                }
                else
                {
                    // The next page begins right after the last winner drawn.
                    cur_result_man_index += last_page_showcount + 1;
                }
                // Restarts the interval only when a turn happened, so a turn happens at most once
                // per interval.
                this.dtLastPageTurn = DateTime.Now;
            }
            /////////////////////////////计算偏移量//////////////////////////////////

            if (cur_result_index >= tmpResults.Count)
            {
                // After the last prize the slideshow starts again from the first prize.
                cur_result_index = 0;
                cur_result_man_index = 0;
                if (colCount == 0)
                {
                    if (li.PerGroupCount > li.ColumnCount)
                    {
                        colCount = li.ColumnCount;
                    }
                    else
                    {
                        colCount = li.PerGroupCount;
                    }
                }
                if (colCount == 0)
                {
                    colCount = 1;
                }
            }
            // The turn above may have moved on to another prize; this frame draws that prize.
            result = tmpResults[cur_result_index];
            li = result.LuckyItem;
            // Example: ColumnCount 3 and PerGroupCount 2 give 2; if both are 0 the result is 1, so
            // later divisions by colCount are safe.
            colCount = Math.Max(1, Math.Min(li.ColumnCount, li.PerGroupCount));
            #endregion
            // An empty area returns only after paging has been updated, so pages keep turning even
            // while nothing is visible.
            if (rectDraw.Width <= 0) return;
            if (rectDraw.Height <= 0) return;

            LuckyFont font = Global.CurSchema.ScrollArea.Font;
            LuckyFont fontTitle = Global.CurSchema.LuckyItemTitle.Font;
            LuckyFont fontExtend = Global.CurSchema.ColumnHeaders.Font;

            this.show_y = -1;

            if (cur_result_index >= tmpResults.Count)
            {
                cur_result_index = 0;
                cur_result_man_index = 0;
            }

            float _y = rectDraw.Top;
            float row_height = 0;
            float _item_col_width = 0;

            // Column spacing is used horizontally and row spacing vertically, both taken from the
            // column header settings.
            Size show_space = new Size(Global.CurSchema.ColumnHeaders.ColSpace, Global.CurSchema.ColumnHeaders.RowSpace);

            int show_count = li.ShowCount;
            // Ceiling of show_count / colCount: for example, 10 winners over 3 groups gives 4.
            // countParam below replaces this value through its out parameter.
            int show_man_count = show_count / colCount + ((show_count % colCount) != 0 ? 1 : 0);

            var headerRowHeight = Global.CurSchema.ColumnHeaders.RowHeight;
            // With headers hidden the header row takes no height, so the rows get the whole scroll
            // area.
            if (!Global.CurSchema.ColumnHeaders.IsShowHeader)
            {
                headerRowHeight = 0;
            }
            float _show_width = Global.CurSchema.ScrollArea.Layout.RectOccupy.Width;
            float _rows_height = Global.CurSchema.ScrollArea.Layout.RectOccupy.Height - headerRowHeight;

            // countParam supplies the rows per column group, the item column width and the row
            // height from the scroll area's size minus the header row; paging and cell layout
            // below depend on these outputs.
            result.LuckyItem.countParam(show_count, _show_width, _rows_height, out show_man_count, out _item_col_width, out row_height);

            // The page size is show_man_count × colCount and must be positive, since it is a
            // divisor here. Example with page size 10: start index 20 is page 3.
            int cur_pageIndex = cur_result_man_index / (show_man_count * colCount) + 1;
            int total_pageIndex = result.LuckyMans.Count / (show_man_count * colCount) + 1;
            // Example with page size 10: 25 winners give 3 pages, while 20 give 2 + 1 − 1 = 2.
            if ((result.LuckyMans.Count % (show_man_count * colCount)) == 0)
            {
                total_pageIndex -= 1;
            }

            if (resultArea.IsShowCaption)
            {
                // One-based position of this prize among the merged prizes, e.g. the second of
                // three.
                string group = string.Format("第{0}/{1}组", cur_result_index + 1, tmpResults.Count);
                if (!resultArea.IsShowGroup)
                {
                    group = "";
                }
                // The separator is added only when the group part is present, giving for example
                // "[第2/3组 - 第1/2页]".
                string page = string.IsNullOrEmpty(group) ? "" : " - ";
                page += string.Format("第{0}/{1}页", cur_pageIndex, total_pageIndex);
                if (!resultArea.IsShowPage)
                {
                    page = "";
                }
                // The bracketed suffix is dropped entirely when both the group part and the page
                // part are hidden.
                string showPage = string.Format("[{0}{1}]", group, page);
                if (string.IsNullOrEmpty(page) && string.IsNullOrEmpty(group))
                {
                    showPage = "";
                }
                // CaptionFormat receives the prize title as {0} and the bracketed paging text as
                // {1}.
                string caption = string.Format(resultArea.CaptionFormat, result.LuckyItem.Title.Caption, showPage);
                SizeF szTitle = Global.Controller.MeasureString(fontTitle, caption);
                Global.Controller.DrawText(caption, fontTitle, new RectangleF(rectDraw.Left, _y, rectDraw.Width, szTitle.Height));
                // The rows start one header row height below the caption, not one measured caption
                // height below it.
                _y += Global.CurSchema.ColumnHeaders.RowHeight;
            }

            int show_space_y = Global.CurSchema.ColumnHeaders.RowSpace * 1;
            int show_space_x = Global.CurSchema.ColumnHeaders.ColSpace * 1;

            if (colCount == 0)
            {
                colCount = 1;
            }
            // Width of one column group. Example: a width of 1000, 2 groups, GridSpace 20 and
            // ColSpace 10 give (1000 − 20) / 2 − 10 = 480.
            float _col_width = (rectDraw.Width - (colCount - 1) * Global.CurSchema.ColumnHeaders.GridSpace) / colCount - show_space_x;
            // Every group offsets from the same page start, so groups show consecutive runs of
            // winners.
            int idxMan = cur_result_man_index;
            float _cur_y = 0;
            float maxYPoint = 0;
            // 开始统一书写列头

            // 第①步骤：书写列头
            int total_width = Global.CurSchema.GetTotalExtendColumnsWidth();
            // 每列
            for (int c = 0; c < colCount; c++)
            {
                // Left edge of group c; groups are separated by GridSpace.
                float _x = c * _col_width + c * Global.CurSchema.ColumnHeaders.GridSpace + rectDraw.Left;
                // 书写扩展列
                for (int extCol = 0; extCol < 10; extCol++)
                {
                    // ExtendColumns is read at indexes 0 through 9, so it must hold at least ten
                    // entries.
                    ExtendColumn column = Global.CurSchema.ColumnHeaders.ExtendColumns[extCol];
                    if (column.IsShow)
                    {
                        _cur_y = _y;
                        SizeF size_header = Global.Controller.MeasureString(fontExtend, column.Name);

                        // Share of the group width in proportion to column.Width. Example: Width
                        // 50 of a total of 200, in a group width of 480, with ColSpace 10 gives
                        // 110.
                        float _w = ((float)column.Width) / total_width * _col_width - Global.CurSchema.ColumnHeaders.ColSpace;
                        // Horizontal offset that centres the header text within the column.
                        float _header_offset = _w / 2 - size_header.Width / 2;
                        int header_y = (int)_cur_y;
                        // With headers hidden this rectangle has zero height, so cells start
                        // directly at _cur_y.
                        RectangleF showRect = new RectangleF(_x, _cur_y, _w, 0);
                        if (Global.CurSchema.ColumnHeaders.IsShowHeader)
                        {
                            // Centres the header text vertically within the header row minus one
                            // row space.
                            header_y = (int)(_cur_y + (headerRowHeight - show_space.Height) / 2 - (int)(size_header.Height / 2.0f));
                            showRect = new RectangleF(_x, _cur_y, _w, headerRowHeight);
                            if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                            {
                                Global.Controller.FillRectangle(Global.CurSchema.BGEffect.BGColor, showRect);
                            }
                            Global.Controller.DrawText(column.Name, fontExtend, new RectangleF(_x + _header_offset, header_y, size_header.Width, size_header.Height));
                        }

                        // The cell height is row_height from countParam minus twice the row spacing,
                        // which is added back as the gap between rows.
                        float _cell_height = row_height - show_space_y * 2;

                        for (int m = 0; m < show_man_count; m++)
                        {
                            // 得到显示人员的索引号
                            int show_index = idxMan + c * show_man_count + m;
                            // Winners fill each group from top to bottom, then move on to the next
                            // group. Example: start 10, 5 rows, group 1, row 2 is winner 17, shown
                            // as number 18. Indexes past the end leave the cell blank.
                            if (show_index <= result.LuckyMans.Count - 1)
                            {
                                // After the loops this holds the largest offset drawn on the page,
                                // which the timed turn then reads.
                                last_page_showcount = c * show_man_count + m;

                                Model.Goal man = result.LuckyMans[show_index];
                                // 计算显示的文本
                                int order_num = show_index + 1;
                                string value = column.getGoalText(man, order_num, false);

                                // Rows repeat every _cell_height + 2 × RowSpace, which equals
                                // row_height, starting two row spaces below the header.
                                _cur_y = showRect.Bottom + show_space.Height * 2 + m * (_cell_height + show_space.Height * 2);

                                RectangleF cellRect = new RectangleF(_x, _cur_y, _w, _cell_height);

                                if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                                {
                                    Global.Controller.FillRectangle(Global.CurSchema.BGEffect.BGColor, cellRect);
                                }
                                // The text box is moved up by two row spaces relative to the
                                // filled cell before its position is worked out.
                                RectangleF fRect = new RectangleF(_x, _cur_y - 2 * show_space.Height, _w, _cell_height);
                                if (column.OwnerFont == null)
                                {
                                    PointF textPos = font.getPosition(fRect, new SizeF(cellRect.Width, cellRect.Height));
                                    Global.Controller.DrawText(value, font, new RectangleF(textPos.X, textPos.Y, cellRect.Width, cellRect.Height));
                                }
                                else
                                {
                                    // OwnerFont only decides where the text is placed; the text
                                    // itself is still drawn in the scroll area font.
                                    PointF textPos = column.OwnerFont.getPosition(fRect, new SizeF(cellRect.Width, cellRect.Height));
                                    Global.Controller.DrawText(value, font, new RectangleF(textPos.X, textPos.Y, cellRect.Width, cellRect.Height));
                                }
                            }
                        }
                        // Bottom of this column's last row, used for maxYPoint.
                        _cur_y += row_height;
                        maxYPoint = Math.Max(_cur_y, maxYPoint);
                        // The next extend column starts one column space to the right of this one.
                        _x = showRect.Right + show_space_x;
                    }
                }
            }
            _y = maxYPoint + resultArea.SpaceName;
        }

        /// <summary>
        /// Draws the current page onto a WIC render target at its origin, using DirectWrite formats
        /// and brushes in place of the controller. It never turns pages; it reads the indexes that
        /// draw_direct moves forward. It only updates last_page_showcount.
        /// </summary>
        public override void draw(WicRenderTarget rt, SharpDX.DirectWrite.Factory factory_dw, object param1 = null, object param2 = null)
        {
            int draw_left = 0;
            int draw_top = 0;
            int width = resultArea.Layout.RectOccupy.Width;
            int height = resultArea.Layout.RectOccupy.Height;
            Rectangle rectDraw = new Rectangle(draw_left, draw_top, width, height);
            if (rectDraw.Width <= 0) return;
            if (rectDraw.Height <= 0) return;
            List<LuckyResult> tmpResults = mergeResult(); 
            if (tmpResults.Count == 0) return;
            LuckyFont font = Global.CurSchema.ScrollArea.Font;
            LuckyFont fontTitle = Global.CurSchema.LuckyItemTitle.Font;
            LuckyFont fontExtend = Global.CurSchema.ColumnHeaders.Font;

            this.show_y = -1;

            // Each format and brush is looked up through the UI controller; if any one is missing,
            // the whole frame is skipped before anything is drawn.
            TextFormat xFormat = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(font, factory_dw, 1);
            if (xFormat == null) return;

            SolidColorBrush xBrush = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(font.Color, rt, 1);
            if (xBrush == null) return;

            TextFormat xFormatTitle = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(fontTitle, factory_dw, 1);
            if (xFormatTitle == null) return;

            SolidColorBrush xBrushTitle = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(fontTitle.Color, rt, 1);
            if (xBrushTitle == null) return;

            TextFormat xFormatExtend = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(fontExtend, factory_dw, 1);
            if (xFormatExtend == null) return;

            SolidColorBrush xBrushExtend = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(fontExtend.Color, rt, 1);
            if (xBrushExtend == null) return;

            SolidColorBrush xBGColor = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(Global.CurSchema.BGEffect.BGColor, rt, 1);
            if (xBGColor == null) return;
            // Wraps a stale index, as draw_direct does, before indexing into the merged list.
            if (cur_result_index >= tmpResults.Count)
            {
                cur_result_index = 0;
                cur_result_man_index = 0;
            }

            LuckyResult result = tmpResults[cur_result_index];
            LuckyItem li = result.LuckyItem;
            
            // This path is drawn at the target origin and takes the column count straight from the
            // prize; a ColumnCount of 0 falls back to 1 before any division.
            float _y = 0 ;
            float row_height = 0;
            float _item_col_width = 0;

            // Unlike draw_direct, the group count here ignores PerGroupCount.
            int colCount = li.ColumnCount;
            if (colCount == 0)
            {
                colCount = 1;
            }
            Size show_space = new Size(Global.CurSchema.ColumnHeaders.ColSpace, Global.CurSchema.ColumnHeaders.RowSpace);

            int show_count = li.ShowCount;
            int show_man_count = show_count / colCount + ((show_count % colCount) != 0 ? 1 : 0);

            var headerRowHeight = Global.CurSchema.ColumnHeaders.RowHeight;
            if (!Global.CurSchema.ColumnHeaders.IsShowHeader)
            {
                headerRowHeight = 0;
            }
            float _show_width = Global.CurSchema.ScrollArea.Layout.RectOccupy.Width;
            float _rows_height = Global.CurSchema.ScrollArea.Layout.RectOccupy.Height - headerRowHeight;

            result.LuckyItem.countParam(show_count, _show_width, _rows_height, out show_man_count, out _item_col_width, out row_height);

            int cur_pageIndex = cur_result_man_index / (show_man_count * colCount)  + 1;
            int total_pageIndex = result.LuckyMans.Count / (show_man_count * colCount) + 1;
            if ((result.LuckyMans.Count % (show_man_count * colCount)) == 0)
            {
                total_pageIndex -= 1;
            }

            if (resultArea.IsShowCaption)
            {
                // This caption has a fixed format with only the page counter; no group counter and
                // no CaptionFormat are used.
                string caption = string.Format("{0}结果公示({1}/{2})", result.LuckyItem.Title.Caption, cur_pageIndex, total_pageIndex);
                SizeF szTitle = Global.Controller.MeasureString(fontTitle, caption);
                // Centres the caption. Example: a width of 800 and a text width of 200 give x1 =
                // 300.
                int x1 = (int)(rectDraw.Width / 2 - szTitle.Width / 2);
                rt.DrawText(caption, xFormatTitle, SharpDX2DHelper.toRawRect(new RectangleF(rectDraw.Left + x1 + draw_left, _y + draw_top, rectDraw.Width, rectDraw.Height)), xBrushTitle);

                _y += Global.CurSchema.ColumnHeaders.RowHeight;
            }

            int show_space_y = Global.CurSchema.ColumnHeaders.RowSpace * 1;
            int show_space_x = Global.CurSchema.ColumnHeaders.ColSpace * 1;

            if (colCount == 0)
            {
                colCount = 1;
            }
            float _col_width  = (rectDraw.Width - (colCount  - 1) * Global.CurSchema.ColumnHeaders.GridSpace) / colCount - show_space_x;
            int idxMan = cur_result_man_index;
            float _cur_y = 0;
            float maxYPoint = 0;
            // 开始统一书写列头

            // 第①步骤：书写列头
            int total_width = Global.CurSchema.GetTotalExtendColumnsWidth();
            // 每列
            for (int c = 0; c < colCount; c++)
            {
                float _x = c * _col_width + c * Global.CurSchema.ColumnHeaders.GridSpace + draw_left;
                // 书写扩展列
                for (int extCol = 0; extCol < 10; extCol++)
                {
                    ExtendColumn column = Global.CurSchema.ColumnHeaders.ExtendColumns[extCol];
                    if (column.IsShow)
                    {
                        _cur_y = _y;
                        SizeF size_header = Global.Controller.MeasureString(fontExtend, column.Name);

                        float _w = ((float)column.Width) / total_width * _col_width - Global.CurSchema.ColumnHeaders.ColSpace;
                        float _header_offset = _w / 2 - size_header.Width / 2;
                        // Headers are always drawn here; when IsShowHeader is off, headerRowHeight
                        // is 0 and the header row collapses.
                        int header_y = (int)( _cur_y + (headerRowHeight - show_space.Height) / 2 - (int)(size_header.Height / 2.0f) );
                        RectangleF showRect = new RectangleF(_x, _cur_y, _w, headerRowHeight);
                        if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                        {
                            rt.FillRectangle(SharpDX2DHelper.toRawRect(showRect), xBGColor);
                        }

                        rt.DrawText(column.Name, xFormatExtend, SharpDX2DHelper.toRawRect(new RectangleF(_x + _header_offset + draw_left, header_y + draw_top, rectDraw.Width, rectDraw.Height)), xBrushExtend);

                        float _cell_height = row_height - show_space_y * 2;

                        for (int m = 0; m < show_man_count; m++)
                        {
                            // 得到显示人员的索引号
                            int show_index = idxMan + c * show_man_count + m;
                            if (show_index <= result.LuckyMans.Count - 1)
                            {
                                // As in draw_direct, this holds the offset of the last winner drawn
                                // on the page; the shared start index is left to the timed paging.
                                last_page_showcount = c * show_man_count + m;

                                Model.Goal man = result.LuckyMans[show_index];
                                int order_num = show_index + 1;

                                string value = column.getGoalText(man, order_num, false);
                                // The measured text size, not the cell size, is used to position
                                // the text below.
                                SizeF size_view = Global.Controller.MeasureString(font, value);

                                _cur_y = showRect.Bottom + show_space.Height * 2 + m * (_cell_height + show_space.Height * 2);

                                RectangleF cellRect = new RectangleF(_x, _cur_y, _w, _cell_height);

                                if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                                {
                                    rt.FillRectangle(SharpDX2DHelper.toRawRect(cellRect), xBGColor);
                                }
                                RectangleF fRect = new RectangleF(_x, _cur_y - 2 * show_space.Height, _w, _cell_height);
                                if (column.OwnerFont == null)
                                {
                                    // Position is worked out from fRect and the measured text and
                                    // then moved by the draw origin.
                                    PointF textPos = font.getPosition(fRect, new SizeF(size_view.Width, size_view.Height));
                                    rt.DrawText(value, xFormat, SharpDX2DHelper.toRawRect(new RectangleF(textPos.X + draw_left, textPos.Y + draw_top, cellRect.Width, cellRect.Height)), xBrush);
                                }
                                else
                                {
                                    PointF textPos = column.OwnerFont.getPosition(fRect, new SizeF(size_view.Width, size_view.Height));
                                    rt.DrawText(value, xFormat, SharpDX2DHelper.toRawRect(new RectangleF(textPos.X + draw_left, textPos.Y + draw_top, cellRect.Width, cellRect.Height)), xBrush);
                                }
                            }
                        }
                        _cur_y += row_height;
                        maxYPoint = Math.Max(_cur_y, maxYPoint);
                        _x = showRect.Right + show_space_x;
                    }
                }
            }
            _y = maxYPoint + resultArea.SpaceName;
        }
        #endregion
    }
}
