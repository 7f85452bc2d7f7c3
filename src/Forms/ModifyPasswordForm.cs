/*
 * Asks for a new settings password twice. Save closes with OK only when both boxes match. Two
 * empty boxes also match, which yields an empty Password. Enter triggers the same check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Asks for the settings password twice. On OK, Password holds the new value; an empty value
    /// clears the password.
    /// </summary>
    public class ModifyPasswordForm : Form
    {
        private Label label1;
        private Label label2;
        private TextBox tbxPassword;
        private TextBox tbxConfirm;
        private Button btnSave;
        private Button btnClose;

        public ModifyPasswordForm()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return tbxPassword.Text; }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // On a mismatch the dialog stays open, and nothing is returned until the entries
            // agree.
            if (tbxPassword.Text != tbxConfirm.Text)
            {
                MessageBox.Show("两次输入的密码不一致");
                return;
            }
            // Close gives Cancel, so callers change the password only on OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label { Text = "新 密 码：", AutoSize = true, Location = new Point(12, 15) };
            this.label2 = new Label { Text = "确认密码：", AutoSize = true, Location = new Point(12, 44) };
            this.tbxPassword = new TextBox { Location = new Point(80, 12), Size = new Size(180, 21), PasswordChar = '*' };
            this.tbxConfirm = new TextBox { Location = new Point(80, 41), Size = new Size(180, 21), PasswordChar = '*' };
            this.btnSave = new Button { Text = "保存", Location = new Point(104, 74), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(185, 74), Size = new Size(75, 23) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(274, 108);
            this.Controls.AddRange(new Control[] { label1, label2, tbxPassword, tbxConfirm, btnSave, btnClose });
            this.AcceptButton = btnSave;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置密码";
        }
    }
}
