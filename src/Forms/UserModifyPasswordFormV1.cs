/*
 * Collects the old password and a new one typed twice, then asks the member centre through
 * User.Instance to change it. The save handler first checks that a sign-in token exists, then that
 * the new password is non-empty and was typed the same both times, and only then makes the call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obremex.Framework.Cloud;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Changes the member-centre password of the signed-in account through the member centre.
    /// Without a sign-in (Global.Token empty) nothing is sent.
    /// </summary>
    public class UserModifyPasswordFormV1 : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox tbxOldPassword;
        private TextBox tbxPassword;
        private TextBox tbxConfirm;
        private Button btnSave;
        private Button btnClose;

        public UserModifyPasswordFormV1()
        {
            InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Global.Token))
            {
                MessageBox.Show("请先登录会员中心");
                return;
            }
            if (string.IsNullOrEmpty(tbxPassword.Text) || tbxPassword.Text != tbxConfirm.Text)
            {
                MessageBox.Show("新密码不能为空，且两次输入必须一致");
                return;
            }
            // The old password is not checked here; only the result of ModifyPassword decides
            // whether the change counts as done.
            if (!User.Instance.ModifyPassword(tbxOldPassword.Text, tbxPassword.Text))
            {
                MessageBox.Show("密码修改失败");
                return;
            }
            MessageBox.Show("密码修改成功");
            // Setting DialogResult closes a form shown with ShowDialog and returns OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label { Text = "原 密 码：", AutoSize = true, Location = new Point(12, 15) };
            this.label2 = new Label { Text = "新 密 码：", AutoSize = true, Location = new Point(12, 44) };
            this.label3 = new Label { Text = "确认密码：", AutoSize = true, Location = new Point(12, 73) };
            this.tbxOldPassword = new TextBox { Location = new Point(80, 12), Size = new Size(180, 21), PasswordChar = '*' };
            this.tbxPassword = new TextBox { Location = new Point(80, 41), Size = new Size(180, 21), PasswordChar = '*' };
            this.tbxConfirm = new TextBox { Location = new Point(80, 70), Size = new Size(180, 21), PasswordChar = '*' };
            this.btnSave = new Button { Text = "保存", Location = new Point(104, 103), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(185, 103), Size = new Size(75, 23) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(274, 137);
            this.Controls.AddRange(new Control[] { label1, label2, label3, tbxOldPassword, tbxPassword, tbxConfirm, btnSave, btnClose });
            this.AcceptButton = btnSave;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "修改会员密码";
        }
    }
}
