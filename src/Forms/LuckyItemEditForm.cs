/*
 * Creates or edits one round. Load fills the boxes from item when one is set and lists the
 * pictures in the item image folder. Import copies a chosen file into that folder and selects it.
 * Save checks the title and count, creates item when null, writes the values into it and returns
 * OK. The caller reads the result from the public item field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Obremex.CommonLib.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Edits one round: title, description, number of winners and picture. A given item is
    /// changed in place on OK; with none given, OK leaves a new round in item.
    /// </summary>
    public class LuckyItemEditForm : Form
    {
        /// <summary>
        /// Set before showing to edit an existing round, or leave null to create one. After OK it
        /// always refers to the edited or new round.
        /// </summary>
        public LuckyItem item;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox tbxTitle;
        private TextBox tbxPrizeName;
        private TextBox tbxLuckyCount;
        private ComboBox cbxImage;
        private Button btnImportImage;
        private Button btnSave;
        private Button btnClose;

        public LuckyItemEditForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Picture files are stored in Schema\Images\Items under the application folder; only the
        /// file name is kept in the round.
        /// </summary>
        private string ImageFolder
        {
            get { return string.Format("{0}\\Schema\\Images\\Items", Application.StartupPath); }
        }

        private void LuckyItemEditForm_Load(object sender, EventArgs e)
        {
            if (item != null)
            {
                tbxTitle.Text = item.Title.Caption;
                tbxPrizeName.Text = item.PrizeName;
                tbxLuckyCount.Text = item.LuckyCount.ToString();
            }
            // A round with no image, or a new round, selects the "无" entry whose value is empty.
            ReloadImages(item != null && item.Image != null ? item.Image.Name : "");
        }

        private void ReloadImages(string selected)
        {
            List<Dictionary> list = new List<Dictionary>();
            // The "无" entry comes first with an empty value, so an empty selection maps to no
            // picture.
            list.Add(new Dictionary { Name = "无", Value = "" });
            if (Directory.Exists(ImageFolder))
            {
                // Every file in the folder is listed, whatever its type.
                foreach (FileInfo fi in new DirectoryInfo(ImageFolder).GetFiles())
                {
                    list.Add(new Dictionary { Name = fi.Name, Value = fi.Name });
                }
            }
            cbxImage.DataSource = list;
            cbxImage.DisplayMember = "Name";
            cbxImage.ValueMember = "Value";
            cbxImage.SelectedValue = selected ?? "";
        }

        private void btnImportImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "图片文件|*.jpg;*.jpeg;*.gif;*.bmp;*.png";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Directory.CreateDirectory(ImageFolder);
                string name = Path.GetFileName(dlg.FileName);
                // A file already in the folder under the same name is kept.
                string target = string.Format("{0}\\{1}", ImageFolder, name);
                // When the name is taken, the existing file is kept and selected, even if its
                // content differs from the chosen file.
                if (!File.Exists(target))
                {
                    File.Copy(dlg.FileName, target);
                }
                // Rebuilding the list makes the new file appear and become the selection.
                ReloadImages(name);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int count;
            if (string.IsNullOrEmpty(tbxTitle.Text.Trim()))
            {
                MessageBox.Show("标题不能为空");
                return;
            }
            // Zero, negative or non-numeric counts are rejected and the dialog stays open.
            if (!int.TryParse(tbxLuckyCount.Text, out count) || count <= 0)
            {
                MessageBox.Show("名额必须是大于0的整数");
                return;
            }
            if (item == null)
            {
                // A new round is created only after validation passes, so a rejected save never
                // leaves a half-made item.
                item = new LuckyItem();
            }
            item.Title.Caption = tbxTitle.Text.Trim();
            item.PrizeName = tbxPrizeName.Text;
            item.LuckyCount = count;
            // The scroll area shows as many names as the round draws, as LuckyItem.Clone sets it.
            item.ShowCount = count;
            // Rounds without an image get one here, so item.Image is never null after saving.
            if (item.Image == null)
            {
                item.Image = new LuckyImage();
            }
            // The empty value of "无" stores an empty name, meaning no picture.
            item.Image.Name = cbxImage.SelectedValue == null ? "" : cbxImage.SelectedValue.ToString();
            this.DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label { Text = "标　　题：", AutoSize = true, Location = new Point(12, 15) };
            this.label2 = new Label { Text = "说　　明：", AutoSize = true, Location = new Point(12, 44) };
            this.label3 = new Label { Text = "名　　额：", AutoSize = true, Location = new Point(12, 73) };
            this.label4 = new Label { Text = "说明图片：", AutoSize = true, Location = new Point(12, 102) };
            this.tbxTitle = new TextBox { Location = new Point(80, 12), Size = new Size(220, 21) };
            this.tbxPrizeName = new TextBox { Location = new Point(80, 41), Size = new Size(220, 21) };
            this.tbxLuckyCount = new TextBox { Location = new Point(80, 70), Size = new Size(80, 21) };
            this.cbxImage = new ComboBox { Location = new Point(80, 99), Size = new Size(139, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            this.btnImportImage = new Button { Text = "导入", Location = new Point(225, 98), Size = new Size(75, 23) };
            this.btnSave = new Button { Text = "保存", Location = new Point(144, 134), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(225, 134), Size = new Size(75, 23) };
            this.btnImportImage.Click += new EventHandler(this.btnImportImage_Click);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(314, 169);
            this.Controls.AddRange(new Control[] { label1, label2, label3, label4, tbxTitle, tbxPrizeName, tbxLuckyCount, cbxImage, btnImportImage, btnSave, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "轮次";
            this.Load += new EventHandler(this.LuckyItemEditForm_Load);
        }
    }
}
