/*
 * Shows the current schema's subtitle scroll flag in a checkbox and, on save, writes the flag
 * back, stores the schema and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Sets whether the current schema's subtitle scrolls, and saves the schema.
    /// </summary>
    public class SubTitleEffectForm : Form
    {
        private CheckBox cbxIsScroll;
        private Button btnSave;
        private Button btnClose;

        public SubTitleEffectForm()
        {
            InitializeComponent();
        }

        private void SubTitleEffectForm_Load(object sender, EventArgs e)
        {
            // The checkbox starts from the stored value, so closing without saving leaves the
            // schema unchanged.
            cbxIsScroll.Checked = Global.CurSchema.SubTitle.IsScroll;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Global.CurSchema.SubTitle.IsScroll = cbxIsScroll.Checked;
            Global.CurSchema.Save();
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.cbxIsScroll = new CheckBox { Text = "副标题滚动", AutoSize = true, Location = new Point(12, 12) };
            this.btnSave = new Button { Text = "保存", Location = new Point(24, 42), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(105, 42), Size = new Size(75, 23) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(194, 77);
            this.Controls.AddRange(new Control[] { cbxIsScroll, btnSave, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "副标题效果";
            this.Load += new EventHandler(this.SubTitleEffectForm_Load);
        }
    }
}
