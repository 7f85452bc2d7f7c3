/*
 * Shows the current schema's draw results in a separate window, drawing them into one panel on
 * every Paint and on every 10 ms timer tick. On load it takes its own result-area settings from
 * the schema, subscribes to the schema's UI event and runs the "settting.changed" handler once.
 * That handler rebuilds this window's result list from the schema manager's scene; panel resizes
 * and menu toggles also run it, without reloading settings. A right click fills the context menu
 * once by moving the main form's "ResultArea" items into it and adding a close item. A left drag
 * on the panel moves the window, and closing unsubscribes and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Obremex.LuckyDraw.Draw;
using Obremex.LuckyDraw.UI;

namespace Obremex.LuckyDraw
{
	/// <summary>
	/// 结果滚动副屏，用于显示结果列表
	/// </summary>
	public partial class ResultScrollForm : Form
	{
		/// <summary>
		/// Supplies the "ResultArea" menu whose items are moved into this window's context menu.
		/// </summary>
		MainForm mainForm;
		/// <summary>
		/// Created on the first redraw and bound to panelResult; the settings handler resets it
		/// only once IsReady is true.
		/// </summary>
		GdiController Controller = null;
		/// <summary>
		/// Set on a left MouseDown and cleared on any MouseUp; MouseMove moves the window only
		/// while it is true.
		/// </summary>
		bool isMouseDown = false;

		Point FormLocation;     //form的location
		Point mouseOffset;      //鼠标的按下位置

		public ResultScrollForm(MainForm form)
		{
			mainForm = form;

			InitializeComponent();
		}

		void ResultScrollForm_Load(object sender, System.EventArgs e)
		{
			// LoadData later replaces this instance on every reload that asks for data.
			lra = Global.CurSchema.ResultArea.Clone();
			Global.CurSchema.eventUI += new Schema.Schema.Handler(CurSchema_eventUI);
			// Builds the first result list before the timer starts drawing.
			CurSchema_eventUI("settting.changed");

			// With a 10 ms interval the panel is redrawn continually, not only when Windows sends
			// Paint.
			timerMonitor.Interval = 10;
			timerMonitor.Start();
		}

		/// <summary>
		/// Holds this window's own list of results, refilled by the settings handler from the
		/// schema manager's scene.
		/// </summary>
		private NewResultScene resultScence = new NewResultScene();
		private LuckyResultArea lra = new LuckyResultArea();
		//在child.panelControl上绘图
		private void panelResult_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			redraw();
		}

		private void redraw()
		{
			// An exception in any drawing step is dropped, and the next tick tries the frame
			// again.
			try
			{
				if (Controller == null)
				{
					Controller = new GdiController();
					Controller.Reset(panelResult, null);
				}

				Controller.BeginDraw();
				// The background color comes from the schema's ResultArea, not from lra, so a
				// color picked in the dialog shows even though that path skips the reload.
				Controller.FillRectangle(Global.CurSchema.ResultArea.BackgroundColor, new RectangleF(0, 0, panelResult.Width, panelResult.Height));

				// Set on every frame so the drawing follows the panel's current size.
				lra.Layout.RectAuto = panelResult.ClientRectangle;
				resultScence.fixedColCount = 1;
				Global.CurSchema.DrawResultInRect(Controller, resultScence, lra);

				Controller.EndDraw();
			}
			catch (Exception)
			{
			}
		}

		public void LoadData()
		{
			// The show-all toggle belongs to this window and survives the reload.
			bool isShowAll = lra.IsShowAllResults;
			lra = Global.CurSchema.ResultArea.Clone();
			lra.IsShowAllResults = isShowAll;
			// Zero offsets and spacing make the results start at the panel's corner and fill its
			// whole client area.
			lra.Layout.RectAuto = panelResult.ClientRectangle;
			lra.Layout.YOffset = 0;
			lra.Layout.XOffset = 0;
			lra.Layout.SpaceLeft = 0;
			lra.Layout.SpaceRight = 0;
			lra.Layout.SpaceTop = 0;
			lra.Layout.SpaceBottom = 0;
		}

		/// <summary>
		/// 刷新界面
		/// </summary>
		private object CurSchema_eventUI(string cmd, bool is_reload_data = true)
		{
			// New results arrive on the task thread; the window takes them on its own thread.
			if (InvokeRequired)
			{
				// With no handle yet the event is dropped; Load runs the handler itself once the
				// form exists.
				if (IsHandleCreated)
				{
					BeginInvoke(new Schema.Schema.Handler(CurSchema_eventUI), cmd, is_reload_data);
				}
				return null;
			}
			switch (cmd)
			{
				case "settting.changed":
				{
                    // Passing false keeps the current lra, so a toggle already set on it is not
                    // replaced by a fresh copy.
                    if (is_reload_data)
                    {
                        LoadData();
                    }

					this.resultScence.ShowResults.Clear();
					// Unless all results are asked for, a current item shows only the first result
					// whose item Number matches, and none if nothing matches; otherwise all results
					// are shown.
					if (!lra.IsShowAllResults && Global.CurSchema.CurrentLuckyItem != null)
					{
						foreach (LuckyResult rs in Global.schemaManager.NewResultScene.ShowResults)
						{
							if (rs.LuckyItem.Number == Global.CurSchema.CurrentLuckyItem.Number)
							{
								this.resultScence.ShowResults.Add(rs);
								break;
							}
						}                       
					}
					else
					{
						this.resultScence.ShowResults.AddRange(Global.schemaManager.NewResultScene.ShowResults);
					}

					// Before the first redraw there is no controller; redraw then creates one at
					// the new size.
					if (Controller != null && Controller.IsReady)
					{
						resultScence.reset();
                        Controller.Reset(panelResult, panelResult.Width, panelResult.Height);
					}
				}
				break;
			}

			return null;
		}

		private void timerMonitor_Tick(object sender, System.EventArgs e)
		{
			try
			{
				redraw();
			}
			catch (Exception)
			{
			}
		}

		private void ResultScrollForm_ResizeEnd(object sender, System.EventArgs e)
		{

		}

		private void tsmiBackgroudColor_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.AllowFullOpen = true;
			dlg.AnyColor = true;
			dlg.FullOpen = true;
			dlg.ShowHelp = true;
			dlg.Color = Global.CurSchema.ResultArea.BackgroundColor;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Global.CurSchema.ResultArea.BackgroundColor = dlg.Color;
				CurSchema_eventUI("settting.changed", false);
			}
		}

		private void tsmiLayout_Click(object sender, EventArgs e)
		{

		}

        private void close(Object sender, EventArgs args)
        {
            this.Close();
        }

		private void panelResult_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				ContextMenuStrip orgStrip = mainForm.getMenu("ResultArea");
                foreach (ToolStripMenuItem item in orgStrip.Items)
                {
                    // Copies the check state to any item in cmsMenu that has the same Name.
                    ToolStripMenuItem new_item = cmsMenu.Items[item.Name] as ToolStripMenuItem; 
                    if (new_item != null)
                    {
                        new_item.Checked = item.Checked;
                    }                   
                }

                // The "close" item is added last, so its presence shows the items have already
                // been moved and this block runs once per window.
                if (!this.cmsMenu.Items.ContainsKey("close"))
                {
                    int cnt = 1;
                    // Each item is taken out of orgStrip (Mono's Add leaves it there too) and added
                    // to cmsMenu, so the count drops on every pass; the counter also stops the loop
                    // after 21 items.
                    while(orgStrip.Items.Count > 0)
                    {
                        ToolStripItem item = orgStrip.Items[0];
                        orgStrip.Items.Remove(item);
                        cmsMenu.Items.Add(item);
                        if (cnt++ > 20)
                        {
                            break;
                        }
                    }

                    ToolStripMenuItem closeToolStripMenuItem = new ToolStripMenuItem("关闭", null, new EventHandler(close));
                    closeToolStripMenuItem.Name = "close";
                    this.cmsMenu.Items.Add(closeToolStripMenuItem);                   
                }

				// Both check marks are read from the current state each time the menu opens.
				tsmiShowScroll.Checked = Global.CurSchema.IsShowScrollTip;
				tsmiShowAll.Checked = lra.IsShowAllResults;

                cmsMenu.Show(Control.MousePosition);				
			}
			else if (e.Button == MouseButtons.Left)
			{
				// Passes the cursor position, the window bounds and the panel bounds to the scene.
				resultScence.switch_stop(Control.MousePosition, DesktopBounds, panelResult.Bounds);
			}
		}

		private void cmsMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void panelResult_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				isMouseDown = true;

				FormLocation = this.Location;		//记录form的location
				mouseOffset = MousePosition;		//记录鼠标的按下位置
			}
		}

		private void panelResult_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Int32 _x = 0;
			Int32 _y = 0;

			if (isMouseDown)
			{
				Point pt = MousePosition;

				// Example: pressed at (500,300) with the form at (100,100); the mouse now at
				// (520,310) gives _x=-20, _y=-10, so the form moves to (120,110).
				_x = mouseOffset.X - pt.X;
				_y = mouseOffset.Y - pt.Y;
				this.Location = new Point(FormLocation.X - _x, FormLocation.Y - _y);
			}
		}

		private void panelResult_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			isMouseDown = false;
		}

		private void panelResult_SizeChanged(object sender, System.EventArgs e)
		{
			CurSchema_eventUI("settting.changed", false);
		}

		private void tsmiShowOrHideTitle_Click(object sender, EventArgs e)
		{
			// With the border set to None the title bar is gone, and the panel drag is what moves
			// the window.
			if (this.FormBorderStyle == FormBorderStyle.None)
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
            // On a multi-monitor setup the window spans the screen it is on when the menu item is
            // clicked.
            Screen ScreenMouse = Screen.FromPoint(MousePosition);
			// Top and height come from the screen under the cursor.
			this.Top = ScreenMouse.Bounds.Top;
            this.Height = ScreenMouse.Bounds.Height;
		}

		private void tsmiShowAll_Click(object sender, EventArgs e)
		{
			// Only this window's copy changes; false keeps lra so the new value is not lost.
			this.lra.IsShowAllResults = !this.lra.IsShowAllResults;
			CurSchema_eventUI("settting.changed", false);
		}

		private void tsmiShowScroll_Click(object sender, EventArgs e)
		{
			// Changes the schema-wide setting, not anything held by this window.
			Global.CurSchema.IsShowScrollTip = !Global.CurSchema.IsShowScrollTip;
		}

		private void ResultScrollForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Removal matches the subscription made in Load, so the schema no longer calls into
			// this closed form.
			Global.CurSchema.eventUI -= new Schema.Schema.Handler(CurSchema_eventUI);
			timerMonitor.Stop();
		}
	}
}
