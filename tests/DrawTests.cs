using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.UI.Frame.评选;
using Xunit;
using static Obremex.LuckyDraw.Tests.TestHome;

namespace Obremex.LuckyDraw.Tests
{
    public class DrawTests
    {
        static LuckyItem Current => Global.CurSchema.CurrentLuckyItem;

        static void Press(MainForm form, Keys key)
        {
            OnUI(() => form.KeyEvent(new KeyEventArgs(key)));
        }

        static List<Goal> Goals(string round, GoalStatus status)
        {
            return BLL.Goal.query(round, new List<GoalStatus> { status });
        }

        /// <summary>The winners in the shown results (a round's later draws join its result).</summary>
        static int ResultCount => SchemaManager.Instance.Results.ToArray().Sum(r => r.LuckyMans.Count);

        /// <summary>Starts the scroll and stops it on the current round's winners, as a user would.</summary>
        static void DrawOnce(MainForm form)
        {
            int results = ResultCount;
            Press(form, Keys.Space);
            WaitFor(() => Current != null && Current.Status == LuckyRunStatus.Running);
            Thread.Sleep(300);
            Press(form, Keys.Space);
            WaitFor(() => !Current.IsGenerateResult && Current.Status == LuckyRunStatus.Stop);
            // the program's task loop has saved the result, its log and the cache
            WaitFor(() => ResultCount > results && TaskManager.Instance.Action == TaskAction.None);
        }

        /// <summary>Chooses a round, then (when given) an entry, in the program's SelectLuckyItemForm.</summary>
        static void Choose(int index)
        {
            Answer<SelectLuckyItemForm>(f =>
            {
                ((ComboBox)f.Controls.Find("cbxLuckyItem", true)[0]).SelectedIndex = index;
                Click(f, "btnSave");
            });
        }

