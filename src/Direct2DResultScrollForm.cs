/*
 * Shows draw results in a secondary window that repaints through a UIController on a 10 ms timer
 * and on panel paint events. On load it takes a clone of the schema's result area into lra,
 * subscribes to the schema's UI event and runs the "settting.changed" command once. That command
 * reloads lra when asked, rebuilds resultScence.ShowResults from the schema manager's
 * NewResultScene, and sets is_setting_changed so the next redraw resets the controller to the
 * panel size. Menu handlers and panel size changes feed back into the same command. Left-button
 * drag on the panel moves the window, right click opens a merged menu, and closing unsubscribes
 * and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Drawing;
using System.Windows.Forms;
using Obremex.Framework;
using Obremex.BaseLib;
using Obremex.LuckyDraw.Schema;
using Obremex.LuckyDraw.Draw;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 结果滚动副屏
    /// </summary>
    /// <remarks>
    /// 鼠标事件：
    ///     滚动窗口的左键按下拖动，右键为菜单。隐藏右键菜单操作。
    /// </remarks>
    public partial class ResultScrollForm : Form
    {
        /// <summary>
        /// Holds the results picked by CurSchema_eventUI and is handed to DrawResultInRect on every
        /// redraw, always with one fixed column.
        /// </summary>
        ResultNoSamePageScene resultScence = new ResultNoSamePageScene();
        /// <summary>
        /// Replaced from ResultArea.Clone() in Load and LoadData; its IsShowAllResults flag is
        /// toggled from this form's menu and carried across reloads.
        /// </summary>
        LuckyResultArea lra = new LuckyResultArea();
        Form mainForm;
        /// <summary>
        /// Created on the first redraw against panelResult; its IsReady state decides whether
        /// CurSchema_eventUI asks for a reset.
        /// </summary>
        UIController Controller;
        /// <summary>
        /// true 表示设置发生了改变。需要重新绘制
        /// </summary>
        private bool is_setting_changed = false;
        /// <summary>
        /// 鼠标按下标识
        /// </summary>
        private bool isMouseDown = false;
        /// <summary>
        /// 窗口初始位置
        /// </summary>
        private Point FormLocation;
        /// <summary>
        /// 鼠标初始位置
        /// </summary>
        private Point mouseOffset;


        public ResultScrollForm(Form form)
        {
            mainForm = form;
            InitializeComponent();
        }

        private void ResultScrollForm_Load(object sender, EventArgs e)
        {
            lra = Global.CurSchema.ResultArea.Clone();
            Global.CurSchema.eventUI += new Schema.Schema.Handler(CurSchema_eventUI);
            // The default is_reload_data=true loads lra and fills the result list before the timer
            // starts drawing.
            CurSchema_eventUI("settting.changed");
            // The timer redraws even when no paint event arrives.
            timerMonitor.Interval = 10;
            timerMonitor.Start();
        }

        private void panelResult_Paint(object sender, PaintEventArgs e)
        {
            redraw();
        }

        /// <summary>
        /// Each frame creates the controller on first use, applies a pending reset, clears the
        /// panel with the schema's background colour, sets the layout rectangle and lets the schema
        /// draw resultScence between BeginDraw and EndDraw. Any exception ends that frame and the
        /// next tick tries again.
        /// </summary>
        private void redraw()
        {
            try
            {
                if (Controller == null)
                {
                    Controller = new UIController();
                    Controller.Init(panelResult, Global.uiManager, Global.schemaManager);
                }
                if (is_setting_changed)
                {
                    Controller.Reset(panelResult, panelResult.Width, panelResult.Height);
                    // The flag is cleared only after Reset returns, so a Reset that throws is
                    // tried again on the next frame.
                    is_setting_changed = false;
                }
                Controller.BeginDraw();
                // The colour comes from the schema's ResultArea, not lra, so a colour picked in
                // tsmiBackgroudColor_Click appears on the next frame without reloading lra.
                Controller.FillRectangle(Global.CurSchema.ResultArea.BackgroundColor,
                    new RectangleF(0, 0, panelResult.Width, panelResult.Height));   //为背景着色
                // Set on every frame so the layout follows the panel as it is resized.
                lra.Layout.RectAuto = panelResult.ClientRectangle;
                resultScence.fixedColCount = 1;
                Global.CurSchema.DrawResultInRect(Controller, resultScence, lra);
                Controller.EndDraw();
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// 装载数据
        /// </summary>
        public void LoadData()
        {
            // Keeps the show-all choice across the reload; the offsets and all four margins are
            // then zeroed so the result area fills the panel's client rectangle.
            bool allshow = lra.IsShowAllResults;
            lra = Global.CurSchema.ResultArea.Clone();
            lra.Layout.RectAuto = panelResult.ClientRectangle;
            lra.Layout.YOffset = 0;
            lra.Layout.XOffset = 0;
            lra.Layout.SpaceLeft = 0;
            lra.Layout.SpaceRight = 0;
            lra.Layout.SpaceTop = 0;
            lra.Layout.SpaceBottom = 0;
            lra.IsShowAllResults = allshow;
        }

        /// <summary>
        /// Acts only on "settting.changed" (three t's); any other command does nothing, and every
        /// call returns null.
        /// </summary>
        private object CurSchema_eventUI(string cmd, bool is_reload_data=true)
        {
            if (cmd == "settting.changed")
            {
                // Calls from inside this form pass false, so lra is kept and only the result list
                // is rebuilt.
                if(is_reload_data)
                    LoadData();
                resultScence.ShowResults.Clear();
                if (lra.IsShowAllResults)
                    resultScence.ShowResults.AddRange(Global.schemaManager.NewResultScene.ShowResults);
                else if (Global.CurSchema.CurrentLuckyItem != null)
                {
                    // Stops at the first result whose lucky item number matches the current item,
                    // so at most one result is shown when show-all is off, and none if there is no
                    // current item.
                    foreach (LuckyResult result in Global.schemaManager.NewResultScene.ShowResults)
                    {
                        if (result.LuckyItem.Number == Global.CurSchema.CurrentLuckyItem.Number)
                        {
                            resultScence.ShowResults.Add(result);
                            break;
                        }
                    }
                }
                // Until the controller is ready no reset is requested; the controller's first Init
                // then sets it up for the panel.
                if (Controller != null && Controller.IsReady)
                {
                    resultScence.reset();
                    is_setting_changed = true;
                }
            }

            return null;
        }

        private void timerMonitor_Tick(object sender, EventArgs e)
        {
            try
            {
                redraw();
            }
            catch (Exception) { }
        }

        private void ResultScrollForm_ResizeEnd(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 选中后，背景色发生变化
        /// </summary>
        private void tsmiBackgroudColor_Click(object sender, EventArgs e)
        {
            // The chosen colour is written to the shared schema's ResultArea; nothing is saved
            // here.
            ColorDialog colorDialog1 = new ColorDialog();
            colorDialog1.AllowFullOpen = true;
            colorDialog1.AnyColor = true;
            colorDialog1.FullOpen = true;
            colorDialog1.ShowHelp = true;
            colorDialog1.Color = Global.CurSchema.ResultArea.BackgroundColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.ResultArea.BackgroundColor = colorDialog1.Color;
                CurSchema_eventUI("settting.changed", false);
            }
            colorDialog1.Dispose();
        }

        
        private void tsmiLayout_Click(object sender, EventArgs e)
        {

        }

        private void close(object sender, EventArgs args)
        {
            Close();
        }

        /// <summary>
        /// 获取对应的菜单
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ContextMenuStrip getMenu(string key)
        {
            // Only the key "ResultArea" maps to a menu; any other key gives null.
            if (key == "ResultArea") return cmsResultArea;
            return null;
        }

        private void panelResult_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Checked states are copied from result-area items to same-named items in cmsMenu
                // before the merge below.
                ContextMenuStrip cmsResultArea = getMenu("ResultArea");
                foreach (ToolStripMenuItem menu in cmsResultArea.Items)
                {
                    ToolStripMenuItem mitem = (ToolStripMenuItem)cmsMenu.Items[menu.Name];
                    if (mitem != null)
                    {
                        mitem.Checked = menu.Checked;
                    }

                }
                // The "close" item marks that the merge has been done, so it runs once. Adding an
                // item to another ToolStrip removes it from its old owner, which is why Count
                // shrinks; the counter stops the loop after 21 moves.
                if (!cmsMenu.Items.ContainsKey("close"))
                {
                    int i = 1;
                    while (cmsResultArea.Items.Count > 0)
                    {
                        cmsMenu.Items.Add(cmsResultArea.Items[0]);
                        if (i++ > 20) break;
                    }
                    ToolStripMenuItem item = new ToolStripMenuItem("关闭", null, new EventHandler(close));
                    item.Name = "close";
                    cmsMenu.Items.Add(item);
                }
                // Both checks are read afresh at each opening.
                tsmiShowScroll.Checked = Global.CurSchema.IsShowScrollTip;
                tsmiShowAll.Checked = lra.IsShowAllResults;
                cmsMenu.Show(MousePosition);

            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Passes the screen cursor position, the window's desktop bounds and the panel
                // bounds to the scene.
                this.resultScence.switch_stop(MousePosition, this.DesktopBounds, this.panelResult.Bounds);
            }
        }

        private void cmsMenu_Opening(object sender, CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// Stores the window location and screen cursor at press. MouseMove moves the window by the
        /// cursor's displacement, e.g. window at (100,100), press at (500,300), cursor at (520,290)
        /// gives x=-20, y=10 and a window at (120,90).
        /// </summary>
        private void panelResult_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                //鼠标按下
                isMouseDown = true;
                FormLocation = this.Location;
                mouseOffset = MousePosition;
            }
        }

        private void panelResult_MouseMove(object sender, MouseEventArgs e)
        {
            int x = 0, y = 0;
            if (isMouseDown)
            {
                //鼠标按下时记录的位置
                Point p = MousePosition;
                x = mouseOffset.X - p.X;
                y = mouseOffset.Y - p.Y;
                this.Location = new Point(FormLocation.X - x, FormLocation.Y - y);
            }
        }

        /// <summary>
        /// Any button release ends the drag.
        /// </summary>
        private void panelResult_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        private void panelResult_SizeChanged(object sender, EventArgs e)
        {
            // Rebuilds the list and, once the controller is ready, flags a reset so the next frame
            // draws at the new size.
            CurSchema_eventUI("settting.changed", false);//窗口发生变化就重新计算
        }

        /// <summary>
        /// With FormBorderStyle None the title bar is gone and the panel drag still moves the
        /// window.
        /// </summary>
        private void tsmiShowOrHideTitle_Click(object sender, EventArgs e)
        {
            if(this.FormBorderStyle == FormBorderStyle.None)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.None;
            }
        }

        private void tsmiHighestShow_Click(object sender, EventArgs e)
        {
            // Stretches the window to the full Bounds height of the screen under the cursor,
            // keeping its left edge and width.
            Screen s = Screen.FromPoint(MousePosition);
            this.Top = s.Bounds.Top;
            this.Height = s.Bounds.Height;
        }

        //显示全部
        private void tsmiShowAll_Click(object sender, EventArgs e)
        {
            // The list is rebuilt without reloading lra.
            lra.IsShowAllResults = !lra.IsShowAllResults;
            CurSchema_eventUI("settting.changed", false);//窗口发生变化就重新计算
        }

        private void tsmiShowScroll_Click(object sender, EventArgs e)
        {
            // Flips the schema flag only; nothing is saved or redrawn here.
            Global.CurSchema.IsShowScrollTip = !Global.CurSchema.IsShowScrollTip;
        }

        private void ResultScrollForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing works with a new delegate because delegates compare equal on target and
            // method; without it the global schema would keep calling this closed form.
            Global.CurSchema.eventUI -= new Schema.Schema.Handler(CurSchema_eventUI);
            timerMonitor.Stop();
        }

        private void tsmiResultAreaCaptionFont_Click(object sender, EventArgs e)
        {
            FontForm ff = new FontForm(Global.CurSchema.ResultArea.CaptionFont);
            if (ff.ShowDialog() == DialogResult.OK)
            {
                // The new font goes to the shared schema, which is saved before ResetResult(true).
                Global.CurSchema.ResultArea.CaptionFont = ff.luckyFont;
                Global.CurSchema.Save();
                Global.CurSchema.ResetResult(true);
            }            
            ff.Dispose();
        }

        private void tsmiResultAreaNameFont_Click(object sender, EventArgs e)
        {
            FontForm ff = new FontForm(Global.CurSchema.ResultArea.NameFont);
            if (ff.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.ResultArea.NameFont = ff.luckyFont;
                Global.CurSchema.Save();
                Global.CurSchema.ResetResult(true);
            }            
            ff.Dispose();
        }

        private void tsmiResultEffect_Click(object sender, EventArgs e)
        {
            // The dialog edits the schema's ResultArea object itself and saves on its own.
            ResultEffectForm ref_ = new ResultEffectForm(Global.CurSchema.ResultArea);
            ref_.ShowDialog();
            ref_.Dispose();
        }
    }
}
