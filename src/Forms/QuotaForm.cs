/*
 * Edits the winner count of each name group for every round of the current schema, then saves the
 * schema. Loading makes one column per group from BLL.NameGroup and one row per LuckyItem, keeps
 * the item in the row's Tag and fills each cell through GetQuotaCount, looked up by the column's
 * name. Saving walks the rows back and rebuilds every item's Quotas list from the cells before
 * writing the schema. The form closes only when that save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Sets per round how many winners each name group gets (LuckyItem.Quotas) and saves the
    /// schema. Opened only after the "Quota" licence check passes.
    /// </summary>
    public class QuotaForm : Form
    {
        private DataGridView dgvQuota;
        private Button btnSave;
        private Button btnClose;

        public QuotaForm()
        {
            InitializeComponent();
        }

        private void QuotaForm_Load(object sender, EventArgs e)
        {
            dgvQuota.Columns.Add("cLuckyItem", "轮次");
            dgvQuota.Columns[0].ReadOnly = true;
            // Group columns are named by GroupName, and both loading and saving find a group's
            // quota by that column name; column 0 is the only column that is not a group.
            foreach (Model.NameGroup group in BLL.NameGroup.get_group())
            {
                dgvQuota.Columns.Add(group.GroupName, group.GroupName);
            }
            foreach (LuckyItem item in Global.CurSchema.LuckyItems)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dgvQuota);
                row.Tag = item;
                row.Cells[0].Value = item.Title.Caption;
                // Cells follow the column order, so cell i belongs to the group that column i
                // names.
                for (int i = 1; i < dgvQuota.Columns.Count; i++)
                {
                    row.Cells[i].Value = item.GetQuotaCount(dgvQuota.Columns[i].Name);
                }
                dgvQuota.Rows.Add(row);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvQuota.Rows)
            {
                LuckyItem item = row.Tag as LuckyItem;
                List<LuckyQuota> quotas = new List<LuckyQuota>();
                for (int i = 1; i < dgvQuota.Columns.Count; i++)
                {
                    string groupName = dgvQuota.Columns[i].Name;
                    int count;
                    // A cell that is not a whole number keeps the group's previous count.
                    if (row.Cells[i].Value == null || !int.TryParse(row.Cells[i].Value.ToString(), out count))
                    {
                        count = item.GetQuotaCount(groupName);
                    }
                    quotas.Add(new LuckyQuota { GroupName = groupName, Count = count });
                }
                // Quotas is replaced as a whole, so afterwards it holds exactly the groups shown
                // as columns; a group that had a quota but no column loses it.
                item.Quotas = quotas;
            }
            if (Global.CurSchema.Save())
            {
                MessageBox.Show("保存成功");
                this.Close();
            }
            else
            {
                // The form stays open, and the edited counts are already in the items in memory,
                // so saving again retries with them.
                MessageBox.Show("保存失败");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dgvQuota = new DataGridView
            {
                Location = new Point(12, 12), Size = new Size(460, 260),
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false
            };
            this.btnSave = new Button { Text = "保存", Location = new Point(316, 282), Size = new Size(75, 23) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(397, 282), Size = new Size(75, 23) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(484, 317);
            this.Controls.AddRange(new Control[] { dgvQuota, btnSave, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "分配数量(配额)";
            this.Load += new EventHandler(this.QuotaForm_Load);
        }
    }
}
