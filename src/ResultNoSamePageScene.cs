/*
 * Pages through draw results one prize item at a time and draws each item's winners as a grid of
 * cells, with the cell columns taken from the schema's extend columns. Both drawing paths first
 * rebuild the list with mergeResult, which keeps one entry per item number and reloads its winners
 * through BLL.Goal.query. In draw_direct, cur_result_index picks the item and cur_result_man_index
 * picks the first winner on the page. The page turns on a timer, and last_page_showcount, written
 * while cells are drawn, tells the next turn where to continue. draw renders the current page onto
 * a WIC render target with Direct2D resources fetched from the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using BaseLib;
namespace Obremex.LuckyDraw
{
    public class ResultNoSamePageScene : PageScene
    {
        private int result_real_height;

        /// <summary>
        /// In draw_direct, 0 means one column. In draw, 0 means the smaller of the item's
        /// PerGroupCount and ColumnCount, and 1 if that is still 0.
        /// </summary>
        public int fixedColCount;

        public bool isDescOrder;

        public ResultNoSamePageScene()
        {
            ShowResults = new List<LuckyResult>();
        }

        public List<LuckyResult> ShowResults { get; set; }

        /// <summary>
        /// Keeps the first entry for each LuckyItem.Number, in the order of first appearance. For
        /// example, entries numbered A, B, A yield two results, A then B.
        /// </summary>
        public List<LuckyResult> mergeResult()
        {
            List<LuckyResult> result = new List<LuckyResult>();
            Hashtable hash = new Hashtable();
            foreach (LuckyResult lr in ShowResults)
            {
                var no = lr.LuckyItem.Number;
                if (!hash.Contains(no))
                {
                    LuckyResult lrNew = new LuckyResult();
                    lrNew.LuckyItem = lr.LuckyItem;
                    // Winners come from the query, not from lr.LuckyMans, so the merged entry
                    // reflects the queried data rather than the entries held in ShowResults.
                    lrNew.LuckyMans = BLL.Goal.query(no, Model.Goal.get_list_status(10), -1);
                    result.Add(lrNew);
                    hash.Add(no, lrNew);
                }
            }
            return result;
        }

        /// <summary>
        /// Lets an explicit count win over the item's own setting. For example, getColCount(0, li)
        /// returns li.ColumnCount, and getColCount(2, li) returns 2.
        /// </summary>
        public int getColCount(int colCount, LuckyItem li)
        {
            if (colCount == 0)
            {
                return li.ColumnCount;
            }
            return colCount;
        }

        /// <summary>
        /// The size does not depend on the factory or params; it is always the occupied layout
        /// rectangle.
        /// </summary>
        public override SharpDX.Size2F count_size(SharpDX.DirectWrite.Factory factory_dw, object param1 = null, object param2 = null)
        {
            SharpDX.Size2F result = new SharpDX.Size2F(resultArea.Layout.RectOccupy.Width, resultArea.Layout.RectOccupy.Height);
            return result;
        }

        public override void next_page(RenderTarget rt, Rectangle rectShow, object param1 = null, object param2 = null)
        {
        }

        private int gap_height = 50;

        private int show_y = -1;

        /// <summary>
        /// Starts at MinValue; draw_direct replaces any value with a year before 2000 by the
        /// current time, so the first page gets a full interval.
        /// </summary>
        private DateTime dtLastPageTurn = DateTime.MinValue;

        /// <summary>
        /// Index into the merged result list. It is reset to 0 together with cur_result_man_index
        /// whenever it falls out of range.
        /// </summary>
        private int cur_result_index;

        /// <summary>
        /// Index of the first winner shown on the current page of the current item.
        /// </summary>
        private int cur_result_man_index;

        /// <summary>
        /// Zero-based offset, within the page, of the last winner drawn in the most recent draw.
        /// </summary>
        private int last_page_showcount;

        /// <summary>
        /// Rows per column used by draw; one page there holds perpage_showcount * colCount winners.
        /// </summary>
        private int perpage_showcount = 10;
        public override void draw_direct(Rectangle rect, object param1 = null, object param2 = null)
        {
            UIController uic = param1 as UIController;
            if (uic == null)
            {
                return;
            }
            Rectangle rectShow = new Rectangle(0,0, resultArea.Layout.RectAuto.Width, resultArea.Layout.RectAuto.Height);
            rectShow = rect;
            // While scrolling is stopped, the turn timer is reset on every draw, so no page turn
            // can fire.
            if (this.StopScroll)
            {
                string no_scroll = " ** 点此开始自动翻页 ** ";

                if (uic != null && Global.CurSchema.IsShowScrollTip)
                {
                    uic.DrawText(no_scroll, Global.schemaManager.lfTip, new RectangleF(rectShow.Left, rectShow.Top, rectShow.Width, rectShow.Height));
                }
                dtLastPageTurn = DateTime.Now;
            }
            if (dtLastPageTurn.Year < 2000)
            {
                dtLastPageTurn = DateTime.Now;
            }
            // This local list hides the property; the rest of the method uses only the merged
            // list.
            List<LuckyResult> ShowResults = mergeResult();
            if (ShowResults.Count == 0)
            {
                return;
            }
            // The merged list can shrink between calls, so the stored index is checked before it
            // is used.
            if (cur_result_index >= ShowResults.Count)
            {
                cur_result_index = 0;
                cur_result_man_index = 0;
            }
            LuckyResult result = ShowResults[cur_result_index];
            // Higher speed means faster turns. Speed 0 gives 9 seconds, 2 gives 5, and 4 or more
            // gives the 1-second floor.
            int turnSeconds = Math.Max(1, 9 - (2 * Global.CurSchema.ResultScrollSpeed));
            LuckyItem li = result.LuckyItem;
            int colCount = this.fixedColCount;
            var ts = DateTime.Now - dtLastPageTurn;
            if (ts.TotalSeconds > turnSeconds)
            {
                // Compares the last winner shown (start plus offset) with the last index. With 25
                // winners, a start of 20 and an offset of 4, 24 - 24 = 0 moves on to the next
                // item. With a start of 0 and an offset of 9, the result is negative, so paging
                // stays on this item.
                if (cur_result_man_index + last_page_showcount - (result.LuckyMans.Count - 1) >= 0)
                {
                    cur_result_index++;
                    cur_result_man_index = 0;
                }
                else
                {
                    // The next page starts one past the last winner drawn, for example 0 + 9 + 1 =
                    // 10.
                    cur_result_man_index = cur_result_man_index + last_page_showcount + 1;
                }
                dtLastPageTurn = DateTime.Now;
            }
            // Stepping past the last item wraps back to the first.
            if (cur_result_index >= ShowResults.Count)
            {
                cur_result_index = 0;
                cur_result_man_index = 0;
            }
            // These checks come after the timer logic, so pages still advance when the area has no
            // size.
            if (rectShow.Width <= 0)
            {
                return;
            }
            if (rectShow.Height <= 0)
            {
                return;
            }
            LuckyFont nameFont = Global.CurSchema.ResultArea.NameFont;
            LuckyFont captionFont = Global.CurSchema.ResultArea.CaptionFont;
            LuckyFont colheader_font = Global.CurSchema.ColumnHeaders.Font;

            this.show_y = -1;
            if (this.cur_result_index >= ShowResults.Count)
            {
                this.cur_result_index = 0;
                this.cur_result_man_index = 0;
            }

            //创建格子,先显示格子,再显示格子内容
            float cur_y = rectShow.Top;
            float row_height = 0;
            float item_col_width = 0;
            Size grid_space = new Size(Global.CurSchema.ColumnHeaders.ColSpace, Global.CurSchema.ColumnHeaders.RowSpace);

            // No fixed column count: the columns below fall back to one, so the rows and pages
            // are counted with one column too.
            if (colCount == 0)
            {
                colCount = 1;
            }
            int totalcount = li.ShowCount;
            // Ceiling division. For example, 7 winners in 2 columns give 3 + 1 = 4 rows.
            int rowmanCount = totalcount / colCount + (totalcount % colCount != 0 ? 1 : 0);

            int headerHeight = Global.CurSchema.ColumnHeaders.RowHeight;

            if (!Global.CurSchema.ColumnHeaders.IsShowHeader)
            {
                headerHeight = 0;
            }
            float col_width = rect.Width;
            // Height left for the rows after the header and the area's vertical space. For
            // example, 600 - 40 - 20 = 540.
            float items_maxh = (float)rect.Height - headerHeight - Global.CurSchema.ResultArea.VSpace;
            LuckyItem li_one_col = result.LuckyItem.Clone();
            li_one_col.ColumnCount = 1;
            // rowmanCount is overwritten here with the row count that fits the width and item
            // height. row_height is the height each row receives. The calculation uses a
            // single-column copy so the original item is left unchanged.
            li_one_col.countParam(totalcount, col_width, items_maxh, out rowmanCount, out item_col_width, out row_height);

            // One page holds rowmanCount * colCount winners. With 5 rows and 2 columns, a start of
            // 20 is page 3. With 25 winners the total is 25 / 10 + 1 = 3. With 30 it is 4, then
            // decremented to 3 because the division is exact.
            int cur_pageIndex = this.cur_result_man_index / (rowmanCount * colCount) + 1;
            int total_pageIndex = result.LuckyMans.Count / (rowmanCount * colCount) + 1;
            if (result.LuckyMans.Count % (rowmanCount * colCount) == 0)
            {
                total_pageIndex--;
            }
            if (resultArea.IsShowCaption)
            {
                // Group counter, shown only when IsShowGroup is set.
                string strgroup = string.Format("第{0}/{1}组", this.cur_result_index + 1, ShowResults.Count);
                if (!resultArea.IsShowGroup)
                {
                    strgroup = "";
                }
                // The separator is added only when a group part precedes the page part.
                string strpage = string.IsNullOrEmpty(strgroup) ? "" : " - ";
                strpage += string.Format("第{0}/{1}页", cur_pageIndex, total_pageIndex);
                if (!resultArea.IsShowPage)
                {
                    strpage = "";
                }
                // For example, "[第2/3组 - 第1/2页]". When both parts are hidden, the brackets are
                // dropped and the string is empty.
                string strpageinfo = string.Format("[{0}{1}]", strgroup, strpage);
                if (string.IsNullOrEmpty(strpage) && string.IsNullOrEmpty(strgroup))
                {
                    strpageinfo = "";
                }
                // CaptionFormat receives the item's title caption as {0} and the page info as {1}.
                string caption = string.Format(resultArea.CaptionFormat, result.LuckyItem.Title.Caption, strpageinfo);
                SizeF caption_size = uic.MeasureString(captionFont, caption);
                uic.DrawText(caption, captionFont, new RectangleF(rectShow.Left, rectShow.Top, rectShow.Width, caption_size.Height));
                // Showing the caption pushes the headers down by one header row height.
                cur_y += Global.CurSchema.ColumnHeaders.RowHeight;
            }

            int rect_space = Global.CurSchema.ColumnHeaders.RowSpace;

            int column_space = Global.CurSchema.ColumnHeaders.ColSpace;
            //可能结果2列显示
            if (colCount == 0)
            {
                colCount = 1;
            }
            // The width of one grid column after gaps and spacing. For example, (1000 - 1 * 20) /
            // 2 - 10 = 480.
            col_width = (rectShow.Width - ((colCount - 1) * Global.CurSchema.ColumnHeaders.GridSpace)) / colCount - column_space;
            int cur_man_index = cur_result_man_index;
            float max_rectshow_y = 0;
            float maxYPoint = 0;
            int totalWidth = Global.CurSchema.GetTotalExtendColumnsWidth();
            // The outer loop covers the grid columns. Each visible extend column among the ten
            // slots becomes a sub-column inside grid column c, laid out left to right.
            for (int c = 0; c < colCount; c++)
            {
                float cur_show_x = c * col_width + c * Global.CurSchema.ColumnHeaders.GridSpace + rectShow.Left;
                for (int i = 0; i < 10; i++)
                {
                    // Indexes slots 0 to 9 directly, so ExtendColumns must hold at least ten
                    // entries.
                    ExtendColumn ec = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                    if (!ec.IsShow)
                    {
                        continue;
                    }
                    max_rectshow_y = cur_y;
                    SizeF col_size = Global.Controller.MeasureString(colheader_font, ec.Name);
                    // The sub-column gets its share of the grid column by width. For example, 30 /
                    // 100 * 480 - 10 = 134.
                    float extend_width = 1f * ec.Width / totalWidth * col_width - Global.CurSchema.ColumnHeaders.ColSpace;
                    // Horizontal offset that centres the header text in the sub-column.
                    float col_xpos = extend_width/2 - col_size.Width/2;
                    var col_ypos = (int)max_rectshow_y;
                    RectangleF col_rect = new RectangleF(cur_show_x, max_rectshow_y, extend_width, 0f);
                    if (Global.CurSchema.ColumnHeaders.IsShowHeader)
                    {
                        // Centres the header text vertically within the header height less the row
                        // spacing.
                        col_ypos = (int)max_rectshow_y + (headerHeight - grid_space.Height) / 2 - (int)(col_size.Height / 2f);

                        col_rect = new RectangleF(cur_show_x, max_rectshow_y, extend_width, headerHeight);
                        if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                        {
                            uic.FillRectangle(Global.CurSchema.BGEffect.BGColor, col_rect);
                        }
                        uic.DrawText(ec.Name,
                            colheader_font,
                            new RectangleF(cur_show_x + col_xpos, col_ypos, col_size.Width, col_size.Height));
                    }

                    // Cell height is the row height less row spacing on both sides.
                    float cur_goal_height = row_height - rect_space * 2;
                    for (int j = 0; j < rowmanCount; j++)
                    {
                        //判断当前显示的数据
                        int idx = cur_man_index + c * rowmanCount + j;
                        if (idx > result.LuckyMans.Count - 1)
                        {
                            continue;
                        }
                        // Every visible extend column rewrites this with the same values, so it
                        // ends as the offset of the last filled slot.
                        last_page_showcount = c * rowmanCount + j;
                        Model.Goal goal = result.LuckyMans[idx];

                        int serialno = idx + 1;
                        string strText = ec.getGoalText(goal, serialno, false);

                        // Rows sit two row spacings below the header, and each row takes
                        // cur_goal_height plus two spacings. For example, with a header bottom of
                        // 100, spacing 5 and cell height 30, row 2 sits at 100 + 10 + 2 * 40 =
                        // 190.
                        max_rectshow_y = col_rect.Bottom + grid_space.Height * 2 + j * (cur_goal_height + (2 * grid_space.Height));

                        RectangleF cell_rect = new RectangleF(cur_show_x, max_rectshow_y, extend_width, cur_goal_height);
                        if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                        {
                            uic.FillRectangle(Global.CurSchema.BGEffect.BGColor, cell_rect);
                        }

                        //居中显示文字
                        var text_rect = new RectangleF(cur_show_x, max_rectshow_y - 2*grid_space.Height, extend_width, cur_goal_height);

                        if (ec.OwnerFont == null)
                        {
                            var showpoint = nameFont.getPosition(text_rect, new SizeF(cell_rect.Width,cell_rect.Height));
                             uic.DrawText(strText, nameFont, new RectangleF(showpoint.X, showpoint.Y, cell_rect.Width, cell_rect.Height));
                        }
                        else
                        {
                            var showpoint = ec.OwnerFont.getPosition(text_rect, new SizeF(cell_rect.Width, cell_rect.Height));
                            uic.DrawText(strText, nameFont, new RectangleF(showpoint.X, showpoint.Y, cell_rect.Width, cell_rect.Height));
                        }
                    }
                    // After the rows, this is the top of the last row drawn (or the header top if
                    // no row was drawn) plus one row height. maxYPoint keeps the lowest such
                    // point.
                    max_rectshow_y += row_height;
                    maxYPoint = Math.Max(max_rectshow_y, maxYPoint);
                    // The next visible extend column starts right of this one, plus the column
                    // spacing.
                    cur_show_x = col_rect.Right + column_space;
                }
            }

            cur_y = (float)((double)maxYPoint + (double)resultArea.SpaceName);
        }

        /// <summary>
        /// Draws the page selected by cur_result_index and cur_result_man_index at the target's
        /// origin. It never changes those indexes, but it does write last_page_showcount.
        /// </summary>
        public override void draw(WicRenderTarget rt, SharpDX.DirectWrite.Factory factory_dw, object param1 = null, object param2 = null)
        {
            int offset_x = 0;
            int offset_y = 0;
            Rectangle rectShow = new Rectangle(offset_x, offset_y, resultArea.Layout.RectOccupy.Width, resultArea.Layout.RectOccupy.Height);
            if (rectShow.Width <= 0)
            {
                return;
            }
            if (rectShow.Height <= 0)
            {
                return;
            }
            LuckyFont nameFont = Global.CurSchema.ResultArea.NameFont;
            LuckyFont captionFont = Global.CurSchema.ResultArea.CaptionFont;
            LuckyFont colheader_font = Global.CurSchema.ColumnHeaders.Font;
            // A sample string is measured to get a single-line height for the header and name
            // rows. The row pitch is the name line height plus SpaceName.
            SizeF sz_col = Global.Controller.MeasureString(colheader_font, "测试");
            SizeF sz_name = Global.Controller.MeasureString(nameFont, "测试");
            float max_goal_height = sz_name.Height + resultArea.SpaceName;

            this.show_y = -1;
            //显示结果
            List<LuckyResult> ShowResults = mergeResult();
            if (ShowResults.Count == 0)
            {
                return;
            }
            // Each Direct2D resource comes from the controller, and the method returns without
            // drawing anything if any of them is missing.
            TextFormat textF = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(nameFont, factory_dw, 1)
                ;
            if (textF == null)
            {
                return;
            }
            SolidColorBrush gridSetBrush = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(nameFont.Color, rt, 1)
                ;
            if (gridSetBrush == null)
            {
                return;
            }
            TextFormat textFCaption = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(captionFont, factory_dw, 1);
            if (textFCaption == null)
            {
                return;
            }
            SolidColorBrush captionSetBrush = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(captionFont.Color, rt, 1);
            if (captionSetBrush == null)
            {
                return;
            }
            TextFormat textFColHeader = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(colheader_font, factory_dw, 1);
            if (textFColHeader == null)
            {
                return;
            }

            SolidColorBrush colHeaderSetBrush = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(colheader_font.Color, rt, 1);
            if (colHeaderSetBrush == null)
            {
                return;
            }
            SolidColorBrush rectBgSetBrush = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(Global.CurSchema.BGEffect.BGColor, rt, 1);
            if (rectBgSetBrush == null)
            {
                return;
            }

            if (this.cur_result_index >= ShowResults.Count)
            {
                this.cur_result_index = 0;
                this.cur_result_man_index = 0;
            }
            LuckyResult result = ShowResults[cur_result_index];
            float cur_y = 0;
            float col_width = 0;

            int colCount = this.fixedColCount;
            LuckyItem li = result.LuckyItem;
            // Uses the smaller of the two counts. For example, PerGroupCount 3 and ColumnCount 4
            // give 3 columns, and both 0 give 1.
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
            // Pages here hold perpage_showcount * colCount winners. For example, 10 rows and 2
            // columns give 20 per page, so a start of 40 is page 3.
            int cur_pageIndex = this.cur_result_man_index / (perpage_showcount * colCount) + 1;
            int total_pageIndex = result.LuckyMans.Count / (perpage_showcount * colCount) + 1;
            if (result.LuckyMans.Count % (perpage_showcount * colCount) == 0)
            {
                total_pageIndex--;
            }
            if (resultArea.IsShowCaption)
            {
                // The caption is the item's title followed by the current and total page numbers.
                // It is centred horizontally, and the rows below start after the caption height
                // plus SpaceCaptionName.
                string caption = string.Format("{0}结果公示({1}/{2})", result.LuckyItem.Title.Caption, cur_pageIndex, total_pageIndex);
                SizeF caption_size = Global.Controller.MeasureString(captionFont, caption);
                float caption_x = (int)(rectShow.Width / 2 - caption_size.Width / 2f);
                rt.DrawText(caption, textFCaption, SharpDX2DHelper.toRawRect(new RectangleF(caption_x + rectShow.Left, (float)((double)cur_y + (double)rectShow.Top), rectShow.Width, rectShow.Height)), captionSetBrush);
                cur_y = cur_y + resultArea.SpaceCaptionName;
                cur_y = cur_y + (int)caption_size.Height;
            }

            int column_space = Global.CurSchema.ColumnHeaders.ColSpace;
            if (colCount == 0)
            {
                colCount = 1;
            }
            col_width = (rectShow.Width - ((colCount - 1) * Global.CurSchema.ColumnHeaders.GridSpace)) / colCount - column_space;
            int cur_man_index = cur_result_man_index;
            float max_rectshow_y = 0;
            float maxYPoint = 0;
            int totalWidth = Global.CurSchema.GetTotalExtendColumnsWidth();
            for (int c = 0; c < colCount; c++)
            {
                float cur_show_x = c * col_width + c * Global.CurSchema.ColumnHeaders.GridSpace;
                for (int i = 0; i < 10; i++)
                {
                    ExtendColumn ec = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                    if (!ec.IsShow)
                    {
                        continue;
                    }
                    max_rectshow_y = cur_y;
                    string col_name = ec.Name;
                    SizeF col_size = Global.Controller.MeasureString(colheader_font, col_name);
                    float ext_width = 1f * ec.Width / totalWidth * col_width - Global.CurSchema.ColumnHeaders.ColSpace;
                    float col_xpos = ext_width / 2f - col_size.Width / 2f;
                    // Centres the header text within a row as tall as the measured sample line.
                    int col_ypos = (int)(max_rectshow_y + sz_col.Height / 2f - (int)(col_size.Height / 2f));
                    RectangleF col_rect = new RectangleF(cur_show_x, max_rectshow_y, ext_width, sz_col.Height);
                    if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                    {
                        rt.FillRectangle(SharpDX2DHelper.toRawRect(col_rect), rectBgSetBrush);
                    }
                    rt.DrawText(col_name, textFColHeader, SharpDX2DHelper.toRawRect(new RectangleF(cur_show_x + col_xpos, col_ypos, rectShow.Width, rectShow.Height)), colHeaderSetBrush);
                    for (int j = 0; j < perpage_showcount; j++)
                    {
                        //判断当前显示的数据
                        int idx = cur_man_index + c * perpage_showcount + j;
                        if (idx > result.LuckyMans.Count - 1)
                        {
                            continue;
                        }
                        // This ends up holding the offset of the last filled slot, which the next
                        // page turn uses to find its start; the page's start index stays put.
                        last_page_showcount = c * perpage_showcount + j;
                        Model.Goal goal = result.LuckyMans[idx];

                        int serialno = idx + 1;
                        
                        string strText = ec.getGoalText(goal, serialno, false);

                        SizeF name_size = Global.Controller.MeasureString(nameFont, strText);

                        // Rows start SpaceName below the header at a fixed pitch. For example,
                        // with a header bottom of 50, SpaceName 8 and pitch 32, row 3 sits at 50 +
                        // 8 + 96 = 154.
                        max_rectshow_y = col_rect.Bottom + resultArea.SpaceName + (j * max_goal_height);
                        RectangleF cell_rect = new RectangleF(cur_show_x, max_rectshow_y, ext_width, sz_name.Height);

                        if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                        {
                            rt.FillRectangle(SharpDX2DHelper.toRawRect(cell_rect), rectBgSetBrush);
                        }

                        //居中显示文字
                        if (ec.OwnerFont == null)
                        {
                            // The text origin is what the font's getPosition returns for the
                            // measured text size inside cell_rect.
                            var showpoint = nameFont.getPosition(cell_rect, new SizeF(name_size.Width,name_size.Height));
                            rt.DrawText(strText, textF, SharpDX2DHelper.toRawRect(new RectangleF(showpoint.X, showpoint.Y, cell_rect.Width, cell_rect.Height)), gridSetBrush);
                        }
                        else
                        {
                            var showpoint = ec.OwnerFont.getPosition(cell_rect, new SizeF(name_size.Width, name_size.Height));
                            rt.DrawText(strText, textF, SharpDX2DHelper.toRawRect(new RectangleF(showpoint.X, showpoint.Y, cell_rect.Width, cell_rect.Height)), gridSetBrush);
                        }
                    }
                    // Adds one row pitch below the last row drawn, so maxYPoint tracks the lowest
                    // bottom across all sub-columns.
                    max_rectshow_y = max_rectshow_y + max_goal_height;
                    maxYPoint = Math.Max(max_rectshow_y, maxYPoint);
                    cur_show_x = col_rect.Right + column_space;
                }
            }

            cur_y = maxYPoint + resultArea.SpaceName;
        }
    }
}
