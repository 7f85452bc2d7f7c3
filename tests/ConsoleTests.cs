/*
 * Drives the running program's console and toolbar windows the way a user would, then checks what
 * they show and store. Each test prepares the program folder and config.ini, starts the main form
 * through RunMain, and inside its callback finds the owned console and toolbar forms. It then
 * presses a button or menu item and waits for the dialog or message box that follows. Clicks that
 * open a modal dialog go through Later, so the test thread stays free to find the dialog with
 * Shown and answer it with AnswerBox; other control access goes through OnUI. Two tests run a
 * LocalSite on a free loopback port, which OfficalDomain in config.ini names as the official site.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obremex.CommonLib.UI.WinForm;
using Xunit;
using static Obremex.LuckyDraw.Tests.TestHome;

namespace Obremex.LuckyDraw.Tests
{
    /// <summary>The console's (ControllerForm) and the toolbar's (DesignForm) own menus and buttons.</summary>
    public class ConsoleTests
    {
        /// <summary>
        /// First throws if the main form owns no ControllerForm.
        /// </summary>
        static ControllerForm ConsoleOf(MainForm form) => OnUI(() => form.OwnedForms.OfType<ControllerForm>().First());

        static DesignForm ToolbarOf(MainForm form) => OnUI(() => form.OwnedForms.OfType<DesignForm>().First());

        /// <summary>A menu item of the console's menu by name (Mono's Items.Find skips drop-downs).</summary>
        static ToolStripItem MenuItem(ControllerForm console, string name)
        {
            // Depth-first search: each item gives itself if its name matches, otherwise the result
            // of searching its drop-down items. Because Select is lazy, FirstOrDefault stops at
            // the first non-null result. The result is null when no item anywhere has the name.
            ToolStripItem Find(ToolStripItemCollection items) =>
                items.Cast<ToolStripItem>().Select(i => i.Name == name ? i : i is ToolStripDropDownItem d ? Find(d.DropDownItems) : null).FirstOrDefault(i => i != null);
            // Controls.Find searches all nested controls. Indexing [0] throws if no control is
            // named menuStrip1.
            return OnUI(() => Find(((MenuStrip)console.Controls.Find("menuStrip1", true)[0]).Items));
        }

        /// <summary>Runs the action on the UI thread without waiting: it may open a modal dialog.</summary>
        static void Later(Action action)
        {
            // BeginInvoke only queues the delegate. A synchronous call would not return until a
            // dialog it opened was closed, so the test thread could never answer that dialog.
            Global.Instance.mainForm.BeginInvoke(action);
        }

        /// <summary>Waits for a shown form that the predicate picks.</summary>
        static Form Shown(Func<Form, bool> pick)
        {
            Form shown = null;
            // The assignment inside the condition keeps the form that ended the wait, and that
            // form is returned. Only visible forms count, so a form that was already hidden is not
            // picked again.
            WaitFor(() => (shown = OnUI(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && pick(f)))) != null);
            return shown;
        }

        /// <summary>Answers the message box the program shows and gives back its text.</summary>
        static string AnswerBox(DialogResult result)
        {
            Form box = Shown(f => f.GetType().Name == "MessageBoxForm");
            // The box keeps its message in the private field msgbox_text, which is read by
            // reflection.
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            // Setting DialogResult on a modal form ends its ShowDialog, so the program code after
            // the box runs on.
            OnUI(() => box.DialogResult = result);
            // Waiting until the box is hidden keeps the next Shown or AnyBox from finding this
            // same box again.
            WaitFor(() => OnUI(() => !box.Visible));
            return text;
        }

        /// <summary>
        /// Looks once without waiting, so it only shows that no box is open at this moment.
        /// </summary>
        static bool AnyBox() => OnUI(() => Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().Name == "MessageBoxForm"));

        /// <summary>
        /// Compares the exact caption, such as "保存". First throws if no button has it.
        /// </summary>
        static Button ButtonOf(Form f, string text) => f.Controls.OfType<Button>().First(b => b.Text == text);

        /// <summary>A web site on this machine: answers every request with page(path), records the paths.</summary>
        sealed class LocalSite : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly ConcurrentQueue<string> Paths = new ConcurrentQueue<string>();
            public readonly int Port;

            public LocalSite(Func<string, string> page)
            {
                // Binding to port 0 lets the system choose a free port. The port is read and
                // released so HttpListener can bind it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", Port));
                listener.Start();
                // One request is served at a time on a pool thread. Dispose closes the listener,
                // which makes GetContext throw and ends the loop.
                Task.Run(() =>
                {
                    while (true)
                    {
                        HttpListenerContext ctx;
                        try { ctx = listener.GetContext(); } catch (Exception) { return; }
                        // The path is recorded before the answer is written, so a test waiting on
                        // Paths.Count can continue while that response is still being sent.
                        Paths.Enqueue(ctx.Request.Url.AbsolutePath);
                        byte[] body = Encoding.UTF8.GetBytes(page(ctx.Request.Url.AbsolutePath));
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                });
            }

            public void Dispose() => listener.Close();
        }

        [Fact]
        public void SettingsPasswordIsStoredAndAskedBeforeTheSettingsOpen()
        {
            FreshNames(10);
            RunMain(form =>
            {
                ControllerForm console = ConsoleOf(form);
                // 设置密码: two different entries are refused, then the password is stored
                Later(() => Click(console, "btnSetPassword"));
                Form f = Shown(x => x is ModifyPasswordForm);
                // The first box gets pw1 and the last gets pw2, so the two entries differ.
                Later(() => { f.Controls.OfType<TextBox>().First().Text = "pw1"; f.Controls.OfType<TextBox>().Last().Text = "pw2"; ButtonOf(f, "保存").PerformClick(); });
                Assert.Equal("两次输入的密码不一致", AnswerBox(DialogResult.OK));
                Assert.Equal("", Global.config.getValue("SettingPassword"));
                // Only the last box is rewritten. The first still holds pw1 from the refused try,
                // so both entries now match.
                Later(() => { f.Controls.OfType<TextBox>().Last().Text = "pw1"; ButtonOf(f, "保存").PerformClick(); });
                Assert.Equal("密码设置成功", AnswerBox(DialogResult.OK));
                // Reads config.ini under Root as text, so the password must have reached the file
                // and not only Global.config.
                Assert.Contains("SettingPassword=pw1", File.ReadAllText(Path.Combine(Root, "config.ini")));

                // the toolbar's 方案设置 asks for it; a wrong one opens nothing
                DesignForm bar = ToolbarOf(form);
                Later(() => Click(bar, "btnLISetting"));
                Form ask = Shown(x => x is InputPasswordForm);
                // "pw" differs from the stored "pw1", so the password dialog refuses it.
                Later(() => { ask.Controls.OfType<TextBox>().First().Text = "pw"; ButtonOf(ask, "确定").PerformClick(); });
                Assert.Equal("密码错误", AnswerBox(DialogResult.OK));
                // No SceneSettingForm2 among the main form's owned forms means the settings never
                // opened.
                Assert.False(OnUI(() => form.OwnedForms.OfType<SceneSettingForm2>().Any()));
                // (the right one goes on to SceneSettingForm2, whose loading belongs to the settings' tests)
            });
        }

        [Fact]
        public void UpdateCheckAsksTheAddressOfTheSetting()
        {
            FreshNames(10);
            int port;
            // The update page's path gets a version element holding 99.0.0, and every other path
            // gets the plain text "ok".
            using (var site = new LocalSite(path => path == "/_ad/SydaBex.LotteryNumber.newversion.htm" ? "<p><version>99.0.0</version></p>" : "ok"))
            {
                port = site.Port;
                // Overwrites config.ini with only OfficalDomain, which points the program at the
                // site's port.
                File.WriteAllText(Path.Combine(Root, "config.ini"), "OfficalDomain=127.0.0.1:" + port + "\n");
                RunMain(form =>
                {
                    // the start's host check found the site of the setting
                    Assert.True(Global.Instance.OfficalSiteIsOK);
                    // At start exactly one request, for the root path, has reached the site.
                    Assert.Equal(new[] { "/" }, site.Paths.ToArray());
                    ControllerForm console = ConsoleOf(form);
                    Later(() => MenuItem(console, "tsmiCheckUpdate").PerformClick());
                    // The second recorded path is the one the update check asked for.
                    WaitFor(() => site.Paths.Count == 2);
                    Assert.Equal("/_ad/SydaBex.LotteryNumber.newversion.htm", site.Paths.Last());
                    // Under the test runner Application.ProductVersion is the runner's
                    // ("2.9.3+..."), not three numbers, so the check compares nothing and says
                    // nothing; the program's own 1.0.0 gets "已发现新版" (seen by hand).
                    Assert.False(AnyBox());
                });
            }

            // nothing answers at the address: the check says so and asks nothing
            RunMain(form =>
            {
                // The site is disposed, but config.ini still names its port, so the start's host
                // check finds nothing there.
                Assert.False(Global.Instance.OfficalSiteIsOK);
                Later(() => MenuItem(ConsoleOf(form), "tsmiCheckUpdate").PerformClick());
                Assert.StartsWith("请检测网络", AnswerBox(DialogResult.OK));
            });
        }

        [Fact]
        public void RefusedSignInAndActivationLeaveTheTrial()
        {
            FreshNames(10);
            using (var site = new LocalSite(path => "ok"))
            {
                // LoginName and Password give the sign-in something to send. The site answers "ok"
                // to every path, and the program treats that as a refusal.
                File.WriteAllText(Path.Combine(Root, "config.ini"), "OfficalDomain=127.0.0.1:" + site.Port + "\nLoginName=user\nPassword=secret\n");
                RunMain(form =>
                {
                    ControllerForm console = ConsoleOf(form);
                    DesignForm bar = ToolbarOf(form);
                    Assert.True(Global.Instance.OfficalSiteIsOK);

                    // 登录/注册: the member centre refuses
                    Later(() => MenuItem(console, "tsmiLogin").PerformClick());
                    Assert.Equal("登录失败", AnswerBox(DialogResult.OK));
                    // The refused sign-in leaves Global.Token as the empty string.
                    Assert.Equal("", Global.Token);

                    // 修改密码 needs a sign-in
                    Later(() => MenuItem(console, "tsmiModifyPassword").PerformClick());
                    Form modify = Shown(x => x is UserModifyPasswordFormV1);
                    Later(() => ButtonOf(modify, "保存").PerformClick());
                    Assert.Equal("请先登录会员中心", AnswerBox(DialogResult.OK));
                    // Closed directly so the password dialog does not stay open for the rest of
                    // the test.
                    OnUI(modify.Close);

                    // U盘激活 is offered to a trial and refuses any code
                    Assert.True(OnUI(() => MenuItem(console, "tsmiOfflineActivate").Available));
                    Later(() => MenuItem(console, "tsmiOfflineActivate").PerformClick());
                    Form activate = Shown(x => x is URegisteForm);
                    Later(() => { activate.Controls.OfType<TextBox>().First().Text = "AAAA-BBBB-CCCC"; ButtonOf(activate, "激活").PerformClick(); });
                    Assert.Equal("激活码无效", AnswerBox(DialogResult.OK));
                    // Pressed through OnUI rather than Later, because 取消 closes the dialog instead
                    // of opening one.
                    OnUI(() => ButtonOf(activate, "取消").PerformClick());
                    WaitFor(() => OnUI(() => !activate.Visible));

                    // After the refused sign-in and activation, the trial shows in every place
                    // checked: the flag, the registration check, the console title, the toolbar
                    // tip and the hidden licence item.
                    Assert.True(Global.IsTrial);
                    Assert.False(Global.Instance.IsReg("All"));
                    Assert.Contains("试用版", OnUI(() => console.Text));
                    Assert.StartsWith("试用版", OnUI(() => bar.Controls.Find("lblTrialTip", true)[0].Text));
                    Assert.False(OnUI(() => MenuItem(console, "tsmiViewLicenseInfo").Available));
                });
            }
        }

        [Fact]
        public void CopyToFolderCopiesTheProgramFolder()
        {
            FreshNames(10);
            // A GUID-named temp folder keeps runs from meeting each other's copies. The finally
            // block deletes it.
            string target = Path.Combine(Path.GetTempPath(), "luckydraw-copy-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(target);
            try
            {
                RunMain(form =>
                {
                    // The file list is taken before the copy, with each path cut right after Root.
                    // Appending one of these to the copy's folder gives that file's place in the
                    // copy.
                    string[] files = Directory.GetFiles(Root, "*", SearchOption.AllDirectories).Select(p => p.Substring(Root.Length)).ToArray();
                    Later(() => MenuItem(ConsoleOf(form), "tsmiBak").PerformClick());
                    // Yes confirms the warning, and the folder dialog follows.
                    Assert.StartsWith("该操作将转移所有数据", AnswerBox(DialogResult.Yes));
                    // the folder dialog: choose the target and press its OK
                    Form choose = Shown(x => x.GetType().Name == "DialogForm");
                    // The shown form keeps the FolderBrowserDialog in a private field named owner,
                    // and the dialog keeps its OK button in okButton. Both are read by reflection
                    // so the button can be pressed as a user would.
                    var dialog = (FolderBrowserDialog)choose.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(choose);
                    var ok = (Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    // Both steps share one queued action, because pressing OK ends the modal
                    // folder dialog and the program then shows its result box.
                    Later(() => { dialog.SelectedPath = target; ok.PerformClick(); });
                    Assert.StartsWith("备份已成功", AnswerBox(DialogResult.OK));

                    // Exactly one folder is created in the target, holding the copy.
                    string copy = Assert.Single(Directory.GetDirectories(target));
                    Assert.StartsWith("天喜摇号_", Path.GetFileName(copy));
                    Assert.All(files, f => Assert.True(File.Exists(copy + f), f));
                    // Comparing the executable's length shows it was copied in full, not only
                    // created.
                    Assert.Equal(new FileInfo(Path.Combine(Root, "LuckyDraw.exe")).Length, new FileInfo(Path.Combine(copy, "LuckyDraw.exe")).Length);
                });
            }
            finally
            {
                Directory.Delete(target, true);
            }
        }

        [Fact]
        public void CopyIntoAFolderInsideTheSourceCopiesItOnce()
        {
            // Uses a temp folder alone, without FreshNames or RunMain, and calls Folder.Copy
            // directly.
            string source = Path.Combine(Path.GetTempPath(), "luckydraw-source-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(source, "Schema"));
            File.WriteAllText(Path.Combine(source, "config.ini"), "a");
            File.WriteAllText(Path.Combine(source, "Schema", "x.xml"), "b");
            try
            {
                // 复制软件到U盘 with a folder of the program folder chosen
                Obremex.CommonLib.IO.Folder.Copy(source, Path.Combine(source, "Schema", "天喜摇号_1"));
                // Each original file should appear once in place and once under the copy, with no
                // copy nested inside the copy. Paths use / and ordinal order so the comparison
                // holds on any platform.
                Assert.Equal(new[] { "Schema/x.xml", "Schema/天喜摇号_1/Schema/x.xml", "Schema/天喜摇号_1/config.ini", "config.ini" },
                    Directory.GetFiles(source, "*", SearchOption.AllDirectories).Select(f => f.Substring(source.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal));
            }
            finally
            {
                Directory.Delete(source, true);
            }
        }

        [Fact]
        public void ShowTaskBarInTheMainScreensMenuBringsTheToolbarBack()
        {
            FreshNames(10);
            // IsHideTaskBar=1 makes the program start with the toolbar hidden.
            File.WriteAllText(Path.Combine(Root, "config.ini"), "IsHideTaskBar=1\n");
            RunMain(form =>
            {
                ContextMenuStrip menu = OnUI(() => form.ContextMenuStrip);
                var item = (ToolStripMenuItem)OnUI(() => menu.Items["tsmiShowTaskBar"]);
                OnUI(() => menu.Show(form, 10, 10));
                // Checked is read while the menu is open. With the toolbar hidden at start, it is
                // unchecked.
                Assert.False(OnUI(() => item.Checked));
                OnUI(() => { menu.Close(); item.PerformClick(); });
                // After the click the toolbar is visible and IsHideTaskBar is cleared to empty,
                // and the reopened menu shows the item checked.
                Assert.True(OnUI(() => ToolbarOf(form).Visible));
                Assert.Equal("", Global.config.getValue("IsHideTaskBar"));
                OnUI(() => menu.Show(form, 10, 10));
                Assert.True(OnUI(() => item.Checked));
                OnUI(menu.Close);
            });
        }

        [Fact]
        public void MiniBoxShortcutMinimizesTheMainScreen()
        {
            FreshNames(10);
            // 系统设置 → 快捷键设置 → 最小化 recorded as F8
            Assert.True(BLL.ShortKey.update(new Model.ShortKey() { BizCode = "MiniBox", KeyCode = Keys.F8 }));
            // Xvfb has no window manager to iconify the window and Mono's WindowState reads the X
            // state back, so the form's own record of the state it was set to is read.
            FieldInfo state = typeof(Form).GetField("window_state", BindingFlags.Instance | BindingFlags.NonPublic);
            // F8 is the key just stored for MiniBox. The private window_state is read in the same
            // UI call as the key press.
            RunMain(form => Assert.Equal(FormWindowState.Minimized, OnUI(() => { form.KeyEvent(new KeyEventArgs(Keys.F8)); return state.GetValue(form); })));
        }

        [Fact]
        public void ConsoleClosesToHideAndTheToolbarStaysHidden()
        {
            FreshNames(10);
            RunMain(form =>
            {
                ControllerForm console = ConsoleOf(form);
                DesignForm bar = ToolbarOf(form);
                // closing the console hides it; the SwitchController key (Ctrl+Q) and the toolbar's 控制台 bring it back
                OnUI(console.Close);
                Assert.False(OnUI(() => console.Visible || console.IsDisposed));
                // The same Ctrl+Q toggles the console: the first press shows it and the second
                // hides it.
                OnUI(() => form.KeyEvent(new KeyEventArgs(Keys.Control | Keys.Q)));
                Assert.True(OnUI(() => console.Visible));
                OnUI(() => form.KeyEvent(new KeyEventArgs(Keys.Control | Keys.Q)));
                Assert.False(OnUI(() => console.Visible));
                OnUI(() => Click(bar, "btnControl"));
                Assert.True(OnUI(() => console.Visible));

                // the toolbar's hide is kept in IsHideTaskBar
                Later(() => Click(bar, "btnHideTaskBar"));
                // Answering Yes to the box whose text mentions 显示任务栏 hides the toolbar and stores
                // 1 in IsHideTaskBar.
                Assert.Contains("显示任务栏", AnswerBox(DialogResult.Yes));
                Assert.False(OnUI(() => bar.Visible));
                // The stored 1 carries into the next RunMain below, which starts with no visible
                // toolbar.
                Assert.Equal("1", Global.config.getValue("IsHideTaskBar"));
            });
            // the next start shows no toolbar
            RunMain(form => Assert.False(OnUI(() => form.OwnedForms.OfType<DesignForm>().Any(f => f.Visible))));
        }
    }
}
