/*
 * Edits, in place, the result area object the caller passes in. Load copies its caption, group,
 * page, caption format and vertical space settings into the controls; Save writes them back, saves
 * the schema and calls ResetResult(true), leaving the dialog open until Close.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    public partial class ResultEffectForm : Form
    {
        public LuckyResultArea resultArea;
        public ResultEffectForm(LuckyResultArea ra)
        {
            resultArea = ra;
            InitializeComponent();
        }

        private void ResultEffectForm_Load(object sender, EventArgs e)
        {
            this.cbxIsShowTitle.Checked = resultArea.IsShowCaption;
            this.cbxIsShowGroup.Checked = resultArea.IsShowGroup;
            this.cbxIsShowPage.Checked = resultArea.IsShowPage;
            this.tbxCaptionFormat.Text = resultArea.CaptionFormat;
            this.tbxVSpace.Text = resultArea.VSpace.ToString();

        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            resultArea.IsShowCaption = cbxIsShowTitle.Checked;
            resultArea.IsShowGroup = cbxIsShowGroup.Checked;
            resultArea.IsShowPage = cbxIsShowPage.Checked;
            resultArea.CaptionFormat = tbxCaptionFormat.Text;
            int vSpace;
            // VSpace changes only when the text parses as an int, otherwise the old value stays;
            // no range is enforced, so negative numbers pass.
            if (int.TryParse(tbxVSpace.Text, out vSpace))
                resultArea.VSpace = vSpace;
            Global.CurSchema.Save();
            Global.CurSchema.ResetResult(true);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cbxSubTitleIsScroll_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
