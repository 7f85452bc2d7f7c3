/*
 * Collects the choices for copying a round and leaves them in public fields for the caller once
 * DialogResult is OK. Non-blank caption lines, trimmed, go to listCaption. When there are none, a
 * positive count is required and count holds it. format is taken from its box either way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Asks how to copy a round: one copy per caption line in listCaption, or, with no lines,
    /// count copies titled by format ("{原标题}" is the source title, "{序号}" the 1-based index).
    /// </summary>
    public class BatchCopyForm : Form
    {
        /// <summary>
        /// These three fields are the dialog's output and are meaningful only after an OK result.
        /// </summary>
        public List<string> listCaption = new List<string>();
        public int count;
        public string format;

        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox tbxCaptions;
        private TextBox tbxCount;
        private TextBox tbxFormat;
        private Button btnSave;
        private Button btnClose;

        public BatchCopyForm()
        {
            InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Clearing first keeps a second click from adding the lines twice.
            listCaption.Clear();
            foreach (string line in tbxCaptions.Lines)
            {
                // Lines that are empty or only whitespace are skipped, so "  A \n\n B" yields
                // ["A", "B"].
                if (!string.IsNullOrEmpty(line.Trim()))
                {
                    listCaption.Add(line.Trim());
                }
            }
            // Count is parsed only when no captions were given. With captions, the &&
            // short-circuits and count is left as it was, even if the box holds non-numeric text.
            if (listCaption.Count == 0 && (!int.TryParse(tbxCount.Text, out count) || count <= 0))
            {
                MessageBox.Show("请填写标题，或填写大于0的复制数量");
                return;
            }
            format = tbxFormat.Text;
            // Setting DialogResult closes the modal dialog. Close leaves it Cancel, and the fields
            // are then not to be used.
            this.DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label { Text = "标题（每行一个，可不填）：", AutoSize = true, Location = new Point(12, 12) };
            this.tbxCaptions = new TextBox { Location = new Point(12, 30), Size = new Size(300, 120), Multiline = true, ScrollBars = ScrollBars.Vertical };
            this.label2 = new Label { Text = "复制数量：", AutoSize = true, Location = new Point(12, 163) };
            this.tbxCount = new TextBox { Location = new Point(80, 160), Size = new Size(60, 21), Text = "1" };
            this.label3 = new Label { Text = "标题格式：", AutoSize = true, Location = new Point(12, 192) };
            this.tbxFormat = new TextBox { Location = new Point(80, 189), Size = new Size(232, 21), Text = "{原标题}-{序号}" };
            this.btnSave = new Button { Text = "确定", Location = new Point(156, 222), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(237, 222), Size = new Size(75, 23) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(324, 257);
            this.Controls.AddRange(new Control[] { label1, tbxCaptions, label2, tbxCount, label3, tbxFormat, btnSave, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "批量复制";
        }
    }
}
