/*
 * Small dialog that edits one text template through the Format property. Saving sets DialogResult
 * to Yes (not OK), so callers must test for Yes. Closing gives Cancel. Format can be set before
 * showing and read afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Edits the data source template of one result column (ExtendColumn.DataFrom). Returns Yes
    /// with the edited text in Format.
    /// </summary>
    public class ColumnEditForm : Form
    {
        private Label lblTip;
        private TextBox tbxFormat;
        private Button btnSave;
        private Button btnClose;

        public ColumnEditForm()
        {
            InitializeComponent();
        }

        public string Format
        {
            get { return tbxFormat.Text; }
            set { tbxFormat.Text = value; }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The text is taken from Format by the caller; nothing is validated here.
            this.DialogResult = DialogResult.Yes;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            // The tokens are those ExtendColumn.getGoalText replaces; N is the column number.
            this.lblTip = new Label
            {
                Text = "{Index} 中签序号    {Number} 编号\r\n{Name:ColN:Random} 名单第N列    {Order:ColN:Order} 序位第N列",
                Location = new Point(12, 42), Size = new Size(360, 30)
            };
            this.tbxFormat = new TextBox { Location = new Point(12, 12), Size = new Size(360, 21) };
            this.btnSave = new Button { Text = "保存", Location = new Point(216, 80), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(297, 80), Size = new Size(75, 23) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(384, 114);
            this.Controls.AddRange(new Control[] { lblTip, tbxFormat, btnSave, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "数据来源";
        }
    }
}
