/*
 * A modal dialog that lists rounds in a drop-down and reports which one the user picked. On load
 * it shows tip above the list and, unless the caller filled listLuckItems first, builds one
 * Name/Value entry per round of SchemaManager's current schema, with the round's Number as the
 * value. The confirm button looks the selected value up among the current schema's rounds, stores
 * the match in item and the list position in select_index, and closes with OK. The close button
 * leaves both unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obremex.CommonLib.Model;
using Obremex.CommonLib.IO;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.Schema;
using Obremex.CommonLib.Image;
using Obremex.LuckyDraw.Draw;
using LotteryLib;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.BLL;
using Obremex.LuckyDraw.ResourceCache;
using Obremex.CommonLib.App;
using Obremex.LuckyDraw.UI;

namespace Obremex.LuckyDraw.UI.Frame.评选
{
    /// <summary>
    /// Dialog for choosing a round. On OK, item holds the chosen LuckyItem and select_index its
    /// position in the list.
    /// </summary>
    public class SelectLuckyItemForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.ComboBox cbxLuckyItem;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;

        public SelectLuckyItemForm()
        {
            InitializeComponent();
        }

        public LuckyItem item { set; get; }

        /// <summary>
        /// Position in listLuckItems, not in the schema's rounds. The two line up only when the
        /// list was built in the Load handler from all rounds.
        /// </summary>
        public int select_index=0;
        public string tip { set; get; }
        /// <summary>
        /// Callers may fill this beforehand; it is built from all rounds only when empty.
        /// </summary>
        public List<Obremex.CommonLib.Model.Dictionary> listLuckItems = new List<CommonLib.Model.Dictionary>();
        private void btnSave_Click(object sender, EventArgs e)
        {


 
            // Matches the selected value against round Numbers. If none matches, item keeps its
            // earlier value.
            foreach (LuckyItem item in SchemaManager.Instance.CurrentSchema.LuckyItems)
            {
                if (cbxLuckyItem.SelectedValue.ToString() == item.Number)
                {
                    // The loop variable hides the item property, so this. is needed to write the
                    // property.
                    this.item = item;
                    break;
                }
            }
            select_index = cbxLuckyItem.SelectedIndex;
            
            // Setting DialogResult closes the modal dialog. Closing through btnClose returns
            // Cancel.
            this.DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SelectLuckyItemForm_Load(object sender, EventArgs e)
        {
            lblTip.Text = tip;
            // A list the caller filled is shown as given. Its Values must still be round Numbers,
            // or btnSave_Click finds no match.
            if (listLuckItems.Count == 0)
            {
                foreach (LuckyItem item in SchemaManager.Instance.CurrentSchema.LuckyItems)
                {
                    // With LuckyCount 3 an entry ends in "奖项3个".
                    string name = string.Format("{0} {1} 奖项{2}个", item.Title.Caption, item.PrizeName, item.LuckyCount);
                    listLuckItems.Add(new CommonLib.Model.Dictionary { Name = name, Value = item.Number });
                }
            }
            // ValueMember and DisplayMember name the Dictionary's Value and Name properties, so
            // SelectedValue gives the round Number and the entry shows its Name.
            this.cbxLuckyItem.DataSource = listLuckItems;

            this.cbxLuckyItem.ValueMember = "Value";
            this.cbxLuckyItem.DisplayMember = "Name";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTip = new System.Windows.Forms.Label();
            this.cbxLuckyItem = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(12, 25);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(0, 12);
            this.lblTip.TabIndex = 0;
            // 
            // cbxLuckyItem
            // 
            this.cbxLuckyItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLuckyItem.FormattingEnabled = true;
            this.cbxLuckyItem.Location = new System.Drawing.Point(48, 51);
            this.cbxLuckyItem.Name = "cbxLuckyItem";
            this.cbxLuckyItem.Size = new System.Drawing.Size(206, 20);
            this.cbxLuckyItem.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(132, 91);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "确定";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(213, 91);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // SelectLuckyItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 116);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cbxLuckyItem);
            this.Controls.Add(this.lblTip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectLuckyItemForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择轮次";
            this.Load += new System.EventHandler(this.SelectLuckyItemForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
