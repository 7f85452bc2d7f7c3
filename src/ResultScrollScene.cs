/*
 * Renders drawn results for a LuckyResultArea into a bitmap that is then scrolled on screen.
 * mergeResult reduces ShowResults to one entry per lucky item Number and re-reads each item's
 * winners from the goal store; count_size and draw both work from that merged list. count_size
 * estimates the bitmap height from the caption, row and gap heights. draw paints each result's
 * caption and, per column group, a header and its cells for every shown extend column. scroll
 * copies part of the cached image to the screen each frame and advances the position unless
 * scrolling is stopped, when it may show a tip instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obremex.LuckyDraw.Model;
using SharpDX.DirectWrite;
using BaseLib;
using System.Drawing;
using SharpDX.Direct2D1;
using Obremex.LuckyDraw.BLL;

namespace Obremex.LuckyDraw
{
    public class ResultScrollScene : ScrollScene
    {
        private int show_y = -1;
        /// <summary>
        /// Content height from count_size before its extra 10-pixel margin.
        /// </summary>
        private int result_real_height;
        /// <summary>
        /// Vertical gap in pixels that count_size adds after each result and once more at the end.
        /// </summary>
        private int gap_height = 50;
        public ResultScrollScene()
        {
            ShowResults = new List<LuckyResult>();
        }

        public List<LuckyResult> ShowResults { get; set; }

        /// <summary>
        /// Keeps the first ShowResults entry per lucky item Number, in first-seen order. Each
        /// entry's winners are replaced by a fresh query of that item's goals, using the status
        /// list built from 10 and a count of -1. Later entries for the same item add nothing. New
        /// LuckyResult objects are returned, so ShowResults itself is left unchanged.
        /// </summary>
        public List<LuckyResult> mergeResult()
        {
            List<LuckyResult> newResults = new List<LuckyResult>();

            System.Collections.Hashtable hash = new System.Collections.Hashtable();
            foreach (LuckyResult result in ShowResults)
            {
                string key = result.LuckyItem.Number;
                if (!hash.Contains(key))//首次
                {

                    LuckyResult newResult = new LuckyResult();
                    newResult.LuckyItem = result.LuckyItem;
                    newResult.LuckyMans = BLL.Goal.query(key, Model.Goal.get_list_status(10), -1);
                    newResults.Add(newResult);
                    hash.Add(key, newResult);
                }
            }

            return newResults;
        }

        /// <summary>
        /// Returns colCount, or the item's ColumnCount when colCount is 0; draw only calls it after
        /// raising 0 to 1.
        /// </summary>
        public int getColCount(int colCount, LuckyItem li)
        {
            if (colCount == 0) return li.ColumnCount;
            return colCount;
        }

        /// <summary>
        /// Supplies the target rectangle, fonts and spacings; it must be set before count_size or
        /// draw runs.
        /// </summary>
        public LuckyResultArea resultArea;
        /// <summary>
        /// Columns per result; 0 lets each lucky item decide.
        /// </summary>
        public int fixedColCount;
        /// <summary>
        /// Only count_size reads this, and since it sums heights, the total is the same in either
        /// order.
        /// </summary>
        public Boolean isDescOrder = false;
        /// <summary>
        /// Returns 100 by 100 when the area has no size or there are no results. Otherwise it
        /// returns the area width and a summed height. Each result adds the caption height plus
        /// twice SpaceCaptionName when captions show, then, per row, the name height, SpaceName and
        /// twice RowSpace, then gap_height. Example: name height 20, SpaceName 5, RowSpace 2 and 3
        /// rows give 3 * 29 + 50 = 137 for a result without a caption.
        /// </summary>
        public override SharpDX.Size2F count_size(SharpDX.DirectWrite.Factory factory_dw, object param1 = null, object param2 = null)
        {
            SharpDX.Size2F result = new SharpDX.Size2F(100, 100);

            var rect = this.resultArea.Layout.RectOccupy;
            if (rect.Width <= 0)
                return result;
            if (rect.Height <= 0)
                return result;

            LuckyFont nameFont = this.resultArea.NameFont;
            LuckyFont captionFont = this.resultArea.CaptionFont;

            var newResults = this.mergeResult();

            if (newResults.Count == 0)
                return result;
            // Measured once on a sample string; every row is taken to be this tall.
            SizeF nameSize = Global.Controller.MeasureString(nameFont, "测试");

            int totalHeight = 0;
            // Both branches pick one result per rn and together cover each index once.
            for (var rn = newResults.Count - 1; rn >= 0; rn--)
            {
                
                var result1 = newResults[rn];
                if (isDescOrder)
                {
                    result1 = newResults[rn];
                }
                else
                {
                    result1 = newResults[newResults.Count - 1 - rn];
                }
                
                if (this.resultArea.IsShowCaption)
                {
                    SizeF dsize = Global.Controller.MeasureString(captionFont, result1.LuckyItem.Title.Caption);
                    totalHeight = totalHeight + 2 * this.resultArea.SpaceCaptionName + (int)(dsize.Height);
                }

                LuckyItem li = result1.LuckyItem;
               
                var fheight = nameSize.Height;

                int totalLine = 0;
                // The columns are those draw paints: with no fixed count, the smaller of
                // ColumnCount and PerGroupCount, and one when that is zero.
                int colCount = fixedColCount;
                if (colCount == 0)
                    colCount = Math.Min(li.ColumnCount, li.PerGroupCount);
                if (colCount == 0)
                    colCount = 1;
                // The row count is the ceiling of winners over columns: 7 winners in 3 columns
                // gives 2 + 1 = 3 rows. A column count below zero leaves it at 0, and the
                // next step raises that to 1.
                if (colCount > 0)
                {
                    totalLine = result1.LuckyMans.Count / colCount + (result1.LuckyMans.Count % colCount != 0 ? 1 : 0);
                }
                if (totalLine == 0)
                {
                    totalLine = 1;
                }
                for (int i = 0; i < totalLine; i++)
                {
                    totalHeight = totalHeight + (int)fheight + this.resultArea.SpaceName + 2 * Global.CurSchema.ColumnHeaders.RowSpace;
                }
                totalHeight += gap_height;
            }
            totalHeight += gap_height;
            this.result_real_height = totalHeight;
            totalHeight = totalHeight + 10;
            result.Width = rect.Width;
            result.Height = totalHeight;
            return result;
        }

        /// <summary>
        /// count_scroll chooses the source rectangle in cache_img and the destination in rectShow,
        /// and the cached bitmap is drawn with linear filtering. While scrolling, cur_pos advances
        /// by 1 plus ResultScrollSpeed per call, so speed 0 still moves one step. When stopped, the
        /// tip is drawn over rectShow in lfTip. param1 must be a BaseController or null, and the
        /// tip is skipped when param1 is null or IsShowScrollTip is off.
        /// </summary>
        public override void scroll(RenderTarget rt, System.Drawing.Rectangle rectShow, object param1 = null, object param2 = null)
        {
            var csize_img = new SizeF(this.cache_img.PixelSize.Width, this.cache_img.PixelSize.Height);
            var rsource = new SharpDX.Mathematics.Interop.RawRectangleF();
            var rdest = new SharpDX.Mathematics.Interop.RawRectangleF();
            this.count_scroll(ScrollType.One, csize_img, rectShow, ref rsource, ref rdest);
            rt.DrawBitmap(this.cache_img, rdest,1, BitmapInterpolationMode.Linear,rsource);
            if (!this.StopScroll)
            {
                this.cur_pos = (this.cur_pos + 1 + Global.CurSchema.ResultScrollSpeed);
            }
            else
            {
                var tip = " ** 点此开始滚动 ** ";
                var controller = (BaseController)param1;
                if (controller != null && Global.CurSchema.IsShowScrollTip)
                {
                    controller.DrawText(tip, Global.schemaManager.lfTip, new System.Drawing.RectangleF(rectShow.Left, rectShow.Top, rectShow.Width, rectShow.Height));
                }
            }
        }

        /// <summary>
        /// Paints the merged results top to bottom at origin 0,0 with the area's size. It returns
        /// early on an empty area, no results, or any missing text format or brush. indexY tracks
        /// the next free y: a shown caption is centred with SpaceCaptionName above and below it,
        /// while without a caption only one SpaceCaptionName gap is added. The next result starts
        /// SpaceName below the lowest cell drawn.
        /// </summary>
        public override void draw(WicRenderTarget rt, SharpDX.DirectWrite.Factory factory_dw, object param1 = null, object param2 = null)
        {
            var rect = this.resultArea.Layout.RectOccupy;
            System.Drawing.Rectangle viewRect = new System.Drawing.Rectangle(0, 0, rect.Width, rect.Height);
            if (viewRect.Width <= 0)
                return;
            if (viewRect.Height <= 0)
                return;
            LuckyFont nameFont = this.resultArea.NameFont;
            LuckyFont captionFont=this.resultArea.CaptionFont;
            LuckyFont headerFont = Global.CurSchema.ColumnHeaders.Font;
            SizeF headerSize = Global.Controller.MeasureString(headerFont, "测试");
            SizeF nameSize = Global.Controller.MeasureString(nameFont, "测试");
            // Row pitch for names and for the header cell: measured text height plus SpaceName.
            float nameHeight = nameSize.Height + this.resultArea.SpaceName;
            float headerHeight = headerSize.Height + this.resultArea.SpaceName;

            this.show_y = -1;
            var newResults = this.mergeResult();
            if (newResults.Count == 0)
                return;
            var textFormatName = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(nameFont, factory_dw);
            if (textFormatName == null)
                return;
            var textBrushName = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(nameFont.Color, rt);
            if (textBrushName == null)
                return;
            var textFormatCaption = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(captionFont, factory_dw);
            if (textFormatCaption == null)
                return;
            var textBrushCaption = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(captionFont.Color, rt);
            if (textBrushCaption == null)
                return;
            var textFormatHeader = Global.Instance.managerUI.Controller.GetResourceValue<TextFormat>(headerFont, factory_dw);
            if (textFormatHeader == null)
                return;
            var textBrushHeader = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(headerFont.Color, rt);
            if (textBrushHeader == null)
                return;

            var bgBrush = Global.Instance.managerUI.Controller.GetResourceValue<SolidColorBrush>(Global.CurSchema.BGEffect.BGColor, rt);
            if (bgBrush == null)
                return;

            float indexY = 0;
            for (int i = 0; i < newResults.Count; i++)
            {
                int colCount = fixedColCount;
                LuckyResult result1;
                result1 = newResults[i];
                if (this.resultArea.IsShowCaption)
                {
                    indexY = indexY + this.resultArea.SpaceCaptionName;
                    string strCaption = string.Format("{0}", result1.LuckyItem.Title.Caption);
                    SizeF dsize = Global.Controller.MeasureString(captionFont, strCaption);
                    float leftCaption = (int)(viewRect.Width / 2 - dsize.Width / 2);

                    rt.DrawText(strCaption, textFormatCaption, SharpDX2DHelper.toRawRect(new RectangleF(leftCaption + viewRect.Left, indexY + viewRect.Top, viewRect.Width, viewRect.Height)), textBrushCaption);
                    indexY = indexY + (int)(dsize.Height);
                }
                indexY = indexY + this.resultArea.SpaceCaptionName;
                
                LuckyItem li = result1.LuckyItem;
                // With no fixed count, the column count is the smaller of PerGroupCount and
                // ColumnCount.
                if (colCount == 0)
                {
                    if (li.PerGroupCount > li.ColumnCount)
                        colCount = li.ColumnCount;
                    else
                        colCount = li.PerGroupCount;
                }
                // Rows are counted over the columns actually drawn, so zero falls back to one here.
                if (colCount == 0)
                    colCount = 1;

                // Rows per column are the ceiling of winners over columns, and winners fill down
                // each column first; 10 winners in 4 columns give 2 + 1 = 3 rows.
                int totalLine = result1.LuckyMans.Count / getColCount(colCount, li) + (result1.LuckyMans.Count % getColCount(colCount, li) != 0 ? 1 : 0);
                if (totalLine == 0)
                {
                    totalLine = 1;
                }
                int colWidth = 0;
                var rowSpace = Global.CurSchema.ColumnHeaders.RowSpace;
                var colSpace = Global.CurSchema.ColumnHeaders.ColSpace;
                var gridSpace = Global.CurSchema.ColumnHeaders.GridSpace;

                if (colCount == 0)
                    colCount = 1;
                // Each column group gets an equal share of the width left after the gaps between
                // groups, less colSpace. Example: width 1000, 3 columns, GridSpace 20 and ColSpace
                // 10 give (1000 - 40) / 3 - 10 = 310.
                colWidth = (viewRect.Width - (colCount - 1) * gridSpace) / colCount - colSpace;//计算列宽

                float y1 = 0;
                float maxY = 0;
                // Each shown extend column takes its share of colWidth in proportion to its Width
                // over this sum.
                int totalExtendColWidth = Global.CurSchema.GetTotalExtendColumnsWidth();
                for (int j = 0; j < colCount; j++)
                {
                    // x1 starts at the group's left edge and moves right after each shown extend
                    // column by its width plus colSpace.
                    float x1 = j * colWidth + j * gridSpace ;
                    // Walks the first 10 extend columns, and hidden ones take no space;
                    // ExtendColumns must hold at least 10 entries or the indexing throws.
                    for (int k = 0; k < 10; k++)
                    {
                        // index restarts at the group's first winner for every extend column, so
                        // each column lists the same winners, one field each. Example: with
                        // totalLine 3, group j = 1 covers winners 3 to 5.
                        int index = j * totalLine;

                        var extCol = Global.CurSchema.ColumnHeaders.ExtendColumns[k];
                        if (!extCol.IsShow)
                            continue;
                        y1 = indexY;
                        //显示表头
                        SizeF sizeH = Global.Controller.MeasureString(headerFont, extCol.Name);
                        // Example: widths 100 and 300 with colWidth 310 and ColSpace 10 give 100 /
                        // 400 * 310 - 10 = 67.5 and 222.5.
                        float extWidth = ((float)extCol.Width / totalExtendColWidth * colWidth) - Global.CurSchema.ColumnHeaders.ColSpace;

                        float leftH = extWidth / 2 - sizeH.Width / 2;
                        // Centres the header text vertically in the header cell; the cell is
                        // filled with the background brush only when IsShowBGAlpha is on.
                        int top = (int)(y1 + headerHeight / 2 - (int)(sizeH.Height / 2));
                        RectangleF rectCol = new RectangleF(x1, y1, extWidth, headerHeight);

                        if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                        {
                            rt.FillRectangle(SharpDX2DHelper.toRawRect(rectCol), bgBrush);
                        }

                        rt.DrawText(extCol.Name, textFormatHeader, SharpDX2DHelper.toRawRect(new RectangleF(x1 + leftH, top, viewRect.Width, viewRect.Height)), textBrushHeader);
                        for (int i1 = 0; i1 < totalLine; i1++)
                        {
                            //如果数据存在
                            if (index <= result1.LuckyMans.Count - 1)
                            {
                                Model.Goal goal = result1.LuckyMans[index];
                                // seq is the winner's 1-based position across the whole result and
                                // is passed to getGoalText.
                                int seq = i1 + 1 + j * totalLine;
                                String goalName = extCol.getGoalText(goal,seq);
                                SizeF goalSize = Global.Controller.MeasureString(nameFont, goalName);
                                // The first row sits 2 * RowSpace below the header, and each later
                                // row is nameHeight + 2 * RowSpace further down.
                                y1 = rectCol.Bottom+ 2 * rowSpace + i1 * (nameHeight + rowSpace * 2);
                                RectangleF rGoal = new RectangleF(x1, y1, extWidth, nameHeight);

                                if (Global.CurSchema.BGEffect.IsShowBGAlpha)
                                {
                                    rt.FillRectangle(SharpDX2DHelper.toRawRect(rGoal), bgBrush);
                                }

                                // OwnerFont only changes where the text is placed; the name format
                                // and brush are used either way.
                                if (extCol.OwnerFont==null)
                                {
                                    PointF pp = nameFont.getPosition(rGoal, new SizeF(goalSize.Width, goalSize.Height));
                                    rt.DrawText(goalName, textFormatName, SharpDX2DHelper.toRawRect(new RectangleF(pp.X, pp.Y, rGoal.Width, rGoal.Height)), textBrushName);
                                }
                                else
                                {
                                    PointF pp = extCol.OwnerFont.getPosition(rGoal, new SizeF(goalSize.Width, goalSize.Height));
                                    rt.DrawText(goalName, textFormatName, SharpDX2DHelper.toRawRect(new RectangleF(pp.X, pp.Y, rGoal.Width, rGoal.Height)), textBrushName);
                                }
                                
                                index++;
                                // Once the rows are drawn, y1 is below the last drawn text, and
                                // maxY keeps the lowest such point across all columns.
                                y1 = y1 + goalSize.Height + 2 * rowSpace;
                            }
                        }
                        if (maxY < y1) maxY = y1;
                        x1 = rectCol.Right + colSpace;
                    }
                }
                // The next result starts below the tallest column of this one.
                indexY = maxY + this.resultArea.SpaceName;
            }
        }
    }
}
