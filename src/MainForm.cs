/*
 * Runs the full-screen draw screen. On load it picks the last used schema, starts the schema, task
 * and print loops and the music timer, and opens the console and, unless it is hidden, the
 * toolbar. A loop message makes WndProc call DrawFrame, which has the shared controller draw the
 * schema into the canvas bitmap; OnPaint then copies that bitmap to the window. Keys go through
 * the ShortKey table, the console and toolbar send commands to DoCmd, and in design mode the mouse
 * drags layout parts whose offsets are saved with the schema. Closing stops the loops and music.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.UI;
using Obremex.LuckyDraw.UI.Frame.评选;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 主窗体: the full-screen draw screen. The draw loop (SchemaManager.LaunchTask) sends message
    /// 1025 to this window on every tick, and the window paints the frame that GdiController drew
    /// into the canvas. It owns the console (ControllerForm), the toolbar (DesignForm) and the
    /// setting forms, and carries out their commands and the ShortKey table's shortcuts.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Read only in OnFormClosing: when it is true, closing the window also opens the official
        /// site.
        /// </summary>
        public bool isLaunchUpdate = false;

        /// <summary>
        /// These three forms are made on first use and made again after being disposed, through
        /// GetControllerForm, GetDesignForm and ShowSettingForm.
        /// </summary>
        ControllerForm controllerForm;
        DesignForm designForm;
        SceneSettingForm2 settingForm;
        /// <summary>
        /// The bitmap the controller draws each frame into; ResetCanvas sizes it to the client area
        /// and replaces it.
        /// </summary>
        Bitmap canvas;
        /// <summary>
        /// Once loading is done, this timer polls the asynchronous MP3 player every 200 ms.
        /// </summary>
        Timer timerMusic = new Timer();
        /// <summary>
        /// The time of the last StopScroll; SwitchScroll ignores starts until NextDelay seconds
        /// have passed since then, and MinValue lets the first start through.
        /// </summary>
        DateTime lastStop = DateTime.MinValue;
        /// <summary>
        /// Filled on first use by getMenu and filled again whenever a result window has emptied it.
        /// </summary>
        ContextMenuStrip cmsResultArea = new ContextMenuStrip() { Name = "ResultArea" };

        public MainForm()
        {
            // Other code reaches this window through Global.Instance.mainForm, so it is set before
            // anything else here.
            Global.Instance.mainForm = this;
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            // The window starts borderless over the whole primary screen; the SwitchScreen command
            // moves it to another screen.
            Bounds = Screen.PrimaryScreen.Bounds;
            BackColor = Color.Black;
            // KeyPreview sends keys to OnKeyDown before any focused control, so the shortcuts
            // always reach KeyEvent.
            KeyPreview = true;
            // All painting is done by OnPaint from the canvas, double buffered and without a
            // separate background erase, so frames are copied whole.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // 鼠标右键->勾选“显示任务栏”: the way back that the toolbar's hide names; ticked while the toolbar shows.
            ContextMenuStrip = new ContextMenuStrip() { Name = "MainArea" };
            ToolStripMenuItem tsmiShowTaskBar = new ToolStripMenuItem("显示任务栏", null, (s, a) =>
            {
                // The setting is cleared, so the next start shows the toolbar as well.
                Global.config.setValue("IsHideTaskBar", "", true);
                ShowTaskBar();
            }) { Name = "tsmiShowTaskBar" };
            ContextMenuStrip.Items.Add(tsmiShowTaskBar);
            ContextMenuStrip.Opening += (s, a) => tsmiShowTaskBar.Checked = designForm != null && designForm.Visible;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The controller is given this window's handle before the loops below start sending
            // frames to it.
            Manager.Instance.Controller.Handler = Handle;
            Global.UIController = Manager.Instance.Controller;
            // The canvas exists before the schema loads, so the first frame already has a target
            // to draw into.
            ResetCanvas();
            // With no LastSchema stored, the parameterless ReLoad picks the schema; either way, a
            // failed load leaves CurSchema null and the window closes.
            string schemaName = Global.config.getValue("LastSchema");
            if (string.IsNullOrEmpty(schemaName))
            {
                SchemaManager.Instance.ReLoad();
            }
            else
            {
                SchemaManager.Instance.ReLoad(schemaName);
            }
            if (Global.CurSchema == null)
            {
                Close();
                return;
            }
            // Schema.Save writes to the file that LastSchema names.
            Global.config.setValue("LastSchema", Global.CurSchema.Name, true);
            Global.CurSchema.PlayMusic();
            // Three loops start here, each given this form; OnFormClosing stops them in the same
            // order.
            SchemaManager.Instance.LaunchTask(this);
            TaskManager.Instance.LaunchTask(this);
            PrintManager.Instance.LaunchTask(this);

            timerMusic.Interval = 200;
            timerMusic.Tick += (s, a) => Mp3Manager.Instance.CheckAsynPlay();
            timerMusic.Start();

            // Only the exact value "1" hides the toolbar; any other stored value shows it.
            if (Global.config.getValue("IsHideTaskBar") != "1")
            {
                ShowTaskBar();
            }
            // The console opens last and is activated, so it ends up in front of the toolbar.
            ShowController();
        }

        void ResetCanvas()
        {
            // Math.Max keeps the bitmap at least 1 by 1, because a Bitmap cannot be created with
            // zero width or height.
            canvas = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
            // The manager's drawing area and the controller's target are both pointed at the new
            // bitmap, so the next frame uses the new size.
            Manager.Instance.SetCanvas(new Rectangle(0, 0, canvas.Width, canvas.Height));
            Manager.Instance.Controller.Reset(this, canvas);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A zero-width client area keeps the old canvas; only a real change of size makes a
            // new one.
            if (canvas != null && ClientSize.Width > 0 && (canvas.Width != ClientSize.Width || canvas.Height != ClientSize.Height))
            {
                ResetCanvas();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Both the loop's message 1025 and the ShowResult message draw a frame and are not
            // passed on to the default handler.
            if (m.Msg == 1025 || m.Msg == (int)UIProc.MessageType.ShowResult)
            {
                DrawFrame();
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>Draws one frame of the schema into the canvas and shows it.</summary>
        void DrawFrame()
        {
            // After stop (the window is closing) a tick that was on its way draws nothing.
            if (Global.CurSchema == null || canvas == null || !SchemaManager.Instance.EnableRunTask)
            {
                return;
            }
            // The schema draws at the canvas size between BeginDraw and EndDraw of the shared
            // controller.
            BaseController controller = Manager.Instance.Controller;
            controller.BeginDraw();
            Global.CurSchema.Draw(canvas.Width, canvas.Height);
            controller.EndDraw();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (canvas != null)
            {
                // The bitmap is copied at its own size without scaling; after OnResize it always
                // matches the client area.
                e.Graphics.DrawImageUnscaled(canvas, 0, 0);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The loops stop before the music and before the base call, so no new frame is started
            // while the window closes.
            SchemaManager.Instance.stop();
            TaskManager.Instance.stop();
            PrintManager.Instance.stop();
            timerMusic.Stop();
            Mp3Manager.Instance.Stop();
            // 已发现新版: the console closes the program for the update, whose new version is on the official site.
            if (isLaunchUpdate)
            {
                OpenUrl(Global.Instance.OfficalSiteUrl);
            }
            base.OnFormClosing(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // A dialog has closed: Mono gives the keyboard to no window, so the keys of the draw
            // come to this window again.
            if (Enabled && IsHandleCreated)
            {
                // BeginInvoke runs the Focus call later, after the enabling of the window has
                // finished.
                BeginInvoke(new Action(() => Focus()));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            KeyEvent(e);
        }

        // 可视化编辑: the part being dragged, where the drag began and the part's offsets then.
        LuckyLayout dragLayout;
        Point dragStart;
        Point dragOffset;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // 可视化编辑: the part under the mouse is taken up and moves with it.
            if (e.Button == MouseButtons.Left && Manager.Instance.IsDesignMode && Global.CurSchema != null)
            {
                // GetDragLayout and the other schema hit tests take screen coordinates, hence the
                // calls to PointToScreen.
                dragLayout = Global.CurSchema.GetDragLayout(PointToScreen(e.Location));
                if (dragLayout != null)
                {
                    dragLayout.IsDraging = true;
                    dragStart = e.Location;
                    dragOffset = new Point(dragLayout.XOffset, dragLayout.YOffset);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragLayout != null)
            {
                // Offsets are set from the total distance dragged since the press, not step by
                // step. Example: offsets (10, 20), pressed at (100, 100), mouse now at (130, 90),
                // giving new offsets (40, 10).
                dragLayout.XOffset = dragOffset.X + e.X - dragStart.X;
                dragLayout.YOffset = dragOffset.Y + e.Y - dragStart.Y;
            }
            else if (Manager.Instance.IsDesignMode && Global.CurSchema != null)
            {
                // Outside a drag, the cursor shows whatever CheckCursor finds under the mouse.
                Cursor = Global.CurSchema.CheckCursor(PointToScreen(e.Location));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The part stays where it was put down, and the schema keeps the place.
            if (dragLayout != null)
            {
                dragLayout.IsDraging = false;
                dragLayout = null;
                // The schema is saved once per drop, not on every move.
                Global.CurSchema.Save();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Outside design mode, a left click on the schema's button acts the same as the
            // start/stop key.
            if (e.Button == MouseButtons.Left && !Manager.Instance.IsDesignMode && Global.CurSchema != null
                && Global.CurSchema.IsInButton(PointToScreen(e.Location), ClientRectangle))
            {
                SwitchScroll();
            }
        }

        ControllerForm GetControllerForm()
        {
            // A closed form is disposed, so a new one is made instead of showing the old one
            // again.
            if (controllerForm == null || controllerForm.IsDisposed)
            {
                controllerForm = new ControllerForm() { ParentForm = this, ShowInTaskbar = false };
            }
            return controllerForm;
        }

        DesignForm GetDesignForm()
        {
            if (designForm == null || designForm.IsDisposed)
            {
                designForm = new DesignForm() { ParentForm = this, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual };
            }
            return designForm;
        }

        /// <summary>The toolbar shows at the window's bottom.</summary>
        void ShowTaskBar()
        {
            DesignForm bar = GetDesignForm();
            // The toolbar spans the window's full width along its bottom edge.
            bar.SetBounds(Left, Bottom - bar.Height, Width, bar.Height);
            bar.Show(this);
        }

        void ShowController()
        {
            ControllerForm f = GetControllerForm();
            if (!f.Visible)
            {
                f.Show(this);
            }
            // Activate runs even when the console was already showing, so it is brought to the
            // front.
            f.Activate();
        }

        public void ShowSettingForm()
        {
            // 设置密码: once the console has stored a password, it is asked before the settings open.
            string password = Global.config.getValue("SettingPassword");
            // The password is asked only while the settings form is not already open and visible;
            // an empty stored password skips the question.
            if (password != "" && (settingForm == null || settingForm.IsDisposed || !settingForm.Visible))
            {
                InputPasswordForm f = new InputPasswordForm();
                if (f.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                if (f.Password != password)
                {
                    MessageBox.Show("密码错误");
                    return;
                }
            }
            // A hidden settings form that has not been disposed is reused with its current state.
            if (settingForm == null || settingForm.IsDisposed)
            {
                settingForm = new SceneSettingForm2() { ParentForm = this };
            }
            settingForm.Show(this);
            settingForm.Activate();
        }

        /// <summary>
        /// The result area's menu (caption and name fonts, display effect). A result window moves
        /// these items into its own menu, so the menu is filled again whenever it is empty.
        /// </summary>
        public ContextMenuStrip getMenu(string name)
        {
            if (cmsResultArea.Items.Count == 0)
            {
                cmsResultArea.Items.Add(new ToolStripMenuItem("标题字体", null, (s, a) => EditResultAreaFont(true)) { Name = "tsmiResultAreaCaptionFont" });
                cmsResultArea.Items.Add(new ToolStripMenuItem("名单字体", null, (s, a) => EditResultAreaFont(false)) { Name = "tsmiResultAreaNameFont" });
                cmsResultArea.Items.Add(new ToolStripMenuItem("显示效果", null, (s, a) => new ResultEffectForm(Global.CurSchema.ResultArea).ShowDialog()) { Name = "tsmiResultEffect" });
            }
            return cmsResultArea;
        }

        void EditResultAreaFont(bool isCaption)
        {
            LuckyResultArea area = Global.CurSchema.ResultArea;
            FontForm ff = new FontForm(isCaption ? area.CaptionFont : area.NameFont);
            if (ff.ShowDialog() == DialogResult.OK)
            {
                if (isCaption)
                {
                    area.CaptionFont = ff.luckyFont;
                }
                else
                {
                    area.NameFont = ff.luckyFont;
                }
                // The schema is saved with the new font first, then the results are rebuilt so the
                // shown results use it.
                Global.CurSchema.Save();
                Global.CurSchema.ResetResult(true);
            }
        }

        public void DoCmd(string cmd, object param)
        {
            switch (cmd)
            {
                case "SwitchScreen":
                    // For this command, param must be a Screen; the window takes that screen's
                    // full bounds.
                    Bounds = ((Screen)param).Bounds;
                    // the toolbar keeps its place at the window's bottom
                    if (designForm != null && !designForm.IsDisposed)
                    {
                        designForm.SetBounds(Left, Bottom - designForm.Height, Width, designForm.Height);
                    }
                    break;
                case "Buy":
                    OpenUrl(string.Format("{0}/buy.htm", Global.Instance.OfficalSiteUrl));
                    break;
                case "SystemSetting":
                    new SystemSettingForm().ShowDialog(this);
                    break;
                case "NameManage":
                    // the form reloads the names itself after each import
                    new NameManage().ShowDialog(this);
                    break;
                case "Setting":
                    ShowSettingForm();
                    break;
                case "DesignMode":
                    // Design mode is toggled; leaving it resets the cursor and saves the schema,
                    // which keeps the parts' dragged offsets.
                    Manager.Instance.IsDesignMode = !Manager.Instance.IsDesignMode;
                    if (!Manager.Instance.IsDesignMode)
                    {
                        Cursor = Cursors.Default;
                        Global.CurSchema.Save();
                    }
                    break;
                case "Print":
                    // Each stored result goes to the print queue as one entity, keyed by the
                    // current ticks followed by the round's number.
                    PrintManager.Instance.isManual = true;
                    foreach (LuckyResult result in SchemaManager.Instance.Results)
                    {
                        PrintEntity entity = new PrintEntity() { li = result.LuckyItem };
                        entity.goals.AddRange(result.LuckyMans);
                        PrintManager.Instance.caches.Enqueue(DateTime.Now.Ticks.ToString() + result.LuckyItem.Number, entity);
                    }
                    break;
                case "BanJiang":
                    // The path is built from the program's folder, Schema\Music\BanJiang and the
                    // schema's BanJiangMusic name.
                    Mp3Manager.Instance.AsynPlay(string.Format("{0}\\Schema\\Music\\BanJiang\\{1}", Application.StartupPath, Global.CurSchema.BanJiangMusic.Name), false);
                    break;
                case "TableDesign":
                    new NameTableDesignForm().ShowDialog(this);
                    break;
                case "AutoLayout":
                    // The layout is recomputed for the current client size before the subtitle
                    // strip is removed and the schema saved.
                    Global.CurSchema.AutoLayout(ClientSize.Width, ClientSize.Height);
                    // The scrolling subtitle's strip is made anew for its new area.
                    ResourceCache.Manager.Remove("SubTitle");
                    Global.CurSchema.Save();
                    break;
                case "Controll":
                    ShowController();
                    break;
                case "Exit":
                    Close();
                    break;
                case "Restart":
                    Restart();
                    break;
                case "Login":
                    UserLogin();
                    break;
                case "OrderManager":
                    new OrderManage().ShowDialog(this);
                    // the shown results read their {Order:...} columns anew
                    Global.CurSchema.ResetResult(true);
                    break;
            }
        }

        /// <summary>Hands an address, file or folder to the system's opener; says so when there is none.</summary>
        public void OpenUrl(string url)
        {
            // A single string is first opened by the system's opener; only when both that and
            // xdg-open throw is the user told.
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
                try
                {
                    // Mono starts no program by a file's type or an address; the desktop's opener does.
                    Process.Start("xdg-open", "\"" + url.Replace('\\', '/') + "\"");
                }
                catch (Exception)
                {
                    MessageBox.Show("没有可以打开它的程序：\r\n" + url);
                }
            }
        }

        /// <summary>
        /// 开始/停止滚动: a running round stops; otherwise, once NextDelay seconds have passed
        /// since the last stop, the draw starts (or goes on to the next round).
        /// </summary>
        public void SwitchScroll()
        {
            // Cases, in order: a running round stops; a stopped round still generating its result
            // blocks starts; a start within NextDelay seconds of the last stop is ignored; a
            // planned round begins running; otherwise the draw moves to the next round, or shows
            // all results when none is left.
            LuckyItem li = Global.CurSchema.CurrentLuckyItem;
            if (li != null && li.Status == LuckyRunStatus.Running)
            {
                StopScroll();
                return;
            }
            if (li != null && li.IsGenerateResult)
            {
                return;
            }
            int delay = BLL.Setting.get_int_value("NextDelay", 3);
            // NextDelay defaults to 3. Example: with 3 and a stop 2.5 seconds ago, 2.5 < 3, so the
            // press is ignored.
            if ((DateTime.Now - lastStop).TotalSeconds < delay)
            {
                return;
            }
            // Starting hides the results view before the round is chosen.
            SchemaManager.Instance.IsShowResult = false;
            // With no current round, BeginLucky must succeed first; the else branch below then
            // calls Next to pick the round.
            if (li == null && !SchemaManager.Instance.BeginLucky())
            {
                return;
            }
            if (li != null && li.Status == LuckyRunStatus.Plan)
            {
                li.Status = LuckyRunStatus.Running;
                li.pre_generate_show_names();
            }
            else
            {
                // Moving on from a round that was in append mode ends that mode.
                if (li != null && li.IsAppendMode)
                {
                    li.IsAppendMode = false;
                }
                // When there is no next round, or Next fails, all results are shown instead of
                // starting a round.
                if (!SchemaManager.Instance.HasNextLuckyItem() || !SchemaManager.Instance.Next())
                {
                    ShowResults(null);
                    return;
                }
            }
            Global.CurSchema.PlayMusic();
        }

        /// <summary>仅停止滚动: the running round slows down and settles on its winners.</summary>
        public void StopScroll()
        {
            LuckyItem li = Global.CurSchema.CurrentLuckyItem;
            if (li == null || li.Status != LuckyRunStatus.Running)
            {
                return;
            }
            // The round is marked Stop with IsGenerateResult set; while that flag holds,
            // SwitchScroll refuses to start again.
            li.StopStepCount = 5;
            li.IsGenerateResult = true;
            li.Status = LuckyRunStatus.Stop;
            // The time is taken here, so the NextDelay wait counts from this stop.
            lastStop = DateTime.Now;
        }

        /// <summary>Shows the results of one round, or of all rounds when li is null.</summary>
        void ShowResults(LuckyItem li)
        {
            Global.CurSchema.ResetResult(true);
            if (li != null)
            {
                // For a single round, the result scene keeps only that round's results after the
                // rebuild.
                SchemaManager.Instance.NewResultScene.ShowResults.RemoveAll(r => r.LuckyItem.Number != li.Number);
            }
            SchemaManager.Instance.IsShowResult = true;
            Global.CurSchema.PlayMusic();
        }

        void SwitchResults(LuckyItem li)
        {
            // When results are showing they are hidden and the music switches back; otherwise they
            // are shown.
            if (SchemaManager.Instance.IsShowResult)
            {
                SchemaManager.Instance.IsShowResult = false;
                Global.CurSchema.PlayMusic();
            }
            else
            {
                ShowResults(li);
            }
        }

        public void KeyEvent(KeyEventArgs e)
        {
            // The first ShortKey whose key and all three modifiers match exactly wins, and the key
            // is marked handled even if its BizCode has no case; with no match, the key passes on.
            foreach (ShortKey key in BLL.ShortKey.query())
            {
                if (key.KeyCode != e.KeyCode || key.Control != e.Control || key.Alt != e.Alt || key.Shift != e.Shift)
                {
                    continue;
                }
                switch (key.BizCode)
                {
                    case "SwitchScroll":
                    case "SwitchScroll2":
                        SwitchScroll();
                        break;
                    case "EndScroll":
                        StopScroll();
                        break;
                    case "SwitchAllResult":
                        SwitchResults(null);
                        break;
                    case "SwitchFixResult":
                        LuckyItem li = Global.CurSchema.CurrentLuckyItem;
                        if (li != null)
                        {
                            SwitchResults(li);
                        }
                        break;
                    case "SwitchController":
                        if (GetControllerForm().Visible)
                        {
                            controllerForm.Hide();
                        }
                        else
                        {
                            ShowController();
                        }
                        break;
                    case "Restart":
                        Restart();
                        break;
                    case "SwitchMusicPlay":
                        // A stored "1" means paused: when not paused, the music pauses and "1" is
                        // stored; otherwise it resumes and "0" is stored.
                        bool isPause = Global.config.getValue("MusicPause") != "1";
                        if (isPause)
                        {
                            Mp3Manager.Instance.Pause();
                        }
                        else
                        {
                            Mp3Manager.Instance.Resume();
                        }
                        Global.config.setValue("MusicPause", isPause ? "1" : "0", true);
                        break;
                    case "SwitchSetting":
                        // Hiding keeps the settings form for reuse; showing it again asks for the
                        // password once more, since it is no longer visible.
                        if (settingForm != null && !settingForm.IsDisposed && settingForm.Visible)
                        {
                            settingForm.Hide();
                        }
                        else
                        {
                            ShowSettingForm();
                        }
                        break;
                    case "SwitchName":
                        DoCmd("NameManage", null);
                        break;
                    case "PlayBanJiang":
                        DoCmd("BanJiang", null);
                        break;
                    case "MiniBox":
                        WindowState = FormWindowState.Minimized;
                        break;
                }
                e.Handled = true;
                return;
            }
        }

        public void Restart()
        {
            Restart(true);
        }

        /// <summary>重置摇号: clears every stored result and starts the schema from its first round.</summary>
        public void Restart(bool isAsk)
        {
            if (isAsk && MessageBox.Show("重置后所有摇号结果将被清空，确定要重置吗？", "", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            // Stored results are cleared first, then every round resets, then the draw begins
            // again from no current round.
            BLL.Goal.clear_all();
            foreach (LuckyItem li in Global.CurSchema.LuckyItems)
            {
                li.Reset();
            }
            Global.CurSchema.CurrentLuckyItem = null;
            SchemaManager.Instance.BeginLucky();
            Global.CurSchema.ResetResult(true);
            Global.CurSchema.PlayMusic();
        }

        LuckyItem SelectLuckyItem(string tip)
        {
            SelectLuckyItemForm f = new SelectLuckyItemForm() { tip = tip };
            return f.ShowDialog(this) == DialogResult.OK ? f.item : null;
        }

        /// <summary>追加: one more place in the chosen round, drawn by the next start.</summary>
        public void add_lucky()
        {
            LuckyItem li = SelectLuckyItem("选择要追加名额的轮次");
            if (li == null)
            {
                return;
            }
            // CountCurLuckyCount runs after every change to LuckyCount, before the schema is
            // saved.
            li.LuckyCount++;
            li.CountCurLuckyCount();
            Global.CurSchema.Save();
        }

        /// <summary>放弃: one place fewer in the chosen round, never below the winners drawn.</summary>
        public void RemoveLucky()
        {
            LuckyItem li = SelectLuckyItem("选择要放弃名额的轮次");
            if (li == null)
            {
                return;
            }
            // A round whose LuckyCount is not above get_last_index cannot give up a place.
            // Example: count 6 with last index 5 drops to 5; count 5 with last index 5 is refused.
            if (li.LuckyCount <= BLL.Goal.get_last_index(li.Number))
            {
                MessageBox.Show("该轮次的名额已全部抽出");
                return;
            }
            li.LuckyCount--;
            li.CountCurLuckyCount();
            Global.CurSchema.Save();
        }

        /// <summary>作废: a chosen winner of a chosen round is cancelled and leaves the results.</summary>
        public void CancelMan()
        {
            LuckyItem li = SelectLuckyItem("选择要作废中签者的轮次");
            if (li == null)
            {
                return;
            }
            List<Goal> goals = BLL.Goal.query(li.Number, Goal.get_list_status(0), -1);
            if (goals.Count == 0)
            {
                MessageBox.Show("该轮次尚无中签者");
                return;
            }
            SelectLuckyItemForm f = new SelectLuckyItemForm() { tip = "选择要作废的中签者" };
            foreach (Goal goal in goals)
            {
                // Winners are added in the same order as goals, so the picker's select_index
                // indexes goals directly.
                f.listLuckItems.Add(new CommonLib.Model.Dictionary() { Name = goal.ShowNumber, Value = goal.Id.ToString() });
            }
            if (f.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            Goal man = goals[f.select_index];
            // The cancel is stored through batch_add with the changed status; then the winner
            // leaves the round's list and every result, is logged, and CancelResult is told.
            man.Status = GoalStatus.Cancel;
            BLL.Goal.batch_add(new List<Goal>() { man });
            li.Luckys.RemoveAll(g => g.Id == man.Id);
            foreach (LuckyResult result in SchemaManager.Instance.Results)
            {
                result.LuckyMans.RemoveAll(g => g.Id == man.Id);
            }
            BLL.Log.add(LogType.Result, string.Format("{0} 作废: {1}", li.Title.Caption, man.ShowNumber));
            SchemaManager.Instance.CancelResult(li, new List<Goal>() { man });
        }

        /// <summary>补缺: the chosen round redraws its cancelled winners on the next start.</summary>
        public bool AppendMan()
        {
            LuckyItem li = SelectLuckyItem("选择要补缺的轮次");
            if (li == null)
            {
                return false;
            }
            // Only a round with cancelled winners can be filled, and only while no round is
            // running.
            if (li.CancelCount == 0)
            {
                MessageBox.Show("该轮次没有作废的中签者");
                return false;
            }
            if (Global.CurSchema.CurrentLuckyItem != null && Global.CurSchema.CurrentLuckyItem.Status == LuckyRunStatus.Running)
            {
                MessageBox.Show("请先停止滚动");
                return false;
            }
            // Append mode, the prepared names and the Plan status make the next SwitchScroll run
            // this round, because that method sets a Plan round to Running.
            li.IsAppendMode = true;
            li.pre_generate_append_goal_names();
            Global.CurSchema.CurrentLuckyItem = li;
            li.Status = LuckyRunStatus.Plan;
            SchemaManager.Instance.IsShowResult = false;
            return true;
        }

        /// <summary>登录/注册: signs in to the member centre with the stored account.</summary>
        public void UserLogin()
        {
            if (!Global.Instance.OfficalSiteIsOK)
            {
                MessageBox.Show("无法连接授权服务器，登录失败");
                return;
            }
            // As at the start, a sign-in gives a 36-character token; it licenses nothing by itself.
            string token = Obremex.Framework.Cloud.User.Instance.Login(Global.LoginName, Global.Password, Global.ProductCode);
            // A token that is not exactly 36 characters counts as a failed sign-in, and
            // Global.Token keeps its old value.
            if (token.Length != 36)
            {
                MessageBox.Show("登录失败");
                return;
            }
            Global.Token = token;
        }

        /// <summary>
        /// Writes the stored winners into the result folder as a txt or Excel file: the schema's
        /// name columns under their headers, one row per winner.
        /// </summary>
        public void ExportResult(string type, bool isOpen)
        {
            List<Number> names = new List<Number>();
            foreach (LuckyResult result in SchemaManager.Instance.Results)
            {
                foreach (Goal goal in result.LuckyMans)
                {
                    // Each winner becomes a Number with its NumberId and the same ten columns, the
                    // shape SaveNamesForFile writes.
                    names.Add(new Number() { Id = goal.NumberId, Col1 = goal.Col1, Col2 = goal.Col2, Col3 = goal.Col3, Col4 = goal.Col4, Col5 = goal.Col5, Col6 = goal.Col6, Col7 = goal.Col7, Col8 = goal.Col8, Col9 = goal.Col9, Col10 = goal.Col10 });
                }
            }
            if (names.Count == 0)
            {
                MessageBox.Show("尚未生成结果");
                return;
            }
            // The name is ResultFolder, then 摇号结果_, then the time as yyyyMMddHHmmss; ResultFolder
            // is joined without a separator. Type "txt" gives .txt, and any other value gives
            // .xls.
            string filename = string.Format("{0}摇号结果_{1}{2}", Global.Instance.ResultFolder, DateTime.Now.ToString("yyyyMMddHHmmss"), type == "txt" ? ".txt" : ".xls");
            bool isOk = SchemaManager.Instance.SaveNamesForFile(filename, names);
            if (!isOk)
            {
                MessageBox.Show("文件无法写入，请尝试以管理员身份运行");
            }
            else if (isOpen)
            {
                // The written file is opened through OpenUrl, the same path used for web
                // addresses.
                OpenUrl(filename);
            }
        }
    }
}
