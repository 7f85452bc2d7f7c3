/*
 * Edits one LuckyLayout in place. Load copies IsShow and both offsets into the controls. Save
 * writes them back to the same object and then saves the whole current schema, so the change is
 * persisted immediately. Both buttons just close the form, so a modal caller sees Cancel either
 * way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Edits whether a screen part is shown and its offset from the automatic position. The given
    /// layout is changed in place and the schema is saved.
    /// </summary>
    public class LayoutForm : Form
    {
        private LuckyLayout layout;

        private CheckBox cbxIsShow;
        private Label label1;
        private Label label2;
        private TextBox tbxXOffset;
        private TextBox tbxYOffset;
        private Button btnSave;
        private Button btnClose;

        public LayoutForm(LuckyLayout layout)
        {
            // The caller's layout is kept by reference; saving changes that very object, not a
            // copy.
            this.layout = layout;
            InitializeComponent();
        }

        private void LayoutForm_Load(object sender, EventArgs e)
        {
            cbxIsShow.Checked = layout.IsShow;
            tbxXOffset.Text = layout.XOffset.ToString();
            tbxYOffset.Text = layout.YOffset.ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int x, y;
            // IsShow is applied even when an offset fails to parse.
            layout.IsShow = cbxIsShow.Checked;
            // Text that is not a whole number keeps the previous offset.
            if (int.TryParse(tbxXOffset.Text, out x))
                layout.XOffset = x;
            if (int.TryParse(tbxYOffset.Text, out y))
                layout.YOffset = y;
            // Global.CurSchema must be loaded; the edited layout is expected to belong to it for
            // the save to persist it.
            Global.CurSchema.Save();
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.cbxIsShow = new CheckBox { Text = "显示", AutoSize = true, Location = new Point(12, 12) };
            this.label1 = new Label { Text = "水平偏移：", AutoSize = true, Location = new Point(12, 42) };
            this.label2 = new Label { Text = "垂直偏移：", AutoSize = true, Location = new Point(12, 71) };
            this.tbxXOffset = new TextBox { Location = new Point(80, 39), Size = new Size(80, 21) };
            this.tbxYOffset = new TextBox { Location = new Point(80, 68), Size = new Size(80, 21) };
            this.btnSave = new Button { Text = "保存", Location = new Point(24, 100), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(105, 100), Size = new Size(75, 23) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(194, 135);
            this.Controls.AddRange(new Control[] { cbxIsShow, label1, label2, tbxXOffset, tbxYOffset, btnSave, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "位置";
            this.Load += new EventHandler(this.LayoutForm_Load);
        }
    }
}
