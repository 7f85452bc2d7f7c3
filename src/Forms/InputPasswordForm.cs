/*
 * Password prompt: the buttons' own DialogResult values close the dialog. Enter accepts and Esc
 * cancels. Password is read after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Asks for the settings password (stored by the console's 设置密码) before the settings open.
    /// On OK, Password holds what was typed.
    /// </summary>
    public class InputPasswordForm : Form
    {
        private Label label1;
        private TextBox tbxPassword;
        private Button btnOK;
        private Button btnClose;

        public InputPasswordForm()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return tbxPassword.Text; }
        }

        private void InitializeComponent()
        {
            this.label1 = new Label { Text = "设置密码：", AutoSize = true, Location = new Point(12, 15) };
            this.tbxPassword = new TextBox { Location = new Point(80, 12), Size = new Size(180, 21), PasswordChar = '*' };
            this.btnOK = new Button { Text = "确定", Location = new Point(104, 45), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            this.btnClose = new Button { Text = "取消", Location = new Point(185, 45), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            this.ClientSize = new Size(274, 79);
            this.Controls.AddRange(new Control[] { label1, tbxPassword, btnOK, btnClose });
            this.AcceptButton = btnOK;
            this.CancelButton = btnClose;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "请输入设置密码";
        }
    }
}
