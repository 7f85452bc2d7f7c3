/*
 * Shows the stored name list in a read-only ten-column grid and replaces it from an Excel or txt
 * file the user picks. Loading builds the columns and fills the grid through Reset. Each import
 * button reads the chosen file, stores it through NameManager and hands the outcome to
 * AfterImport. On success AfterImport reloads the names the draw uses before refreshing the grid;
 * on failure it leaves both as they were.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// The name list: shows the stored names and replaces them by importing an Excel or txt file.
    /// </summary>
    public class NameManage : Form
    {
        private DataGridView dgvNames;
        private Button btnImportExcel;
        private Button btnImportTxt;
        private Button btnClose;

        public NameManage()
        {
            InitializeComponent();
        }

        private void NameManage_Load(object sender, EventArgs e)
        {
            // The ten columns match Col1 to Col10 of Number, the same order in which Reset adds
            // each row's cells.
            for (int i = 1; i <= 10; i++)
            {
                dgvNames.Columns.Add("Col" + i, string.Format("第{0}列", i));
            }
            Reset();
        }

        private void Reset()
        {
            // Rows are cleared first, so a refresh after an import shows only the new list; a null
            // list leaves the grid empty.
            dgvNames.Rows.Clear();
            List<Number> names = NameManager.LoadNamesFromDB(-1);
            if (names == null)
            {
                return;
            }
            foreach (Number n in names)
            {
                dgvNames.Rows.Add(n.Col1, n.Col2, n.Col3, n.Col4, n.Col5, n.Col6, n.Col7, n.Col8, n.Col9, n.Col10);
            }
        }

        /// <summary>
        /// Called after an import was stored: reloads the names the draw uses, then the grid.
        /// </summary>
        private void AfterImport(bool isSaved)
        {
            // On failure nothing is reloaded, so the draw and the grid keep the list as it was
            // before the attempt.
            if (!isSaved)
            {
                MessageBox.Show("导入失败");
                return;
            }
            NameManager.Reload();
            Reset();
            MessageBox.Show("导入完毕");
        }

        private void btnImportExcel_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Excel文件|*.xls;*.xlsx";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                AfterImport(NameManager.ImportExcelNamesToDB(dlg.FileName, -1));
            }
        }

        private void btnImportTxt_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "文本文件|*.txt";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                List<Number> repeatNames;
                List<Number> names = NameManager.LoadNamesFromTxtFile(dlg.FileName, out repeatNames, null, -1);
                // Duplicates are only reported and do not stop the import; the names that came
                // back are still stored below.
                if (repeatNames.Count > 0)
                {
                    MessageBox.Show(string.Format("有{0}个重复名单未导入", repeatNames.Count));
                }
                // A file that gave no names is refused, so the stored list stays.
                AfterImport(names.Count > 0 && NameManager.SaveNamesToDB(names, -1));
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dgvNames = new DataGridView
            {
                Location = new Point(12, 12), Size = new Size(760, 400), ReadOnly = true,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            AnchorStyles bottomRight = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnImportExcel = new Button { Text = "导入Excel", Location = new Point(535, 422), Size = new Size(75, 23), Anchor = bottomRight };
            this.btnImportTxt = new Button { Text = "导入txt", Location = new Point(616, 422), Size = new Size(75, 23), Anchor = bottomRight };
            this.btnClose = new Button { Text = "关闭", Location = new Point(697, 422), Size = new Size(75, 23), Anchor = bottomRight };
            this.btnImportExcel.Click += new EventHandler(this.btnImportExcel_Click);
            this.btnImportTxt.Click += new EventHandler(this.btnImportTxt_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(784, 457);
            this.Controls.AddRange(new Control[] { dgvNames, btnImportExcel, btnImportTxt, btnClose });
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "名单管理";
            this.Load += new EventHandler(this.NameManage_Load);
        }
    }
}
