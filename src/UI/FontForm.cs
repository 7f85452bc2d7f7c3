/*
 * Edits a LuckyFont in place through four pickers: family, size, italic and bold. On load the
 * pickers are filled from the installed font families, a preset size list and two fixed style
 * lists, and each starts on the font's current value. Every change to a picker or the color is
 * written straight into luckyFont and reported through cf with usage, so the owner can redraw at
 * once. Because edits land as they happen, closing without saving does not undo them; Save only
 * checks the size text and then returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Obremex.CommonLib.UI.WinForm;
using Obremex.CommonLib.Model;

namespace Obremex.LuckyDraw.UI
{
    public partial class FontForm : Form
    {
        /// <summary>
        /// Passed unchanged to every cf call, so one owner can tell which of its fonts this dialog
        /// is editing.
        /// </summary>
        public string usage = "";

        public FontForm(LuckyFont lf)
        {
            InitializeComponent();
            this.luckyFont = lf;
        }

        public LuckyFont luckyFont { get; set; }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The size box is editable, so its text can be empty; the dialog then stays open and
            // does not return OK.
            if (string.IsNullOrEmpty(this.cbxSize.Text))
            {
                MessageBox.Show("必须填写字体大小");

                return;
            }
            else
            {
                float floSize = 0;
                // Blocks OK only when the text parses to a number of zero or less, for example "0"
                // or "-3".
                if (float.TryParse(this.cbxSize.Text, out floSize) && floSize <= 0)
                {
                    MessageBox.Show("字体大小必须大于0");
                    return;
                }
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FontForm_Load(object sender, EventArgs e)
        {
            InstalledFontCollection fontCollection = new System.Drawing.Text.InstalledFontCollection();
            List<Obremex.CommonLib.Model.Dictionary> dictFont = new List<Obremex.CommonLib.Model.Dictionary>();

            // Only families that offer a regular style are listed.
            foreach (FontFamily font in fontCollection.Families)
            {
                if (font.IsStyleAvailable(FontStyle.Regular))
                {
                    dictFont.Add(new Obremex.CommonLib.Model.Dictionary() { Name = font.Name, Value = font.Name });
                }
            }
            // The family names have already been copied into dictFont, so the collection is no
            // longer needed.
            fontCollection.Dispose();
            // With no font, nothing is preselected.
            string fontValue = luckyFont == null ? "" : luckyFont.Family;
            Obremex.CommonLib.UI.WinForm.UIHelper.BindDictionaryComboBox(this.cbxFont, dictFont, new UIHelper.IndexChangeFunction(cbxFont_SelectedIndexChanged), fontValue);


            List<Dictionary> dictSize = new List<Dictionary>();
            foreach (int size in new int[] { 9, 10, 11, 12, 14, 15, 16, 18, 20, 21, 22, 24, 28, 32, 36, 48, 64, 96, 128, 256 })
            {
                dictSize.Add(new Dictionary() { Name = size.ToString(), Value = size.ToString() });
            }
            // A fractional size is truncated for display, so 14.5 shows as 14; with no font the
            // picker starts at 14.
            int fontSize = luckyFont == null ? 14 : (int)luckyFont.Size;
            Obremex.CommonLib.UI.WinForm.UIHelper.BindDictionaryComboBox(this.cbxSize, dictSize, new Obremex.CommonLib.UI.WinForm.UIHelper.IndexChangeFunction(cbxSize_SelectedIndexChanged), fontSize.ToString());
            // Setting Text shows the size even when it is not one of the presets, such as 13. This
            // fires cbxSize_TextChanged, which writes the size back and notifies cf.
            this.cbxSize.Text = fontSize.ToString();


            List<Dictionary> dictStyle = new List<Dictionary>();
            // Each Value is a FontStyle name, so the current Style's ToString picks the matching
            // entry and D2DTools.ToFontStyle turns the selection back into a style.
            dictStyle.Add(new Dictionary() { Name = "正常", Value = FontStyle.Regular.ToString() });
            dictStyle.Add(new Dictionary() { Name = "倾斜", Value = FontStyle.Italic.ToString() });
            string strStyle = luckyFont == null ? FontStyle.Regular.ToString() : luckyFont.Style.ToString();
            Obremex.CommonLib.UI.WinForm.UIHelper.BindDictionaryComboBox(this.cbxStyle, dictStyle, new Obremex.CommonLib.UI.WinForm.UIHelper.IndexChangeFunction(cbxStyle_SelectedIndexChanged), strStyle);


            List<Dictionary> dictWeight = new List<Dictionary>();
            // Bold is stored in the font's Weight, apart from the italic Style; CreateFont joins
            // the two as flags.
            dictWeight.Add(new Dictionary() { Name = "正常", Value = FontStyle.Regular.ToString() });
            dictWeight.Add(new Dictionary() { Name = "加粗", Value = FontStyle.Bold.ToString() });
            string strWeight = luckyFont == null ? FontStyle.Regular.ToString() : luckyFont.Weight.ToString();
            Obremex.CommonLib.UI.WinForm.UIHelper.BindDictionaryComboBox(this.cbxWeight, dictWeight, new Obremex.CommonLib.UI.WinForm.UIHelper.IndexChangeFunction(cbxWeight_SelectedIndexChanged), strWeight);
        }

        //用于通知父窗口参数变更
        public delegate void CallbackFunction(string usage);
        /// <summary>
        /// Set by the owner before the dialog opens; when it is null, changes still reach luckyFont
        /// but nobody is told.
        /// </summary>
        public CallbackFunction cf;


        private void cbxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty value leaves the family unchanged and sends no notice.
            string value = this.cbxFont.SelectedValue.ToString();
            if (!string.IsNullOrEmpty(value))
            {
                luckyFont.Family = value;
                if (cf != null)
                {
                    cf(this.usage);
                }
            }
        }

        private void cbxSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copying the chosen preset into Text hands the update to cbxSize_TextChanged, so size
            // changes follow one path whether the user picks or types.
            cbxSize.Text = cbxSize.SelectedValue.ToString();
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();

            //设置允许用户通过该对话框自定义颜色
            colorDialog.AllowFullOpen = true;

            //设置该对话框所有可用的颜色在基本颜色集合中都以可见方式显示，自定义颜色除外
            colorDialog.AnyColor = true;

            //设置是否启用该对话框的“自定义颜色”部分
            colorDialog.FullOpen = true;

            //设置对话框是否显示帮助按钮  
            colorDialog.ShowHelp = true;

            // The dialog opens on the current color; Cancel leaves luckyFont.Color as it was.
            colorDialog.Color = luckyFont.Color;

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                luckyFont.Color = colorDialog.Color;
                if (cf != null)
                {
                    cf(this.usage);
                }
            }
            // Disposed after the color has been read, so the chosen color is not lost.
            colorDialog.Dispose();
        }

        private void cbxStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            luckyFont.Style = D2DTools.ToFontStyle(this.cbxStyle.SelectedValue.ToString());
            if (cf != null)
            {
                cf(this.usage);
            }
        }

        private void cbxWeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            luckyFont.Weight = D2DTools.ToFontWeight(this.cbxWeight.SelectedValue.ToString());
            if (cf != null)
            {
                cf(this.usage);
            }

        }

        private void cbxSize_TextChanged(object sender, EventArgs e)
        {
            int size = 0;
            // Only whole numbers are applied. Text such as "12.5" or a half-typed "-" is ignored,
            // leaving the previous size in place.
            if (int.TryParse(this.cbxSize.Text, out size))
            {
                if (size <= 0)
                {
                    // Runs on every keystroke, so typing "0" shows this message at once, and the
                    // size is not changed.
                    MessageBox.Show("字体大小必须大于0");
                    return;
                }
                else
                {
                    if (luckyFont != null)
                    {
                        // The size is written only when a font exists, but cf is still called.
                        luckyFont.Size = size;
                    }
                    if (cf != null)
                    {
                        cf(this.usage);
                    }
                }
            }
        }
    }
}
