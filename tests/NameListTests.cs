using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Obremex.LuckyDraw.Model;
using Xunit;
using static Obremex.LuckyDraw.Tests.TestHome;

namespace Obremex.LuckyDraw.Tests
{
    public class NameListTests
    {
        static LuckyItem Current => Global.CurSchema.CurrentLuckyItem;

        /// <summary>A private field: a control of a form whose controls have no names, or of a Mono dialog.</summary>
        static T Field<T>(object owner, string name, Type type = null)
        {
            return (T)(type ?? owner.GetType()).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Clicks a button or menu item of a form from its UI loop, so a dialog it opens may stay open;
        /// then runs once the click's handler has returned.</summary>
        static void ClickLater(Form form, string name, Action then = null)
        {
            form.BeginInvoke(new Action(() =>
            {
                object item = Field<object>(form, name);
                if (item is Button button) button.PerformClick(); else ((ToolStripItem)item).PerformClick();
                then?.Invoke();
            }));
        }

        /// <summary>The dialog of type T once it shows the given number of rows in its grid.</summary>
        static T OpenedForm<T>(string grid, int rows) where T : Form
        {
            T form = null;
            Answer<T>(f => form = f);
            WaitFor(() => OnUI(() => Field<DataGridView>(form, grid).Rows.Count == rows));
            return form;
        }

        /// <summary>Answers the program's next message box with OK and returns its text.</summary>
        static string AnswerBox()
        {
            Form box = null;
            string text = null;
            Answer<Form>(f =>
            {
                box = f;
                text = Field<string>(f, "msgbox_text");
                f.DialogResult = DialogResult.OK;
            }, f => f.GetType().Name == "MessageBoxForm");
            WaitFor(() => OnUI(() => !Application.OpenForms.Cast<Form>().Contains(box)));
            return text;
        }

        /// <summary>Writes an Excel file (.xls or .xlsx by its name) of text cells.</summary>
        static string Sheet(string name, params string[][] rows)
        {
            Directory.CreateDirectory(Path.Combine(Root, "test-lists"));
            string path = Path.Combine(Root, "test-lists", name);
            IWorkbook book = name.EndsWith(".xlsx") ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (var fs = File.Create(path))
                book.Write(fs);
            return path;
        }

        static string Text(string name, string content)
        {
            Directory.CreateDirectory(Path.Combine(Root, "test-lists"));
            string path = Path.Combine(Root, "test-lists", name);
            File.WriteAllText(path, content, new UTF8Encoding(false));
            return path;
        }

        /// <summary>Starts the scroll and stops it on the current round's stored winners.</summary>
        static List<Goal> DrawOnce(MainForm form)
        {
            OnUI(() => form.KeyEvent(new KeyEventArgs(Keys.Space)));
            WaitFor(() => Current != null && Current.Status == LuckyRunStatus.Running && Current.GetShowNames().Count > 0);
            List<Goal> scrolled = Current.GetShowNames();
            OnUI(() => form.KeyEvent(new KeyEventArgs(Keys.Return)));
            WaitFor(() => !Current.IsGenerateResult && Current.Status == LuckyRunStatus.Stop && SchemaManager.Instance.Results.Count > 0);
            return scrolled;
        }

        static List<Goal> Winners(string round)
        {
            return BLL.Goal.query(round, new List<GoalStatus> { GoalStatus.New });
        }

        [Fact]
        public void NameManageImportsExcelAndTxtListsThatTheDrawUsesAtOnce()
        {
            FreshNames(10);
            // 工号 (the third column) is the key column
            BLL.Setting.DBKey = "Col3";
            try
            {
                var rows = new List<string[]> { new[] { "姓名", "部门", "工号" } };
                rows.AddRange(Enumerable.Range(1, 16).Select(i => new[] { "新名单" + i, "部门" + i % 3, "B" + i.ToString("00") }));
                rows[5][2] = "B02";
                rows[14][2] = "B13";
                rows[16][2] = "B15";
                string excel = Sheet("名单.xlsx", rows.ToArray());
                string emptyExcel = Sheet("空.xlsx", new[] { "姓名", "部门", "工号" });

                RunMain(form =>
                {
                    Obremex.CommonLib.App.Global.config.setValue("TxtCharSet", "utf-8", true);
                    // 名单管理 from the console's menu
                    ClickLater(OnUI(() => form.OwnedForms.OfType<ControllerForm>().First()), "tsmiNameManager");
                    NameManage names = OpenedForm<NameManage>("dgvNames", 10);

                    // Excel: the header row is skipped, every repeated key is reported (also past
                    // the tenth row) and the rows are stored with their columns
                    ClickLater(names, "btnImportExcel");
                    ChooseFile(excel);
                    string report = AnswerBox();
                    Assert.Contains("B02 : 第5行与第2行", report);
                    Assert.Contains("B13 : 第14行与第13行", report);
                    Assert.Contains("B15 : 第16行与第15行", report);
                    Assert.Equal("导入完毕", AnswerBox());
                    List<Number> stored = BLL.LuckyName.query(null);
                    Assert.Equal(16, stored.Count);
                    Assert.Equal(new[] { "新名单1", "部门1", "B01" }, new[] { stored[0].Col1, stored[0].Col2, stored[0].KeyValue });
                    Assert.Equal(16, OnUI(() => Field<DataGridView>(names, "dgvNames").Rows.Count));

                    // a file without names is refused and the list stays
                    ClickLater(names, "btnImportExcel");
                    ChooseFile(emptyExcel);
                    Assert.StartsWith("读取内容为空", AnswerBox());
                    Assert.Equal("导入失败", AnswerBox());
                    Assert.Equal(16, BLL.LuckyName.get_all_count());
                    // and so is a file that cannot be read as Excel
                    ClickLater(names, "btnImportExcel");
                    ChooseFile(Text("坏.xls", "不是Excel文件"));
                    Assert.Equal("导入失败", AnswerBox());
                    Assert.Equal(16, BLL.LuckyName.get_all_count());

                    // txt: one name a line, the key is the name, repeated names are left out
                    BLL.Setting.DBKey = "Col1";
                    string txt = Text("名单.txt", "孙悟空\r\n猪八戒\r\n\r\n沙和尚\r\n猪八戒\r\n唐僧\r\n白龙马\r\n观音\r\n如来\r\n猪八戒\r\n哪吒\r\n杨戬\r\n嫦娥\r\n");
                    ClickLater(names, "btnImportTxt");
                    ChooseFile(txt);
                    Assert.Equal("有2个重复名单未导入", AnswerBox());
                    Assert.Equal("导入完毕", AnswerBox());
                    string[] list = { "孙悟空", "猪八戒", "沙和尚", "唐僧", "白龙马", "观音", "如来", "哪吒", "杨戬", "嫦娥" };
                    Assert.Equal(list, BLL.LuckyName.query(null).Select(n => n.Col1));
                    List<Number> repeats;
                    NameManager.LoadNamesFromTxtFile(txt, out repeats, null, -1);
                    Assert.Equal(new[] { "猪八戒-重复1", "猪八戒-重复2" }, repeats.Select(n => n.Col1));

                    ClickLater(names, "btnImportTxt");
                    ChooseFile(Text("空.txt", "\r\n \r\n"));
                    Assert.Equal("导入失败", AnswerBox());
                    Assert.Equal(10, BLL.LuckyName.get_all_count());
                    OnUI(() => Field<Button>(names, "btnClose").PerformClick());

                    // the draw scrolls and picks names of the new list
                    List<Goal> scrolled = DrawOnce(form);
                    Assert.All(scrolled, g => Assert.Contains(g.ShowNumber, list));
                    Assert.All(Winners("三等奖"), g => Assert.Contains(g.Col1, list));
                });
            }
            finally
            {
                BLL.Setting.DBKey = "";
            }
        }

        [Fact]
        public void AListImportedDuringTheEventIsWhatTheRoundsLeftDraw()
        {
            FreshNames(10);
            RunMain(form =>
            {
                DrawOnce(form);
                Obremex.CommonLib.App.Global.config.setValue("TxtCharSet", "utf-8", true);
                ClickLater(OnUI(() => form.OwnedForms.OfType<ControllerForm>().First()), "tsmiNameManager");
                NameManage names = OpenedForm<NameManage>("dgvNames", 10);
                string[] list = Enumerable.Range(1, 10).Select(i => "新名单" + i.ToString("D2")).ToArray();
                ClickLater(names, "btnImportTxt");
                ChooseFile(Text("新名单.txt", string.Join("\r\n", list)));
                Assert.Equal("导入完毕", AnswerBox());
                OnUI(() => Field<Button>(names, "btnClose").PerformClick());

                // the next round's winners come from the new list; the drawn round keeps its own
                DrawOnce(form);
                WaitFor(() => Winners("二等奖").Count == 3);
                Assert.All(Winners("二等奖"), g => Assert.Contains(g.Col1, list));
                Assert.Equal(5, BLL.Goal.query("三等奖", new List<GoalStatus> { GoalStatus.Confirm }).Count);
            });
        }

        [Fact]
        public void TableDesignIsSavedInTheSchemaAndShapesTheDrawnCells()
        {
            FreshNames(0);
            Assert.True(BLL.LuckyName.batch_add(Enumerable.Range(1, 12)
                .Select(i => new Number() { Col1 = "名单" + i, Col2 = "部门" + (i % 3), Col4 = "座位" + i }).ToList()));
            BLL.Setting.DBKey = "";
            try
            {
                RunMain(form =>
                {
                    // 表格设计 from the toolbar
                    bool designed = false;
                    ClickLater(OnUI(() => form.OwnedForms.OfType<DesignForm>().First()), "btnTableDesign", () => designed = true);
                    NameTableDesignForm design = OpenedForm<NameTableDesignForm>("dgvColumn", 10);
                    DataGridView grid = OnUI(() => (DataGridView)design.Controls.Find("dgvColumn", true)[0]);
                    OnUI(() =>
                    {
                        // an unused column reads the name list's column of its number
                        Assert.Equal("{Name:Col4:Random}", grid.Rows[3].Cells[2].Value);
                        Assert.Equal("{Name:Col10:Random}", grid.Rows[9].Cells[2].Value);
                        // shown as 座位 and made the key column, with its default source
                        grid.Rows[3].Cells[0].Value = "座位";
                        grid.Rows[3].Cells[1].Value = "1";
                        grid.Rows[3].Cells[5].Value = true;
                        grid.Rows[3].Cells[6].Value = true;
                        design.Controls.Find("tbxRowHeight", true)[0].Text = "高";
                        design.Controls.Find("tbxColSpace", true)[0].Text = "4";
                    });
                    // 隐私 of 姓名: its second character is hidden
                    design.BeginInvoke(new Action(() => typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(grid, new object[] { new DataGridViewCellEventArgs(4, 1) })));
                    Answer<NameEffectForm>(f =>
                    {
                        Field<ComboBox>(f, "cbxHideDirection").SelectedValue = "Before";
                        Field<TextBox>(f, "tbxHidePos").Text = "2";
                        Field<TextBox>(f, "tbxHideCount").Text = "1";
                        Field<Button>(f, "btnSave").PerformClick();
                    });
                    WaitFor(() => OnUI(() => "修改".Equals(grid.Rows[1].Cells[4].Value)));
                    OnUI(() => ((Button)design.Controls.Find("btnApply", true)[0]).PerformClick());
                    // 保存 has closed it and its ShowDialog has returned (a close sent before that ends only the dialog's loop)
                    WaitFor(() => designed);

                    // the key column is in the settings, the table in the schema file
                    Assert.Equal("Col4", BLL.Setting.DBKey);
                    var saved = Schema.Schema.LoadFromXml(Path.Combine(Root, "Schema", "系统默认.xml")).ColumnHeaders;
                    Assert.Equal("座位", saved.GetKeyColumnName());
                    Assert.True(saved.ExtendColumns[3].IsShow);
                    Assert.Equal(1, saved.ExtendColumns[3].Width);
                    Assert.Equal(new object[] { 2, 1, "Before" }, new object[] { saved.ExtendColumns[1].Privacy.HidePos, saved.ExtendColumns[1].Privacy.HideCount, saved.ExtendColumns[1].Privacy.HideDirection });
                    Assert.Equal(60, saved.RowHeight);
                    Assert.Equal(4, saved.ColSpace);

                    // the drawn cells: the key is the winner's number, 座位 its Col4, 姓名 masked
                    DrawOnce(form);
                    List<ExtendColumn> columns = Global.CurSchema.ColumnHeaders.ExtendColumns;
                    List<Goal> winners = Winners("三等奖");
                    Assert.Equal(5, winners.Count);
                    Assert.All(winners, g =>
                    {
                        Assert.Equal(g.Col4, g.ShowNumber);
                        Assert.Equal(g.Col4, columns[3].getGoalText(g, false));
                        Assert.Equal("名*" + g.Col1.Substring(2), columns[1].getGoalText(g, false));
                    });
                });
            }
            finally
            {
                BLL.Setting.DBKey = "";
            }
        }

        [Fact]
        public void TableDesignSavesThePickedAlignmentAndBackgroundEffect()
        {
            FreshNames(10);
            BLL.Setting.DBKey = "Col1";
            try
            {
                RunMain(form =>
                {
                    bool designed = false;
                    ClickLater(OnUI(() => form.OwnedForms.OfType<DesignForm>().First()), "btnTableDesign", () => designed = true);
                    NameTableDesignForm design = OpenedForm<NameTableDesignForm>("dgvColumn", 10);
                    DataGridView grid = Field<DataGridView>(design, "dgvColumn");

                    // 背景效果: red picked, then 关闭 leaves the colour as it was; picked, then 保存 keeps it with the given transparency
                    int before = Global.CurSchema.BGEffect.BGColor.ToArgb();
                    foreach (string button in new[] { "btnClose", "btnApply" })
                    {
                        NameBGEffectForm effect = null;
                        ClickLater(design, "btnBGEffect");
                        Answer<NameBGEffectForm>(f => effect = f);
                        ClickLater(effect, "btnSelectColor");
                        Answer<Form>(f =>
                        {
                            Field<ColorDialog>(f, "owner").Color = System.Drawing.Color.Red;
                            f.DialogResult = DialogResult.OK;
                        }, f => f.GetType().Name == "DialogForm");
                        // the pick has reached the form once the colour dialog's ShowDialog has returned
                        // (a click sent before that runs inside the dialog's own loop)
                        WaitFor(() => OnUI(() => Field<System.Drawing.Color>(effect, "bgColor").ToArgb() == System.Drawing.Color.Red.ToArgb()));
                        OnUI(() => Field<TextBox>(effect, "tbxShowBGAlpha").Text = "100");
                        ClickLater(effect, button);
                        WaitFor(() => OnUI(() => !effect.Visible));
                        Assert.Equal(button == "btnClose" ? before : System.Drawing.Color.FromArgb(100, System.Drawing.Color.Red).ToArgb(), Global.CurSchema.BGEffect.BGColor.ToArgb());
                    }
                    OnUI(() =>
                    {
                        // 左对齐 picked in 姓名's 对齐方式 cell, then 保存 (Mono makes the form's BindingContext at the
                        // first combo edit and moves the current cell then, so it is made first)
                        Assert.NotNull(grid.BindingContext);
                        grid.CurrentCell = grid.Rows[1].Cells[3];
                        grid.BeginEdit(true);
                        ((ComboBox)grid.EditingControl).SelectedIndex = 1;
                        grid.EndEdit();
                        Field<Button>(design, "btnApply").PerformClick();
                    });
                    // 保存 has closed it and its ShowDialog has returned (a close sent before that ends only the dialog's loop)
                    WaitFor(() => designed);
                    Assert.Equal("Left", Global.CurSchema.ColumnHeaders.ExtendColumns[1].Alignment);
                    Assert.Equal("Left", Schema.Schema.LoadFromXml(Path.Combine(Root, "Schema", "系统默认.xml")).ColumnHeaders.ExtendColumns[1].Alignment);
                });
            }
            finally
            {
                BLL.Setting.DBKey = "";
            }
        }

        [Fact]
        public void OrderListIsImportedAndReadBackByTheOrderToken()
        {
            FreshNames(12);
            BLL.Setting.DBKey = "";
            var rows = new List<string[]> { new[] { "序位", "桌号" } };
            rows.AddRange(Enumerable.Range(1, 6).Select(i => new[] { "第" + i + "位", i + "号桌" }));
            string excel = Sheet("序位.xls", rows.ToArray());
            // an earlier list, which the import replaces
            Assert.True(BLL.Order.batch_add(new List<Order> { new Order() { Col1 = "旧", ShowOrder = 1 } }));

            RunMain(form =>
            {
                // 序位管理 from the toolbar's 更多 menu
                ClickLater(OnUI(() => form.OwnedForms.OfType<DesignForm>().First()), "tsmiOrderManager");
                OrderManage orders = OpenedForm<OrderManage>("dgvOrders", 1);
                // a file that cannot be read as Excel is refused and the list stays
                ClickLater(orders, "btnImportExcel");
                ChooseFile(Text("坏序位.xls", "不是Excel文件"));
                Assert.Equal("导入失败", AnswerBox());
                Assert.Equal("旧", Assert.Single(BLL.Order.queryModels(null)).Col1);
                ClickLater(orders, "btnImportExcel");
                ChooseFile(excel);
                Assert.Equal("导入完毕", AnswerBox());
                List<Order> stored = BLL.Order.queryModels(null);
                Assert.Equal(Enumerable.Range(1, 6), stored.Select(o => o.ShowOrder));
                Assert.Equal(new[] { "第1位", "1号桌" }, new[] { stored[0].Col1, stored[0].Col2 });
                Assert.Equal(6, OnUI(() => Field<DataGridView>(orders, "dgvOrders").Rows.Count));
                OnUI(() => Field<Button>(orders, "btnClose").PerformClick());

                // a result column reads the row of the winner's index
                OnUI(() =>
                {
                    ExtendColumn column = Global.CurSchema.ColumnHeaders.ExtendColumns[3];
                    column.Name = "桌号";
                    column.DataFrom = "{Order:Col2:Order}";
                    column.IsShow = true;
                    column.Width = 1;
                });
                DrawOnce(form);
                List<Goal> winners = Winners("三等奖");
                Assert.Equal(Enumerable.Range(1, 5), winners.Select(g => g.Index));
                Assert.All(winners, g => Assert.Equal(g.Index + "号桌", Global.CurSchema.ColumnHeaders.ExtendColumns[3].getGoalText(g, false)));
            });
        }
    }
}
