/*
 * Edits the schema's background effect: whether alpha is used and the background colour with its
 * alpha. Load copies the current values into the controls and bgColor, picking a colour changes
 * only bgColor, and Save merges the alpha text with bgColor, writes the schema, saves and closes;
 * Close discards.
 */
using System;
using System.Windows;
using System.Linq;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    public partial class NameBGEffectForm : Form
    {
        // The picked colour reaches the schema only on Save.
        private System.Drawing.Color bgColor;

        public NameBGEffectForm()
        {
            InitializeComponent();
        }

        private void NameEffectForm_Load(object sender, EventArgs e)
        {
            cbxIsShowAlpha.Checked = Global.CurSchema.BGEffect.IsShowBGAlpha;
            tbxShowBGAlpha.Text = Global.CurSchema.BGEffect.BGColor.A.ToString();
            bgColor = Global.CurSchema.BGEffect.BGColor;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            Global.CurSchema.BGEffect.IsShowBGAlpha = cbxIsShowAlpha.Checked;
            // Text that is not an integer falls back to 128 and numbers are clamped to 0–255, e.g.
            // "300" gives 255 and "-5" gives 0, so FromArgb gets a valid alpha.
            int alpha = 128;
            if (!int.TryParse(tbxShowBGAlpha.Text, out alpha))
                alpha = 128;
            alpha = Math.Max(0, Math.Min(255, alpha));

            // Keeps bgColor's red, green and blue and replaces its alpha.
            Global.CurSchema.BGEffect.BGColor = System.Drawing.Color.FromArgb(alpha, bgColor);

            Global.CurSchema.Save();
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSelectColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = bgColor;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // ColorDialog returns an opaque colour; Save puts the alpha back.
                    bgColor = dialog.Color;
                }
            }
        }
    }
}