        /// <summary>
        /// The results table that the main screen draws for the given results: the first and the
        /// last line of its bitmap with ink, and the bitmap's height.
        /// </summary>
        static int[] Table(params LuckyResult[] results)
        {
            return OnUI(() =>
            {
                var scene = new NewResultScene();
                scene.ShowResults.AddRange(results);
                System.Drawing.Bitmap bmp = null;
                scene.Draw(ref bmp, 0, Global.CurSchema.ResultInOverArea, UI.Manager.Instance.Controller);
                using (bmp)
                {
                    var data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                        System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    var line = new int[bmp.Width];
                    int top = -1, bottom = -1;
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, line, 0, bmp.Width);
                        if (line.Any(p => p != 0)) { if (top < 0) top = y; bottom = y; }
                    }
                    bmp.UnlockBits(data);
                    return new[] { top, bottom, bmp.Height };
                }
            });
        }

        [Fact]
        public void OneRoundStopsOnDistinctWinnersThatAreStoredAndShownThenTheNextRoundFollows()
        {
            FreshNames(12);
            RunMain(form =>
            {
                // the schema shows the first round in two columns, with 行距 20 in the results table
                Global.CurSchema.LuckyItems[0].ColumnCount = 2;
                Global.CurSchema.ColumnHeaders.RowSpace = 20;
                // the schema's button starts the scroll, the EndScroll key only stops it
                var button = Global.CurSchema.Button.Layout.RectOccupy;
                var click = new MouseEventArgs(MouseButtons.Left, 1, button.X + button.Width / 2, button.Y + button.Height / 2, 0);
                OnUI(() => typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { click }));
                WaitFor(() => Current != null && Current.Status == LuckyRunStatus.Running);
                Assert.Equal("三等奖", Current.Number);
                Press(form, Keys.Return);
                WaitFor(() => !Current.IsGenerateResult && Current.Status == LuckyRunStatus.Stop);

                // the winners are stored: the round's count, distinct names, in the log too
                List<Goal> winners = null;
                WaitFor(() => (winners = Goals("三等奖", GoalStatus.New)).Count == 5);
                Assert.Equal(5, winners.Select(g => g.ShowNumber).Distinct().Count());
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, winners.Select(g => g.Index));
                // the task loop writes the log after the winners
                WaitFor(() => BLL.Log.query(LogType.Result).Count == 5);

                // the next start goes on to the next round, whose winners are new names
                DrawOnce(form);
                Assert.Equal("二等奖", Current.Number);
                Assert.Equal(5, Goals("三等奖", GoalStatus.Confirm).Count);
                List<Goal> second = Goals("二等奖", GoalStatus.New);
                Assert.Equal(3, second.Count);
                // the stop shows the winners with the 序号 they are stored with
                Assert.Equal(new[] { 1, 2, 3 }, second.Select(g => g.Index));
                Assert.Equal(second.Select(g => g.NumberId + ":" + g.Index), Current.GetShowNames().Select(g => g.NumberId + ":" + g.Index));
                Assert.Empty(second.Select(g => g.NumberId).Intersect(winners.Select(g => g.NumberId)));

                // after the last round the screen shows every result
                DrawOnce(form);
                Press(form, Keys.Space);
                WaitFor(() => SchemaManager.Instance.IsShowResult);
                Assert.Equal(3, SchemaManager.Instance.NewResultScene.ShowResults.Count);
                Assert.Equal(9, BLL.Goal.query_by_sql("select * from GoalMan").Select(g => g.NumberId).Distinct().Count());

                // the results table: the second round starts below all three lines of the first,
                // whose second column holds two; every line lies above the blank the table
                // scrolls out to, one area high
                LuckyResult[] results = SchemaManager.Instance.Results.ToArray();
                int[] one = Table(results[0]), two = Table(results[1]), both = Table(results[0], results[1]);
                Assert.True(both[1] - both[0] >= one[1] - one[0] + two[1] - two[0], string.Join(",", one.Concat(two).Concat(both)));
                int[] all = Table(results);
                Assert.True(all[1] < all[2] - Global.CurSchema.ResultInOverArea.Layout.RectOccupy.Height, string.Join(",", all));
            });
        }

        [Fact]
        public void AddAndRemoveAPlaceThenRestartClearsTheDraw()
        {
            FreshNames(12);
            RunMain(form =>
            {
                // 追加: one more place in the chosen round, kept in the schema file
                form.BeginInvoke(new Action(form.add_lucky));
                Choose(1);
                WaitFor(() => Global.CurSchema.LuckyItems[1].LuckyCount == 4);
                // 追加 has saved the schema once the UI thread takes the next call
                string saved = OnUI(() => File.ReadAllText(Path.Combine(Root, "Schema", "系统默认.xml")));
                Assert.Contains("LuckyCount=\"4\"", saved);

                // 放弃: one place fewer
                form.BeginInvoke(new Action(form.RemoveLucky));
                Choose(1);
                WaitFor(() => Global.CurSchema.LuckyItems[1].LuckyCount == 3);

                // 重置摇号 after a round: no winner, no result, the draw starts from the first round
                DrawOnce(form);
                form.BeginInvoke(new Action(form.Restart));
                AnswerMessageBox(DialogResult.Yes);
                WaitFor(() => BLL.Goal.query_by_sql("select * from GoalMan").Count == 0);
                Assert.Empty(SchemaManager.Instance.Results);
                Assert.Null(Current);
                DrawOnce(form);
                Assert.Equal("三等奖", Current.Number);
            });
        }

        [Fact]
        public void AnAddedPlaceInADrawnRoundIsDrawnThenTheDrawGoesOn()
        {
            FreshNames(20);
            RunMain(form =>
            {
                DrawOnce(form);
                form.BeginInvoke(new Action(form.add_lucky));
                Choose(0);
                WaitFor(() => Global.CurSchema.LuckyItems[0].LuckyCount == 6);

                // the next start draws the added place only, numbered after the round's winners
                DrawOnce(form);
                Assert.Equal("三等奖", Current.Number);
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Goals("三等奖", GoalStatus.New).Select(g => g.Index));
                WaitFor(() => BLL.Log.query(LogType.Result).Count == 6);

                // a place added to a round not yet drawn: its goals are prepared anew, and the
                // stop shows them with the 序号 they are stored with
                form.BeginInvoke(new Action(form.add_lucky));
                Choose(1);
                WaitFor(() => Global.CurSchema.LuckyItems[1].LuckyCount == 4);
                DrawOnce(form);
                Assert.Equal("二等奖", Current.Number);
                List<Goal> second = Goals("二等奖", GoalStatus.New);
                Assert.Equal(new[] { 1, 2, 3, 4 }, second.Select(g => g.Index));
                List<Goal> shown = Current.GetShowNames();
                Assert.Equal(second.Take(shown.Count).Select(g => g.NumberId + ":" + g.Index), shown.Select(g => g.NumberId + ":" + g.Index));
            });
        }

        [Fact]
        public void CancelAWinnerThenAppendRedrawsThatPlace()
        {
            FreshNames(12);
            RunMain(form =>
            {
                DrawOnce(form);
                List<Goal> winners = Goals("三等奖", GoalStatus.New);

                // 作废: the second winner is cancelled and leaves the results
                form.BeginInvoke(new Action(form.CancelMan));
                Choose(0);
                Choose(1);
                WaitFor(() => Goals("三等奖", GoalStatus.Cancel).Count == 1);
                Goal cancelled = Goals("三等奖", GoalStatus.Cancel)[0];
                Assert.Equal(winners[1].Id, cancelled.Id);
                WaitFor(() => OnUI(() => !SchemaManager.Instance.Results[0].LuckyMans.Any(g => g.Id == cancelled.Id)));

                // 补缺: the round draws one name again, for the cancelled place
                bool appended = false;
                form.BeginInvoke(new Action(() => appended = form.AppendMan()));
                Choose(0);
                WaitFor(() => appended);
                DrawOnce(form);
                WaitFor(() => Goals("三等奖", GoalStatus.Append).Count == 1);
                Goal replacement = Goals("三等奖", GoalStatus.Append)[0];
                Assert.Equal(cancelled.Index, replacement.Index);
                Assert.DoesNotContain(replacement.NumberId, winners.Select(g => g.NumberId));
                Assert.Equal(GoalStatus.Deleted, BLL.Goal.query_by_sql("select * from GoalMan where Id = @p0", cancelled.Id)[0].Status);
                // the replacement stands in the round's results, which the cache, export and print read
                Assert.Contains(replacement.Id, OnUI(() => SchemaManager.Instance.Results.SelectMany(r => r.LuckyMans).Select(g => g.Id).ToList()));
                Assert.Contains(replacement.ShowNumber, File.ReadAllText(Path.Combine(Root, "result.cache")));
            });
        }

        [Fact]
        public void ARestartedProgramResumesFromTheResultCache()
        {
            FreshNames(12);
            List<Goal> winners = null;
            RunMain(form =>
            {
                DrawOnce(form);
                winners = Goals("三等奖", GoalStatus.New);
            });
            SchemaManager.Instance.Results.Clear();
            RunMain(form =>
            {
                Assert.Equal("三等奖", Current.Number);
                Assert.Equal(winners.Select(g => g.ShowNumber), Current.Luckys.Select(g => g.ShowNumber));
                Assert.Equal(winners.Select(g => g.ShowNumber), SchemaManager.Instance.Results.Single().LuckyMans.Select(g => g.ShowNumber));
                DrawOnce(form);
                Assert.Equal("二等奖", Current.Number);
            });
        }

        [Fact]
        public void AnEmptyListTakesTheSampleNamesUpToTheTrialLimit()
        {
            FreshNames(0);
            Assert.Equal(0, BLL.LuckyName.get_all_count());
            // "数据库无名单，是否导入测试数据？" then the trial notice
            Exception error = null;
            var answers = new Thread(() =>
            {
                try
                {
                    AnswerMessageBox(DialogResult.Yes);
                    AnswerMessageBox(DialogResult.OK);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            answers.Start();
            RunMain(form => Assert.Equal(30, BLL.LuckyName.get_all_count()));
            answers.Join();
            Assert.Null(error);
            Assert.True(Global.IsTrial);
        }
    }
}
