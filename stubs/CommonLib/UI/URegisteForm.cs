// Stand-in for the maker's offline activation dialog Obremex.CommonLib.UI.WinForm.URegisteForm.
// It always refuses: no activation code is accepted, so it never closes with OK.
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.CommonLib.UI.WinForm
{
    public class URegisteForm : Form
    {
        public string ProductCode { get; set; }

        public URegisteForm()
        {
            Text = "离线激活";
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            var lbl = new Label { Text = "激活码：", Location = new Point(12, 20), AutoSize = true };
            var tbxCode = new TextBox { Location = new Point(80, 16), Width = 265 };
            var btnOK = new Button { Text = "激活", Location = new Point(189, 66) };
            var btnCancel = new Button { Text = "取消", Location = new Point(270, 66), DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) => MessageBox.Show("激活码无效");
            Controls.AddRange(new Control[] { lbl, tbxCode, btnOK, btnCancel });
            CancelButton = btnCancel;
        }
    }
}
