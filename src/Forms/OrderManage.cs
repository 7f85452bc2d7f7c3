/*
 * Shows the stored order rows, a 序位 column plus five data columns, and replaces them from a picked
 * Excel or txt file. Loading builds the columns and calls Reset to fill the grid from
 * OrderManager. Each import stores its rows through OrderManager and passes the outcome to
 * AfterImport, which always refreshes the grid and reports the result. Nothing else is reloaded
 * here; MainForm resets the shown results after this dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// The order list (序位): the rows a result column reads by winner index through
    /// {Order:ColN:Order}. Shows them and replaces them by importing an Excel or txt file.
    /// </summary>
    public class OrderManage : Form
    {
        private DataGridView dgvOrders;
        private Button btnImportExcel;
        private Button btnImportTxt;
        private Button btnClose;

        public OrderManage()
        {
            InitializeComponent();
        }

        private void OrderManage_Load(object sender, EventArgs e)
        {
            // ShowOrder comes first, then Col1 to Col5, the same cell order Reset uses when it
            // adds each row.
            dgvOrders.Columns.Add("ShowOrder", "序位");
            for (int i = 1; i <= 5; i++)
            {
                dgvOrders.Columns.Add("Col" + i, string.Format("第{0}列", i));
            }
            Reset();
        }

        private void Reset()
        {
            dgvOrders.Rows.Clear();
            List<Order> orders = OrderManager.LoadNamesFromDB();
            if (orders == null)
            {
                return;
            }
            foreach (Order o in orders)
            {
                dgvOrders.Rows.Add(o.ShowOrder, o.Col1, o.Col2, o.Col3, o.Col4, o.Col5);
            }
        }

        /// <summary>
        /// The grid is refilled on success and on failure alike, so it always shows what is stored
        /// at that moment.
        /// </summary>
        private void AfterImport(bool isSaved)
        {
            Reset();
            MessageBox.Show(isSaved ? "导入完毕" : "导入失败");
        }

        private void btnImportExcel_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Excel文件|*.xls;*.xlsx";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                AfterImport(OrderManager.ImportExcelNamesToDB(dlg.FileName));
            }
        }

        private void btnImportTxt_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "文本文件|*.txt";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                List<Order> orders = OrderManager.LoadNamesFromTxtFile(dlg.FileName, null);
                // A file that gave no rows is refused, so the stored list stays.
                AfterImport(orders.Count > 0 && OrderManager.SaveNamesToDB(orders));
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dgvOrders = new DataGridView
            {
                Location = new Point(12, 12), Size = new Size(560, 400), ReadOnly = true,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            AnchorStyles bottomRight = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnImportExcel = new Button { Text = "导入Excel", Location = new Point(335, 422), Size = new Size(75, 23), Anchor = bottomRight };
            this.btnImportTxt = new Button { Text = "导入txt", Location = new Point(416, 422), Size = new Size(75, 23), Anchor = bottomRight };
            this.btnClose = new Button { Text = "关闭", Location = new Point(497, 422), Size = new Size(75, 23), Anchor = bottomRight };
            this.btnImportExcel.Click += new EventHandler(this.btnImportExcel_Click);
            this.btnImportTxt.Click += new EventHandler(this.btnImportTxt_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(584, 457);
            this.Controls.AddRange(new Control[] { dgvOrders, btnImportExcel, btnImportTxt, btnClose });
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "序位管理";
            this.Load += new EventHandler(this.OrderManage_Load);
        }
    }
}
