using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;
using Xunit;
using static Obremex.LuckyDraw.Tests.TestHome;

namespace Obremex.LuckyDraw.Tests
{
    public class ResultsOutTests
    {
        /// <summary>
        /// The desktop's opener (xdg-open) as a script that notes each file it is given, so a file
        /// the program opens can be read back.
        /// </summary>
        static string FakeOpener()
        {
            string dir = Path.Combine(Root, "opener");
            Directory.CreateDirectory(dir);
            string log = Path.Combine(dir, "opened.txt");
            File.Delete(log);
            string script = Path.Combine(dir, "xdg-open");
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> \"" + log + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(dir))
            {
                Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            }
            return log;
        }

        /// <summary>The file the opener was given as the n-th (from 1), as a path of this system.</summary>
        static string Opened(string log, int n)
        {
            WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length >= n);
            return File.ReadAllLines(log)[n - 1];
        }

        /// <summary>Starts and stops the first round as the console does; waits for its 5 winners.</summary>
        static List<Goal> DrawFirstRound(MainForm form)
        {
            OnUI(form.SwitchScroll);
            WaitFor(() => Global.CurSchema.CurrentLuckyItem?.Status == LuckyRunStatus.Running);
            OnUI(form.StopScroll);
            WaitFor(() => SchemaManager.Instance.Results.Sum(r => r.LuckyMans.Count) == 5 && TaskManager.Instance.Action == TaskAction.None);
            return SchemaManager.Instance.Results.SelectMany(r => r.LuckyMans).ToList();
        }

        static ControllerForm ConsoleOf(MainForm form)
        {
            return OnUI(() => form.OwnedForms.OfType<ControllerForm>().First());
        }

        [Fact]
        public void ExportAndLogOfTheStoredResults()
        {
            FreshNames(10);
            string opened = FakeOpener();
            RunMain(form =>
            {
                List<Goal> winners = DrawFirstRound(form);

                // 摇号结果 -> Txt: the name columns under their headers
                OnUI(() => form.ExportResult("txt", true));
                string txt = Opened(opened, 1);
                Assert.EndsWith(".txt", txt);
                Assert.Equal(new[] { "姓名\t部门" }.Concat(winners.Select(g => g.Col1 + "\t" + g.Col2)), File.ReadAllLines(txt));

                // 摇号结果 -> Excel, read back
                OnUI(() => form.ExportResult("excel", true));
                string xls = Opened(opened, 2);
                var table = ExcelIOHelper.Instance.Load03File(xls, 0);
                Assert.Equal(new[] { "姓名", "部门" }, table.Rows[0].ItemArray);
                Assert.Equal(winners.Select(g => g.Col1 + "|" + g.Col2), table.Rows.Cast<System.Data.DataRow>().Skip(1).Select(r => r[0] + "|" + r[1]));

                // a hidden column in front and the name columns in another order still line up
                OnUI(() =>
                {
                    var cols = Global.CurSchema.ColumnHeaders.ExtendColumns;
                    cols[0].IsShow = false;
                    cols[0].DataFrom = "{Name:Col1:Random}";
                    cols[1].DataFrom = "{Name:Col2:Random}";
                    cols[1].Name = "部门";
                    cols[2].DataFrom = "{Name:Col1:Random}";
                    cols[2].Name = "姓名";
                });
                OnUI(() => form.ExportResult("txt", true));
                Assert.Equal(new[] { "部门\t姓名" }.Concat(winners.Select(g => g.Col2 + "\t" + g.Col1)), File.ReadAllLines(Opened(opened, 3)));

                // 查看摇号日志: the results' log as a text file that is opened
                OnUI(() => Click(ConsoleOf(form), "btnViewResult"));
                string logFile = Opened(opened, 4);
                Assert.Equal(Path.Combine(Root, "摇号结果"), Path.GetDirectoryName(logFile));
                Assert.Equal(winners.Select(g => "三等奖 抽中: " + g.ShowNumber), File.ReadAllLines(logFile).Select(l => l.Substring(20)));
            });
        }

        /// <summary>Opens 系统设置 from the console's menu command and works in it.</summary>
        static void InSystemSetting(MainForm form, Action<SystemSettingForm> work)
        {
            form.BeginInvoke(new Action(() => form.DoCmd("SystemSetting", null)));
            Answer<SystemSettingForm>(work);
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Where the text, drawn in the font as the print draws it, shows on the page, or null.
        /// </summary>
        static Point? FindText(Bitmap page, string text, Font font)
        {
            using (var sample = new Bitmap(page.Width, 100))
            {
                // text is drawn on the program's UI thread: Mono's GDI+ text is not safe from two threads at once
                OnUI(() =>
                {
                    using (var g = Graphics.FromImage(sample))
                    {
                        g.Clear(Color.White);
                        g.DrawString(text, font, Brushes.Black, 4, 4);
                    }
                });
                int[] s = Pixels(sample), p = Pixels(page);
                int left = sample.Width, top = 100, right = -1, bottom = -1, inkX = 0, inkY = 0;
                for (int y = 0; y < 100; y++)
                    for (int x = 0; x < sample.Width; x++)
                        if (s[y * sample.Width + x] != -1)
                        {
                            if (right < 0) { inkX = x; inkY = y; }
                            left = Math.Min(left, x); right = Math.Max(right, x);
                            top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                        }
                // with a blank edge of 2 pixels, so "名单1" is not found in "名单10"
                left -= 2; top -= 2; right += 2; bottom += 2;
                for (int py = 0; py + bottom - top < page.Height; py++)
                    for (int px = 0; px + right - left < page.Width; px++)
                    {
                        bool same = s[inkY * sample.Width + inkX] == p[(py + inkY - top) * page.Width + px + inkX - left];
                        for (int y = top; y <= bottom && same; y++)
                            for (int x = left; x <= right && same; x++)
                                same = s[y * sample.Width + x] == p[(py + y - top) * page.Width + px + x - left];
                        if (same) return new Point(px, py);
                    }
                return null;
            }
        }

        static int[] Pixels(Bitmap bmp)
        {
            var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var pixels = new int[bmp.Width * bmp.Height];
            for (int y = 0; y < bmp.Height; y++)
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * bmp.Width, bmp.Width);
            bmp.UnlockBits(data);
            return pixels;
        }

        [Fact]
        public void PrintSettingsAndThePagesOfAPrintJob()
        {
            FreshNames(10);
            RunMain(form =>
            {
                // 系统设置: print every round, without the round's title, in 16 point; the status
                // line tells that this machine has no printer
                InSystemSetting(form, f =>
                {
                    Find<ComboBox>(f, "cbxPrintMode").SelectedValue = "Everyone";
                    Find<CheckBox>(f, "cbxPrintTitle").Checked = false;
                    Find<ComboBox>(f, "cbxPrintFontSize").Text = "16";
                    Find<ComboBox>(f, "cbxPrintCopies").Text = "2";
                    Find<ComboBox>(f, "cbxScrollDelay").Text = "5";
                });
                WaitFor(() => OnUI(() => Application.OpenForms.OfType<SystemSettingForm>().First().Controls.Find("lblPrintStatus", true)[0].Text).Contains("错误"));
                Answer<SystemSettingForm>(f => Click(f, "btnSave"));
                WaitFor(() => !OnUI(() => Application.OpenForms.OfType<SystemSettingForm>().Any(f => f.Visible)));
                Assert.Equal("Everyone", BLL.Setting.get_setting_value("Print.Mode"));
                Assert.Equal("0", BLL.Setting.get_setting_value("Print.IsTitle"));
                Assert.Equal(new[] { "16", "2", "5" }, new[] { "Print.FontSize", "Print.Copies", "NextDelay" }.Select(BLL.Setting.get_setting_value));

                // the round's winners go to the print task as they are drawn
                var job = typeof(PrintManager).GetField("_pe", BindingFlags.NonPublic | BindingFlags.Instance);
                List<Goal> winners = DrawFirstRound(form);
                WaitFor(() => ((PrintEntity)job.GetValue(PrintManager.Instance)).goals.SequenceEqual(winners));

                // 打印: all stored results as one more job
                PrintEntity auto = (PrintEntity)job.GetValue(PrintManager.Instance);
                OnUI(() => form.DoCmd("Print", null));
                WaitFor(() => job.GetValue(PrintManager.Instance) != auto);
                Assert.Equal(winners.Select(g => g.Id), ((PrintEntity)job.GetValue(PrintManager.Instance)).goals.Select(g => g.Id));

                // Without a printer the job stopped before its first page. Its pages, laid out by
                // PrintManager's page handler into white preview pages of 8.5 x 2.5 inches:
                PrintManager.Instance.stop();
                var handler = (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), PrintManager.Instance,
                    typeof(PrintManager).GetMethod("PrintPage_All", BindingFlags.NonPublic | BindingFlags.Instance));
                var pages = new List<Bitmap>();
                PrintPageEventArgs args;
                do
                {
                    var page = new Bitmap(850, 250);
                    var g = Graphics.FromImage(page);
                    g.Clear(Color.White);
                    args = new PrintPageEventArgs(g, new Rectangle(0, 0, 850, 250), new Rectangle(0, 0, 850, 250), new PageSettings());
                    OnUI(() => handler(null, args));
                    g.Dispose();
                    pages.Add(page);
                }
                while (args.HasMorePages && pages.Count < 10);

                using (var font = new Font("Arial", 16, FontStyle.Bold))
                {
                    // the job ends; five rows of 16 point take more than one such page in any font
                    Assert.False(args.HasMorePages);
                    Assert.True(pages.Count > 1);
                    for (int i = 0; i < pages.Count; i++)
                    {
                        Assert.NotNull(FindText(pages[i], "姓名", font));
                        Assert.NotNull(FindText(pages[i], "中签时间", font));
                        Assert.Null(FindText(pages[i], "轮次", font));
                        Assert.NotNull(FindText(pages[i], string.Format(" - 第 {0} 页 -", i + 1), font));
                    }
                    // each winner once, in order, page after page
                    var found = winners.Select(w => pages.Select(p => FindText(p, w.Col1, font)).ToList()).ToList();
                    Assert.All(found, f => Assert.Single(f, p => p != null));
                    var order = found.Select(f => f.FindIndex(p => p != null) * 1000 + f.First(p => p != null).Value.Y).ToList();
                    Assert.Equal(order.OrderBy(o => o), order);
                }

                // a font size that is not a whole number, as the settings keep what was typed,
                // prints in 12 point (the last page again, with the last winner)
                BLL.Setting.set_setting("Print.FontSize", "10.5");
                using (var page = new Bitmap(850, 250))
                using (var font = new Font("Arial", 12, FontStyle.Bold))
                {
                    using (var g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        OnUI(() => handler(null, new PrintPageEventArgs(g, new Rectangle(0, 0, 850, 250), new Rectangle(0, 0, 850, 250), new PageSettings())));
                    }
                    Assert.NotNull(FindText(page, winners.Last().Col1, font));
                }
            });
        }

        [Fact]
        public void ShortcutRecordedInSystemSettingActsAtOnce()
        {
            FreshNames(10);
            RunMain(form =>
            {
                // 显示/隐藏控制台 gets F9; a modifier pressed alone in 开始/停止滚动 records nothing
                InSystemSetting(form, f =>
                {
                    TextBox box = Find<TextBox>(f, "txtShortKeyCallController");
                    f.ActiveControl = box;
                    Type(box, Keys.F9);
                    Assert.Equal("F9", box.Text);
                    box = Find<TextBox>(f, "txtShortKeyStartScroll");
                    f.ActiveControl = box;
                    Type(box, Keys.ControlKey);
                    Assert.Equal("", box.Text);
                });
                Answer<SystemSettingForm>(f => Click(f, "btnClose"));
                WaitFor(() => !OnUI(() => Application.OpenForms.OfType<SystemSettingForm>().Any(f => f.Visible)));
                var key = BLL.ShortKey.query_by_bizcode("SwitchController");
                Assert.Equal(new object[] { Keys.F9, false, false, false }, new object[] { key.KeyCode, key.Control, key.Alt, key.Shift });
                Assert.Equal(Keys.Space, BLL.ShortKey.query_by_bizcode("SwitchScroll").KeyCode);

                // the main window acts on the new key at once
                ControllerForm console = ConsoleOf(form);
                OnUI(() => Type(form, Keys.F9));
                Assert.False(OnUI(() => console.Visible));
                OnUI(() => Type(form, Keys.F9));
                Assert.True(OnUI(() => console.Visible));
            });
        }

        /// <summary>Pixels of text (white or yellow) on the screen within the control.</summary>
        static int TextPixels(Control control)
        {
            Rectangle rect = OnUI(() => control.RectangleToScreen(control.ClientRectangle));
            using (var bmp = new Bitmap(rect.Width, rect.Height))
            {
                OnUI(() => { using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(rect.Location, Point.Empty, rect.Size); });
                return Pixels(bmp).Select(Color.FromArgb).Count(c => c.R > 200 && c.G > 200);
            }
        }

        [Fact]
        public void ResultWindowDrawsTheStoredResults()
        {
            FreshNames(10);
            RunMain(form =>
            {
                List<Goal> first = DrawFirstRound(form);
                // the second round is running when the window opens: it has no winners yet
                WaitFor(() => { OnUI(form.SwitchScroll); return Global.CurSchema.CurrentLuckyItem.Title.Caption == "二等奖"; });
                Assert.Equal(LuckyRunStatus.Running, Global.CurSchema.CurrentLuckyItem.Status);
                OnUI(() => Click(ConsoleOf(form), "btnNewResultScreen"));
                ResultScrollForm window = null;
                WaitFor(() => (window = OnUI(() => Application.OpenForms.OfType<ResultScrollForm>().FirstOrDefault(f => f.Visible))) != null);
                Control panel = OnUI(() => window.Controls.Find("panelResult", true)[0]);
                System.Threading.Thread.Sleep(1000);
                Assert.Equal(0, TextPixels(panel));

                // its menu holds the main window's result area items; 显示全部结果 shows the first round
                OnUI(() =>
                {
                    LotteryLib.WinAPI.SendMessage(panel.Handle, 0x204, 2, 0x00100010);
                    LotteryLib.WinAPI.SendMessage(panel.Handle, 0x205, 0, 0x00100010);
                });
                var menu = (ContextMenuStrip)typeof(ResultScrollForm).GetField("cmsMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                Assert.Equal(new[] { "设置背景色", "隐藏/显示标题", "最大高度显示", "显示全部结果", "滚动提示", "标题字体", "名单字体", "显示效果", "关闭" },
                    OnUI(() => menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
                OnUI(() => { menu.Close(); menu.Items["tsmiShowAll"].PerformClick(); });
                WaitFor(() => TextPixels(panel) > 200);

                // the second round's winners join when they are stored, and all rounds stay shown
                OnUI(form.StopScroll);
                WaitFor(() => SchemaManager.Instance.Results.Count == 2);
                var scene = (NewResultScene)typeof(ResultScrollForm).GetField("resultScence", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                WaitFor(() => OnUI(() => scene.ShowResults.Count) == 2);
                Assert.Equal(first.Select(g => g.Id).Concat(SchemaManager.Instance.Results[1].LuckyMans.Select(g => g.Id)),
                    OnUI(() => scene.mergeResult().SelectMany(r => r.LuckyMans).Select(g => g.Id).ToList()));
                WaitFor(() => TextPixels(panel) > 200);
            });
        }

        /// <summary>A key pressed and released in the control, as the keyboard delivers it.</summary>
        static void Type(Control control, Keys key)
        {
            LotteryLib.WinAPI.SendMessage(control.Handle, 0x100, (int)key, 0);
            LotteryLib.WinAPI.SendMessage(control.Handle, 0x101, (int)key, 0);
        }
    }
}
