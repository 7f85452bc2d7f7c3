/*
 * Read-only dialog that fills one text box on Load with licence type, serial, machine code and
 * expiry date from Global. There are no actions besides closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Shows the stored licence details read-only. The console offers it only outside trial.
    /// </summary>
    public class LicenseInfoForm : Form
    {
        private TextBox tbxInfo;
        private Button btnClose;

        public LicenseInfoForm()
        {
            InitializeComponent();
        }

        private void LicenseInfoForm_Load(object sender, EventArgs e)
        {
            // GetExpireDate gives DateTime.MinValue when no licence entry can be read.
            DateTime expire = Global.Instance.GetExpireDate();
            // The date is shown as yyyy-MM-dd, and "无" replaces DateTime.MinValue.
            tbxInfo.Text = string.Format("授权类型：{0}\r\n版本：{1}\r\n机器码：{2}\r\n到期时间：{3}",
                Global.LicenseType, Global.Serial, Global.MachineCode,
                expire == DateTime.MinValue ? "无" : expire.ToString("yyyy-MM-dd"));
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.tbxInfo = new TextBox { Location = new Point(12, 12), Size = new Size(360, 100), Multiline = true, ReadOnly = true };
            this.btnClose = new Button { Text = "关闭", Location = new Point(297, 120), Size = new Size(75, 23) };
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(384, 155);
            this.Controls.AddRange(new Control[] { tbxInfo, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "授权信息";
            this.Load += new EventHandler(this.LicenseInfoForm_Load);
        }
    }
}
