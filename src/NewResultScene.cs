/*
 * Renders the lottery results as a table that scrolls upward through a result area. On the first
 * Draw call with no bitmap, the results are merged per prize item and their winners reloaded. One
 * pass then measures the table's height, and a second paints captions, column headers and winner
 * cells into an offscreen bitmap. Later calls only copy a viewport-sized slice of that bitmap at
 * show_y and move show_y on. StopScroll freezes that movement and the two click handlers toggle
 * it, while reset drops the bitmap so the next call rebuilds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Obremex.CommonLib.App;
using Obremex.LuckyDraw.BLL;
using Obremex.LuckyDraw.Model;
using Obremex.CommonLib.Model;
using Obremex.LuckyDraw.Schema;
using Obremex.CommonLib.Config;
using Obremex.CommonLib.IO;
using Obremex.LuckyDraw.UI;
using Obremex.CommonLib.MultiMedia;
using Newtonsoft.Json;

namespace Obremex.LuckyDraw
{
    public class NewResultScene : Scene
    {
        public NewResultScene()
        {
            this.Number = "Result";
            this.Name = "中奖结果";
            this.ShowResults = new List<LuckyResult>();
        }

        public List<LuckyResult> ShowResults { get; set; }

        /// <summary>
        /// Height of the measured content alone, without the blank margins; show_y wraps on it.
        /// </summary>
        private int result_real_height = 0;
        /// <summary>
        /// Top of the slice copied from the bitmap; -1 means not started, and Draw lifts it to half
        /// the viewport height.
        /// </summary>
        private int show_y = -1;

        public bool StopScroll { get; set; }

        /// <summary>
        /// The table of a result window (ResultScrollForm), drawn with fixedColCount columns.
        /// </summary>
        public Bitmap bmpResult;
        public int fixedColCount;

        /// <summary>
        /// Drops the table, so the next frame rebuilds it and scrolls from the start.
        /// </summary>
        public void reset()
        {
            if (bmpResult != null) { bmpResult.Dispose(); bmpResult = null; }
            show_y = -1;
        }

        /// <summary>
        /// A click inside the panel (panel in form coordinates, form on the desktop) pauses or
        /// resumes the scroll.
        /// </summary>
        public void switch_stop(Point mouse, Rectangle form, Rectangle panel)
        {
            // The panel is moved into desktop coordinates by adding the form's position. Contains
            // includes the top and left edges but not the bottom and right.
            if (new Rectangle(form.X + panel.X, form.Y + panel.Y, panel.Width, panel.Height).Contains(mouse))
            {
                this.StopScroll = !this.StopScroll;
            }
        }
        private int gap_height = 50;
        /// <summary>
        /// Gives one entry per distinct LuckyItem.Number in ShowResults, in first-seen order. Each
        /// entry's winners come from a fresh BLL.Goal.query for that number, not from the winners
        /// held in ShowResults.
        /// </summary>
        public List<LuckyResult> mergeResult()
        {
            List<LuckyResult> list = new List<LuckyResult>();

            Hashtable ht = new Hashtable();

            foreach (var item in this.ShowResults)
            {
                var lottery_item_id = item.LuckyItem.Number;
                if (!ht.Contains(lottery_item_id))
                {
                    LuckyResult temp = new LuckyResult();
                    temp.LuckyItem = item.LuckyItem;
                    temp.LuckyMans = BLL.Goal.query(lottery_item_id, Model.Goal.get_list_status(10), -1);

                    list.Add(temp);

                    ht.Add(lottery_item_id, temp);
                }
            }

            return list;
        }

        public int getColCount(int colCount, LuckyItem li)
        {
            // With no fixed count, the columns the drawing uses: the smaller of PerGroupCount and
            // ColumnCount, and one when that is 0.
            if (colCount == 0)
            {
                // PerGroupCount 5 with ColumnCount 3 gives 3.
                return Math.Max(1, Math.Min(li.PerGroupCount, li.ColumnCount));
            }
            return colCount;
        }

        /// <summary>
        /// Unlike switch_stop, the mouse point is made relative to the screen it is on and tested
        /// with the strict IsIn. A miss can still toggle through the result overlay area when that
        /// overlay is shown.
        /// </summary>
        public void SwitchStop(Rectangle rect)
        {
            Point p = Manager.Instance.MousePoint;

            var screen = Screen.FromPoint(Manager.Instance.MousePoint);

            p.X -= screen.Bounds.X;
            p.Y -= screen.Bounds.Y;

            if (p.IsIn(rect))
            {
                this.StopScroll = !this.StopScroll;
            }
            else
            {
                if (SchemaManager.Instance.IsShowResult && p.IsIn(SchemaManager.Instance.CurrentSchema.ResultInOverArea.Layout.RectOwn))
                {
                    this.StopScroll = !this.StopScroll;
                    return;
                }

            }
        }
        /// <summary>
        /// bmp is passed by reference so the table built here stays in the caller's variable
        /// between calls; a null bmp makes this call build it.
        /// </summary>
        public void Draw(ref Bitmap bmp, int fixedColCount, LuckyResultArea resultArea, BaseController controller)
        {
            Rectangle clientRect = resultArea.Layout.RectOccupy;
            // An empty area draws nothing and leaves bmp and show_y as they are.
            if (clientRect.Width <= 0)
            {
                return;
            }
            if (clientRect.Height <= 0)
            {
                return;
            }

            if (bmp == null)
            {
                // Names and captions in the area's own fonts, which the schema and the result
                // window's menu set.
                var name_lf = resultArea.NameFont;
                var caption_lf = resultArea.CaptionFont;
                var header_lf = SchemaManager.Instance.CurrentSchema.ColumnHeaders.Font;

                // One line's height comes from a sample string in each font, so every row of names
                // or headers gets the same height whatever its text.
                var header_line_size = (SizeF)D2DTools.MeasureString(header_lf, "测试");
                var name_line_size = (SizeF)D2DTools.MeasureString(name_lf, "测试");

                float name_height = (name_line_size.Height +resultArea.SpaceName);
                float title_height = (header_line_size.Height + resultArea.SpaceName );

                show_y = -1;

                var results = this.mergeResult();

                // With no results bmp stays null, so each later call repeats the merge and its
                // queries.
                if (results.Count == 0)
                {
                    return;
                }

                int last_bottom = 0;

                for (int ai = 0; ai < results.Count; ai++)
                {
                    #region 获取高度
                    var result = results[ai];
                    // The drawing below puts the caption's spaces in with or without the caption.
                    last_bottom += resultArea.SpaceCaptionName * 2;
                    if (resultArea.IsShowCaption)
                    {
                        var caption_size = (SizeF)D2DTools.MeasureString(caption_lf, result.LuckyItem.Title.Caption);
                        last_bottom += (int)caption_size.Height;
                    }


                    var item = result.LuckyItem;

                    int lineCount = 0;
                    if (getColCount(fixedColCount, item) > 0)
                    {
                        // lineCount is the winner count divided by the columns, rounded up: 7
                        // winners in 3 columns give 2 + 1 = 3 lines.
                        lineCount = result.LuckyMans.Count / getColCount(fixedColCount, item) + (result.LuckyMans.Count % getColCount(fixedColCount, item) == 0 ? 0 : 1);
                    }

                    if (lineCount == 0)
                    {
                        lineCount = 1;
                    }

                    // The header row, then each line, each with its gaps of twice the row space.
                    int row_gap = 2 * Global.CurSchema.ColumnHeaders.RowSpace;
                    // row_gap equals the 2 * title_gap that the drawing pass adds, so both passes
                    // agree except for the rounding up done here.
                    last_bottom += (int)Math.Ceiling(title_height) + row_gap;
                    for (int ri = 0; ri < lineCount; ri++)
                    {

                        last_bottom += (int)Math.Ceiling(name_height) + row_gap;
                    }
                    last_bottom += gap_height;
            #endregion
                }

                last_bottom += gap_height;

                this.result_real_height = last_bottom;

                last_bottom += 10;
                // The bitmap is one viewport height taller above and below the content, so the
                // table scrolls in from blank and out to blank. A height of 400 with 1000 of
                // content gives 1800.
                // bmp is set before the resource checks, so a return below still keeps this bitmap
                // for later frames.
                bmp = new Bitmap(clientRect.Width, this.result_real_height + 2 * clientRect.Height);


                var font = Manager.Instance.Controller.GetResourceValue<Font>(name_lf, null);
                if (font == null)
                {
                    return;
                }

                var drawBrush = Manager.Instance.Controller.GetResourceValue<Brush>(name_lf.Color, null);
                if (drawBrush == null)
                {
                    return;
                }

                var caption_font = Manager.Instance.Controller.GetResourceValue<Font>(caption_lf, null);
                if (caption_font == null)
                {
                    return;
                }

                var caption_brush = Manager.Instance.Controller.GetResourceValue<Brush>(caption_lf.Color, null);
                if (caption_brush == null)
                {
                    return;
                }


                var header_font = Manager.Instance.Controller.GetResourceValue<Font>(header_lf, null);
                if (header_font == null)
                {
                    return;
                }

                var header_brush = Manager.Instance.Controller.GetResourceValue<Brush>(header_lf.Color, null);
                if (header_brush == null)
                {
                    return;
                }


                var bg_brush = Manager.Instance.Controller.GetResourceValue<Brush>(Global.CurSchema.BGEffect.BGColor, null);
                if (bg_brush == null)
                {
                    return;
                }




                // Made once every resource is there, and disposed when the table is drawn.
                Graphics graphics = Graphics.FromImage(bmp);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;


                // Painting starts one viewport height down, leaving the blank band the table
                // scrolls in from.
                float draw_y = clientRect.Height;
                for (int ai = 0; ai < results.Count; ai++)
                {
                    #region 绘制
                    var col_count = fixedColCount;
                    var result = results[ai];

                    draw_y += resultArea.SpaceCaptionName;

                    if (resultArea.IsShowCaption)
                    {
                        var show_caption = string.Format("{0}", result.LuckyItem.Title.Caption);

                        var caption_size = (SizeF)D2DTools.MeasureString(caption_lf, show_caption);

                        // The caption is centred on the area's width, and its x is truncated to
                        // whole pixels.
                        float caption_x = (int)(clientRect.Width / 2 - caption_size.Width / 2f);

                        graphics.DrawString(show_caption, caption_font, caption_brush, caption_x, draw_y);

                        draw_y += (int)caption_size.Height;
                    }

                    draw_y += resultArea.SpaceCaptionName;


                    var item = result.LuckyItem;
                    
                    // Same choice as getColCount but without its lower bound, which the check on
                    // col_count below supplies.
                    if(col_count ==0)
                    {
                        if (item.PerGroupCount > item.ColumnCount)
                        {
                            col_count = item.ColumnCount;
                        }
                        else
                        {
                            col_count = item.PerGroupCount;
                        }


                    }

                    int lineCount = result.LuckyMans.Count / getColCount(col_count, item) + (result.LuckyMans.Count % getColCount(col_count, item) == 0 ? 0 : 1);
                    if (lineCount == 0)
                    {
                        lineCount = 1;
                    }


                    int group_width = 0;
                    int title_gap = Global.CurSchema.ColumnHeaders.RowSpace;

                    if(col_count ==0)
                    {
                        col_count = 1;
                    }
                    // Each prize column gets an equal share of the width minus one row space: a
                    // width of 900 in 3 columns with RowSpace 5 gives 295.
                    group_width = clientRect.Width / col_count- title_gap;

                    float cell_y = 0;



                    var total_cell_width = Global.CurSchema.GetTotalExtendColumnsWidth();
                    for (int col = 0; col < col_count; col++)
                    {
                        // The first prize column starts one row space from the left edge, and
                        // later ones follow at steps of group_width.
                        float cell_x = col * group_width + title_gap;

                        // Exactly ten extend columns are walked and the hidden ones skipped, so
                        // the shown ones sit side by side inside the group.
                        for (int i = 0; i < 10; i++)
                        {
                            // row restarts for each extend column, so each of them walks the same
                            // winners and shows its own field through getGoalText. Column col
                            // holds winners from col * lineCount onward, top to bottom: 7 winners
                            // in 3 columns of 3 lines put 0-2, 3-5 and 6 in turn.
                            int row = col * lineCount;

                            var ext_col = Global.CurSchema.ColumnHeaders.ExtendColumns[i];

                            if (!ext_col.IsShow)
                            {
                                continue;
                            }

                            cell_y = draw_y;

                            var title_size =(SizeF) D2DTools.MeasureString(header_lf, ext_col.Name);

                            // A cell takes the share ext_col.Width / total_cell_width of the group
                            // width, less two row spaces. With a total of 4, a width of 1 and a
                            // group_width of 295, this is 73.75 - 10 = 63.75.
                            var cell_width = ext_col.Width * 1.0f / total_cell_width * group_width - 2 * title_gap;

                            var shift_x = 0f;

                            // Only Center shifts text; any other alignment keeps shift_x at 0 and
                            // draws from the cell's left edge.
                            if (ext_col.Alignment == "Center")
                            {
                                shift_x = cell_width / 2f - title_size.Width / 2f;
                            }

                            // The header is centred vertically in the title_height band, rounded
                            // to whole pixels.
                            var title_y = (int)(cell_y + title_height / 2f - (int)(title_size.Height / 2f));

                            var title_rect = new RectangleF(cell_x, cell_y, cell_width, title_height);

                            // With IsShowBGAlpha, each header and winner cell is first filled with
                            // the brush for the schema's background colour.
                            if (SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha)
                            {
                                graphics.FillRectangle(bg_brush, title_rect);
                            }

                            graphics.DrawString(ext_col.Name, header_font, header_brush, cell_x + shift_x, title_y);

                            for (int ri = 0; ri < lineCount; ri++)
                            {
                                // The last column may hold fewer winners; its empty rows are
                                // skipped, but the header is still drawn.
                                if (row <= result.LuckyMans.Count - 1)
                                {
                                    var goal = (result.LuckyMans[row] as Model.Goal);
                                    var goal_text = ext_col.getGoalText(goal, false);

                                    var text_size = (SizeF) D2DTools.MeasureString(name_lf, goal_text);

                                    // Row ri sits below the header band by two row spaces, plus ri
                                    // steps of one name line and two row spaces.
                                    cell_y = title_rect.Bottom + 2*title_gap + ri * (name_height+2*title_gap);
                                    if (ext_col.Alignment == "Center")
                                    {
                                        shift_x = cell_width / 2f - text_size.Width / 2f;
                                    }

                                    var row_rect = new RectangleF(cell_x, cell_y, cell_width, name_height);
                                    if (SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha)
                                    {
                                        graphics.FillRectangle(bg_brush, row_rect);
                                    }

                                    graphics.DrawString(goal_text, font, drawBrush, cell_x + shift_x, cell_y + name_height / 2f - text_size.Height / 2f);
                                    

                                    ++row;
                                    cell_y += text_size.Height+2*title_gap;


                                }
                            }

                            // The next extend column starts one row space to the right of this
                            // cell.
                            cell_x = title_rect.Right + title_gap;
                        }

                        

                    }
                    // The next item starts below the header and all lineCount rows (one when there
                    // are no winners), however many rows the last column holds.
                    draw_y += title_height + 2 * title_gap + lineCount * (name_height + 2 * title_gap);
                    #endregion
                }
                graphics.Dispose();





            }

            // Starting at half the viewport height puts the top of the table halfway up the area
            // on the first frame. With a height of 400, bitmap rows 200 to 600 are shown, and the
            // content, painted from 400 down, appears from 200.
            if (show_y < clientRect.Height/2)
            {
                show_y = clientRect.Height/2;
            }


            // Once the slice starts past the end of the content plus 10, the whole table has
            // scrolled out, and the scroll restarts from that same first position.
            if (show_y > this.result_real_height+10+clientRect.Height)
            {
                show_y = clientRect.Height/2;
            }


            var dest_rect = new RectangleF(clientRect.Left, clientRect.Top, clientRect.Width, clientRect.Height);
            var src_rect = new RectangleF(0, show_y, clientRect.Width, clientRect.Height);

            // The slice is copied unscaled, since source and destination have the same size.
            controller.DrawImage(bmp, src_rect, dest_rect, GdiScence.Cache);

            //控制是否滚动
            if (!this.StopScroll)
            {
                // Speed 0 still moves one pixel per call; speed 4 moves 5.
                show_y += 1+SchemaManager.Instance.CurrentSchema.ResultScrollSpeed;
            }
            else
            {
                var str = " ** 点此开始滚动 ** ";


                if (Global.CurSchema.IsShowScrollTip)
                {
                    var str_size = (SizeF)D2DTools.MeasureString(SchemaManager.Instance.lfTip, str);

                    // The tip sits in a 20-pixel strip at the bottom of the area, starting where
                    // its text would be centred.
                    var rect = new RectangleF(dest_rect.X + (dest_rect.Width - str_size.Width) / 2f, dest_rect.Bottom - 20, dest_rect.Width, 20);

                    controller.DrawText(str, SchemaManager.Instance.lfTip, rect, GdiScence.Cache);
                }

            }




        }
    }
}
