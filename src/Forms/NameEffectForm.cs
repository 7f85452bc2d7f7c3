/*
 * Edits a LuckyNameShow rule in place: hiding direction, start position and count of hidden
 * characters. Load fills the controls from lns, and Save writes them back to the same object
 * before returning Yes. lns must be set before the form is shown, since Load reads it directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obremex.CommonLib.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Edits a column's privacy rule (which characters are shown as *) in place. Returns Yes after
    /// saving.
    /// </summary>
    public class NameEffectForm : Form
    {
        /// <summary>
        /// Shared with the caller by reference, so saved changes appear in the caller's object even
        /// though Close gives Cancel.
        /// </summary>
        public LuckyNameShow lns;

        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox cbxHideDirection;
        private TextBox tbxHidePos;
        private TextBox tbxHideCount;
        private Button btnSave;
        private Button btnClose;

        public NameEffectForm()
        {
            InitializeComponent();
        }

        private void NameEffectForm_Load(object sender, EventArgs e)
        {
            // LuckyNameShow.HideString counts from the start for "Before" and from the end for
            // anything else.
            List<Dictionary> list = new List<Dictionary>();
            list.Add(new Dictionary { Name = "从前往后", Value = "Before" });
            list.Add(new Dictionary { Name = "从后往前", Value = "After" });
            cbxHideDirection.DataSource = list;
            cbxHideDirection.DisplayMember = "Name";
            cbxHideDirection.ValueMember = "Value";
            // Any stored direction other than "Before" is shown as "After", matching how
            // HideString reads it, so the list always has a selection.
            cbxHideDirection.SelectedValue = lns.HideDirection == "Before" ? "Before" : "After";
            tbxHidePos.Text = lns.HidePos.ToString();
            tbxHideCount.Text = lns.HideCount.ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int pos, count;
            // Text that is not a whole number keeps the previous value.
            if (int.TryParse(tbxHidePos.Text, out pos))
                lns.HidePos = pos;
            if (int.TryParse(tbxHideCount.Text, out count))
                lns.HideCount = count;
            // The list is DropDownList-only and always holds a selection, so the value written is
            // always "Before" or "After".
            lns.HideDirection = cbxHideDirection.SelectedValue.ToString();
            // Yes, not OK, marks a save; callers must test for Yes.
            this.DialogResult = DialogResult.Yes;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label { Text = "方向：", AutoSize = true, Location = new Point(12, 15) };
            this.label2 = new Label { Text = "从第几位开始隐藏：", AutoSize = true, Location = new Point(12, 44) };
            this.label3 = new Label { Text = "隐藏几位：", AutoSize = true, Location = new Point(12, 73) };
            this.cbxHideDirection = new ComboBox { Location = new Point(130, 12), Size = new Size(100, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            this.tbxHidePos = new TextBox { Location = new Point(130, 41), Size = new Size(100, 21) };
            this.tbxHideCount = new TextBox { Location = new Point(130, 70), Size = new Size(100, 21) };
            this.btnSave = new Button { Text = "保存", Location = new Point(74, 103), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(155, 103), Size = new Size(75, 23) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(244, 137);
            this.Controls.AddRange(new Control[] { label1, label2, label3, cbxHideDirection, tbxHidePos, tbxHideCount, btnSave, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "隐私设置";
            this.Load += new EventHandler(this.NameEffectForm_Load);
        }
    }
}
