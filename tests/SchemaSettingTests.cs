/*
 * Drives the running main window to test the scheme settings dialog, template switching, automatic
 * layout and design-mode dragging. Each test seeds names with FreshNames and then works inside
 * RunMain, where every touch of a control goes through OnUI. A step that opens a modal dialog is
 * queued with Start, so the test thread stays free to answer the dialog with Answer, Reply or
 * ChooseFile. Because those dialogs finish later, state is checked with WaitFor polling. Saved
 * results are confirmed twice: in Global.CurSchema and by reloading the schema XML from disk.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.UI;
using Xunit;
using static Obremex.LuckyDraw.Tests.TestHome;

namespace Obremex.LuckyDraw.Tests
{
    public class SchemaSettingTests
    {
        /// <summary>
        /// Schema XML files sit in a Schema folder under TestHome.Root, and 系统默认.xml is the
        /// template the tests expect to be in use at start.
        /// </summary>
        static string SchemaFile(string name) => Path.Combine(Root, "Schema", name);

        /// <summary>A control or menu item of a form, by the name of its field.</summary>
        static T Field<T>(object form, string name)
        {
            // Looks up public and non-public instance fields, so the designer's private control
            // fields can be reached; a wrong name makes GetField return null and the GetValue call
            // throw.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>Runs a step that opens a modal dialog, without waiting for it.</summary>
        static void Start(Action action)
        {
            // BeginInvoke queues the action on the main form's thread and returns at once, so a
            // ShowDialog inside it does not hold up the test that must answer it.
            Global.Instance.mainForm.BeginInvoke(action);
        }

        /// <summary>方案设置 as the console opens it.</summary>
        static SceneSettingForm2 OpenSetting(MainForm form, string tab)
        {
            // The Setting command shows the dialog as an owned form; Single throws unless exactly
            // one visible SceneSettingForm2 is owned.
            OnUI(() => form.DoCmd("Setting", null));
            SceneSettingForm2 f = OnUI(() => form.OwnedForms.OfType<SceneSettingForm2>().Single(s => s.Visible));
            OnUI(() => Field<TabControl>(f, "tabControl1").SelectedTab = Field<TabPage>(f, tab));
            return f;
        }

        static string[] GridTitles(SceneSettingForm2 f)
        {
            // Column 0 of each row holds the round's title, so the array lists the titles in grid
            // order.
            return OnUI(() => Field<DataGridView>(f, "dgvLuckyItem").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray());
        }

        static void SelectRows(SceneSettingForm2 f, params int[] rows)
        {
            OnUI(() =>
            {
                DataGridView grid = Field<DataGridView>(f, "dgvLuckyItem");
                // The selection is cleared first so only the listed rows stay selected, since the
                // move steps act on the exact selection.
                grid.ClearSelection();
                foreach (int i in rows)
                {
                    grid.Rows[i].Selected = true;
                }
            });
        }

        static void Menu(SceneSettingForm2 f, string item)
        {
            OnUI(() => Field<ToolStripMenuItem>(f, item).PerformClick());
        }

        /// <summary>Fills the round editor and saves it.</summary>
        static void EditRound(string title, string count)
        {
            Answer<LuckyItemEditForm>(d =>
            {
                Field<TextBox>(d, "tbxTitle").Text = title;
                Field<TextBox>(d, "tbxLuckyCount").Text = count;
                Field<Button>(d, "btnSave").PerformClick();
            });
        }

        /// <summary>Answers the program's message box and waits until it has gone.</summary>
        static void Reply(DialogResult result)
        {
            Form shown = null;
            // Only a form whose type name is MessageBoxForm is answered, so an editor open at the
            // same time is left alone; setting DialogResult closes a modal form.
            Answer<Form>(box => (shown = box).DialogResult = result, box => box.GetType().Name == "MessageBoxForm");
            // Waiting until the box is hidden keeps a following Reply, as in the refused save that
            // answers two boxes, from catching the box just answered.
            WaitFor(() => OnUI(() => !shown.Visible));
        }

        static void Mouse(MainForm form, string handler, Point at)
        {
            var e = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
            // Calls Control's protected mouse handler directly with a left-button single click at
            // that client point, so no real mouse input is needed.
            OnUI(() => typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { e }));
        }

        /// <summary>Starts the scroll and stops it on the current round's winners.</summary>
        static void DrawOnce(MainForm form)
        {
            // The first Space starts the scroll; waiting for Running plus a short sleep lets it
            // spin before the second Space stops it, and the draw counts as done once
            // SchemaManager holds a result.
            OnUI(() => form.KeyEvent(new KeyEventArgs(Keys.Space)));
            WaitFor(() => Global.CurSchema.CurrentLuckyItem?.Status == LuckyRunStatus.Running);
            Thread.Sleep(300);
            OnUI(() => form.KeyEvent(new KeyEventArgs(Keys.Space)));
            WaitFor(() => SchemaManager.Instance.Results.Count > 0);
        }

        [Fact]
        public void RoundsAddedEditedCopiedMovedAndDeletedAreSavedInTheSchema()
        {
            FreshNames(10);
            RunMain(form =>
            {
                SceneSettingForm2 f = OpenSetting(form, "tpLuckyItem");
                Assert.Equal(new[] { "三等奖", "二等奖", "一等奖" }, GridTitles(f));

                // 增加
                Start(() => Click(f, "btnAdd"));
                // The new round is appended, so the grid grows from three rows to four with 特等奖
                // last.
                EditRound("特等奖", "2");
                WaitFor(() => GridTitles(f).Length == 4);

                // 修改 the second round
                SelectRows(f, 1);
                Start(() => Menu(f, "tsmiModifyLuckyItem"));
                EditRound("二等奖A", "4");
                WaitFor(() => GridTitles(f)[1] == "二等奖A");

                // 批量复制 一等奖 twice by the title format
                SelectRows(f, 2);
                Start(() => Click(f, "btnBatchCopy"));
                // Copying 一等奖 twice appends 一等奖-1 and 一等奖-2 after the existing rows, giving six.
                Answer<BatchCopyForm>(d =>
                {
                    Field<TextBox>(d, "tbxCount").Text = "2";
                    Field<Button>(d, "btnSave").PerformClick();
                });
                WaitFor(() => GridTitles(f).Length == 6);
                Assert.Equal(new[] { "三等奖", "二等奖A", "一等奖", "特等奖", "一等奖-1", "一等奖-2" }, GridTitles(f));

                // with two rows selected, the first of them moves
                SelectRows(f, 1, 3);
                Menu(f, "tsmiMoveUpLuckyItem");
                // Row 1, 二等奖A, swaps with row 0 while the selected row 3 stays put.
                Assert.Equal(new[] { "二等奖A", "三等奖", "一等奖", "特等奖", "一等奖-1", "一等奖-2" }, GridTitles(f));
                SelectRows(f, 2, 4);
                // Rows 2 and 4 are now 一等奖 and 特等奖; only row 2 moves, swapping with 特等奖 below it.
                Menu(f, "tsmiMoveDownLuckyItem");
                Assert.Equal(new[] { "二等奖A", "三等奖", "特等奖", "一等奖", "一等奖-1", "一等奖-2" }, GridTitles(f));

                // 删除, after the question
                SelectRows(f, 5);
                Start(() => Menu(f, "tsmiDeleteLuckyItem"));
                Reply(DialogResult.Yes);
                // Deleting row 5 removes 一等奖-2 and leaves five rounds.
                WaitFor(() => GridTitles(f).Length == 5);

                // 保存 writes the rounds in the grid's order into the current schema file
                OnUI(() => Field<TextBox>(f, "tbxTitle").Text = "新年晚会");
                Start(() => Click(f, "btnSave"));
                Reply(DialogResult.OK);
                var saved = Schema.Schema.LoadFromXml(SchemaFile("系统默认.xml"));
                Assert.Equal("新年晚会", saved.Title.Caption);
                Assert.Equal(new[] { "二等奖A", "三等奖", "特等奖", "一等奖", "一等奖-1" }, saved.LuckyItems.Select(li => li.Title.Caption));
                // The 4 and the 2 come from the editor entries; the other counts are the ones the
                // default schema held, and the copy carries 一等奖's count of 1.
                Assert.Equal(new[] { 4, 5, 2, 1, 1 }, saved.LuckyItems.Select(li => li.LuckyCount));
                // The in-memory schema lists the same titles as the file, so saving also updates
                // Global.CurSchema.
                Assert.Equal(saved.LuckyItems.Select(li => li.Title.Caption), Global.CurSchema.LuckyItems.Select(li => li.Title.Caption));

                // two rounds of one title are refused: nothing is written, the rounds stay
                SelectRows(f, 0);
                Start(() => Menu(f, "tsmiModifyLuckyItem"));
                EditRound("三等奖", "4");
                Start(() => Click(f, "btnSave"));
                // The refused save answers two message boxes in turn before the file is checked.
                Reply(DialogResult.OK);
                Reply(DialogResult.OK);
                // The file still starts with 二等奖A, so nothing was written even though the grid now
                // holds 三等奖 twice.
                Assert.Equal("二等奖A", Schema.Schema.LoadFromXml(SchemaFile("系统默认.xml")).LuckyItems[0].Title.Caption);
                Assert.Equal(5, Global.CurSchema.LuckyItems.Count);
                // nor are they exported
                string export = SchemaFile("导出.xml");
                // The export target is deleted beforehand, so its absence afterwards shows the
                // export wrote nothing.
                File.Delete(export);
                OnUI(() => Field<TabControl>(f, "tabControl1").SelectedTab = Field<TabPage>(f, "tabPage4"));
                Start(() => Click(f, "btnSchemaExport"));
                ChooseFile(export);
                Reply(DialogResult.OK);
                Assert.False(OnUI(() => File.Exists(export)));
            });
        }

        [Fact]
        public void ATemplateSwitchIsRefusedDuringADrawAndRestartsOnTheNewSchemaAfterIt()
        {
            FreshNames(10);
            // a template without a logo image
            File.WriteAllText(SchemaFile("第二场.xml"), File.ReadAllText(SchemaFile("Sample.xml"))
                .Replace("年会抽奖", "第二场抽奖").Replace("三等奖", "幸运奖").Replace("<Logo Name=\"\" />", ""));
            // The template is a copy of Sample.xml with its title and first round renamed and its
            // empty Logo element removed; the finally block deletes it, so other tests see only
            // the usual templates.
            try
            {
                RunMain(form =>
                {
                    SceneSettingForm2 f = OpenSetting(form, "tabPage4");
                    ComboBox templates = Field<ComboBox>(f, "cbxSchema");
                    Assert.Equal("系统默认.xml", OnUI(() => templates.SelectedValue));

                    // a round has results: the switch is refused and the list shows the schema in use
                    DrawOnce(form);
                    // Changing SelectedValue runs the switch, which shows a message box during a
                    // draw, so it is queued with Start and then answered.
                    Start(() => templates.SelectedValue = "第二场.xml");
                    Reply(DialogResult.OK);
                    WaitFor(() => OnUI(() => (string)templates.SelectedValue) == "系统默认.xml");
                    Assert.Equal("年会抽奖", Global.CurSchema.Title.Caption);
                    Assert.Equal("系统默认.xml", Global.config.getValue("LastSchema"));

                    // after 重置摇号 the switch loads the template, keeps it as the last one and restarts
                    Start(() => form.DoCmd("Restart", null));
                    Reply(DialogResult.Yes);
                    WaitFor(() => SchemaManager.Instance.Results.Count == 0);
                    // Once the results are cleared no box appears, so the switch is made directly
                    // and has already taken effect when OnUI returns.
                    OnUI(() => templates.SelectedValue = "第二场.xml");
                    Assert.Equal("第二场抽奖", Global.CurSchema.Title.Caption);
                    Assert.Equal("第二场.xml", Global.config.getValue("LastSchema"));
                    Assert.Equal("第二场抽奖", OnUI(() => Field<TextBox>(f, "tbxTitle").Text));
                    Assert.Equal("幸运奖", GridTitles(f)[0]);
                    Assert.Null(Global.CurSchema.CurrentLuckyItem);

                    // 保存 writes it, still without a logo image
                    OnUI(() => Field<TextBox>(f, "tbxTitle").Text = "第二场晚会");
                    Start(() => Click(f, "btnSave"));
                    Reply(DialogResult.OK);
                    var saved = Schema.Schema.LoadFromXml(SchemaFile("第二场.xml"));
                    Assert.Equal("第二场晚会", saved.Title.Caption);
                    // After saving and reloading, Logo.Image is still null, so saving adds no logo
                    // the template never had.
                    Assert.Null(saved.Logo.Image);
                    DrawOnce(form);
                    // The first draw on the new schema runs its first round, whose Number is
                    // compared with the renamed round's title.
                    Assert.Equal("幸运奖", Global.CurSchema.CurrentLuckyItem.Number);
                });
            }
            finally
            {
                File.Delete(SchemaFile("第二场.xml"));
            }
        }

        [Fact]
        public void AutoLayoutPlacesEveryVisiblePartInsideTheScreenAndSavesIt()
        {
            FreshNames(10);
            RunMain(form =>
            {
                // parts moved off the screen come back
                Global.CurSchema.Title.Layout.XOffset = 5000;
                Global.CurSchema.Button.Layout.YOffset = 3000;
                OnUI(() => form.DoCmd("AutoLayout", null));

                Rectangle screen = OnUI(() => form.ClientRectangle);
                Schema.Schema s = Global.CurSchema;
                var parts = new[] { s.Title.Layout, s.Logo.Layout, s.LuckyItemTitle.Layout, s.ScrollArea.Layout, s.Button.Layout,
                    s.TimeArea.Layout, s.ResultInOverArea.Layout, s.Description.Title.Layout, s.Description.Image.Layout };
                // Only parts with IsShow are checked; a hidden part may keep any rectangle.
                foreach (LuckyLayout part in parts.Where(p => p.IsShow))
                {
                    Assert.True(screen.Contains(part.RectOccupy), part.RectOccupy + " outside " + screen);
                    Assert.False(part.RectOccupy.IsEmpty);
                }
                // the button sits under the scroll area, the clock at the bottom right
                Assert.True(s.Button.Layout.RectOccupy.Top >= s.ScrollArea.Layout.RectOccupy.Bottom);
                // The clock's right edge must pass three quarters of the width: in a
                // 1600-pixel-wide client area it must end beyond x 1200.
                Assert.True(s.TimeArea.Layout.RectOccupy.Right > screen.Width * 3 / 4);

                var saved = Schema.Schema.LoadFromXml(SchemaFile("系统默认.xml"));
                // Comparing with the reloaded file shows that AutoLayout saves the schema without
                // a separate save.
                Assert.Equal(s.Button.Layout.RectOwn, saved.Button.Layout.RectOwn);
                Assert.Equal(s.Title.Layout.RectOwn, saved.Title.Layout.RectOwn);
            });
        }

        [Fact]
        public void ADragInDesignModeMovesThePartAndTheSchemaKeepsIt()
        {
            FreshNames(10);
            RunMain(form =>
            {
                Rectangle title = Global.CurSchema.Title.Layout.RectOwn;
                // The press point is the title's centre: a title at (100,40) sized 400 by 60 is
                // pressed at (300,70).
                Point at = new Point(title.X + title.Width / 2, title.Y + title.Height / 2);

                // outside design mode a drag moves nothing
                Mouse(form, "OnMouseDown", at);
                Mouse(form, "OnMouseMove", new Point(at.X + 100, at.Y + 50));
                Mouse(form, "OnMouseUp", new Point(at.X + 100, at.Y + 50));
                Assert.Equal(title, Global.CurSchema.Title.Layout.RectOwn);

                // the toolbar's 可视化编辑 box switches design mode on
                DesignForm bar = OnUI(() => form.OwnedForms.OfType<DesignForm>().Single());
                OnUI(() => Field<CheckBox>(bar, "cbxIsVisual").Checked = true);
                Assert.True(Manager.Instance.IsDesignMode);

                Mouse(form, "OnMouseDown", at);
                Assert.True(Global.CurSchema.Title.Layout.IsDraging);
                Mouse(form, "OnMouseMove", new Point(at.X + 100, at.Y + 50));
                Mouse(form, "OnMouseUp", new Point(at.X + 100, at.Y + 50));
                Assert.False(Global.CurSchema.Title.Layout.IsDraging);
                // The 100 by 50 move between press and release is added to the location, so
                // (100,40) becomes (200,90).
                Assert.Equal(new Point(title.X + 100, title.Y + 50), Global.CurSchema.Title.Layout.RectOwn.Location);
                var saved = Schema.Schema.LoadFromXml(SchemaFile("系统默认.xml"));
                Assert.Equal(Global.CurSchema.Title.Layout.RectOwn, saved.Title.Layout.RectOwn);

                // a press on no part moves nothing; the console's menu switches design mode off
                Mouse(form, "OnMouseDown", new Point(2, title.Bottom + 10));
                Mouse(form, "OnMouseMove", new Point(50, title.Bottom + 60));
                Mouse(form, "OnMouseUp", new Point(50, title.Bottom + 60));
                Assert.Equal(new Point(title.X + 100, title.Y + 50), Global.CurSchema.Title.Layout.RectOwn.Location);
                ControllerForm console = OnUI(() => form.OwnedForms.OfType<ControllerForm>().Single());
                OnUI(() => Field<ToolStripMenuItem>(console, "tsmiDesignMode").PerformClick());
                Assert.False(Manager.Instance.IsDesignMode);
            });
        }

        [Fact]
        public void TheQuotaIsRefusedInTheTrial()
        {
            FreshNames(10);
            RunMain(form =>
            {
                SceneSettingForm2 f = OpenSetting(form, "tpLuckyItem");
                Start(() => Click(f, "btnQuota"));
                // No condition can be awaited for a form that should never open, so a fixed
                // one-second pause gives the click time to act before the open forms are checked.
                Thread.Sleep(1000);
                var opened = OnUI(() => Application.OpenForms.OfType<QuotaForm>().ToList());
                // Any QuotaForm found is closed before the assertion, so a failure does not leave
                // that window open.
                OnUI(() => opened.ForEach(q => q.Close()));
                Assert.Empty(opened);
            });
        }
    }
}
