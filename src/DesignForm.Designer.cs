namespace Obremex.LuckyDraw
{
    partial class DesignForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignForm));
            this.btnHideTaskBar = new System.Windows.Forms.Button();
            this.btnLISetting = new System.Windows.Forms.Button();
            this.btnNameManage = new System.Windows.Forms.Button();
            this.btnControl = new System.Windows.Forms.Button();
            this.cbxIsVisual = new System.Windows.Forms.CheckBox();
            this.btnMore = new System.Windows.Forms.Button();
            this.cmsMore = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSystemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.lblTrialTip = new System.Windows.Forms.Label();
            this.btnBuyForm = new System.Windows.Forms.Button();
            this.cmsBuy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiOfficalBuy = new System.Windows.Forms.ToolStripMenuItem();
            this.淘宝购买ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAutoLayout = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnTableDesign = new System.Windows.Forms.Button();
            this.tsmiOrderManager = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMore.SuspendLayout();
            this.cmsBuy.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnHideTaskBar
            // 
            this.btnHideTaskBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHideTaskBar.Image = ((System.Drawing.Image)(resources.GetObject("btnHideTaskBar.Image")));
            this.btnHideTaskBar.Location = new System.Drawing.Point(953, 5);
            this.btnHideTaskBar.Name = "btnHideTaskBar";
            this.btnHideTaskBar.Size = new System.Drawing.Size(31, 20);
            this.btnHideTaskBar.TabIndex = 1;
            this.btnHideTaskBar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnHideTaskBar.UseVisualStyleBackColor = true;
            this.btnHideTaskBar.Click += new System.EventHandler(this.btnHideTaskBar_Click);
            // 
            // btnLISetting
            // 
            this.btnLISetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLISetting.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLISetting.Location = new System.Drawing.Point(59, 5);
            this.btnLISetting.Name = "btnLISetting";
            this.btnLISetting.Size = new System.Drawing.Size(62, 20);
            this.btnLISetting.TabIndex = 1;
            this.btnLISetting.Text = "方案设置";
            this.btnLISetting.UseVisualStyleBackColor = true;
            this.btnLISetting.Click += new System.EventHandler(this.btnLISetting_Click);
            // 
            // btnNameManage
            // 
            this.btnNameManage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNameManage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNameManage.Location = new System.Drawing.Point(188, 5);
            this.btnNameManage.Name = "btnNameManage";
            this.btnNameManage.Size = new System.Drawing.Size(62, 20);
            this.btnNameManage.TabIndex = 1;
            this.btnNameManage.Text = "名单管理";
            this.btnNameManage.UseVisualStyleBackColor = true;
            this.btnNameManage.Click += new System.EventHandler(this.btnNameManage_Click);
            // 
            // btnControl
            // 
            this.btnControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnControl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnControl.Location = new System.Drawing.Point(253, 5);
            this.btnControl.Name = "btnControl";
            this.btnControl.Size = new System.Drawing.Size(62, 20);
            this.btnControl.TabIndex = 1;
            this.btnControl.Text = "控制台";
            this.btnControl.UseVisualStyleBackColor = true;
            this.btnControl.Click += new System.EventHandler(this.btnControl_Click);
            // 
            // cbxIsVisual
            // 
            this.cbxIsVisual.AutoSize = true;
            this.cbxIsVisual.Location = new System.Drawing.Point(450, 13);
            this.cbxIsVisual.Name = "cbxIsVisual";
            this.cbxIsVisual.Size = new System.Drawing.Size(84, 16);
            this.cbxIsVisual.TabIndex = 2;
            this.cbxIsVisual.Text = "可视化编辑";
            this.cbxIsVisual.UseVisualStyleBackColor = true;
            this.cbxIsVisual.CheckedChanged += new System.EventHandler(this.cbxIsVisual_CheckedChanged);
            // 
            // btnMore
            // 
            this.btnMore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMore.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMore.Location = new System.Drawing.Point(12, 5);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(45, 20);
            this.btnMore.TabIndex = 1;
            this.btnMore.Text = "更多";
            this.btnMore.UseVisualStyleBackColor = true;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // cmsMore
            // 
            this.cmsMore.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOrderManager,
            this.tsmiSystemSetting,
            this.tsmiExit});
            this.cmsMore.Name = "cmsMore";
            this.cmsMore.ShowItemToolTips = false;
            this.cmsMore.Size = new System.Drawing.Size(181, 92);
            this.cmsMore.Text = "1";
            // 
            // tsmiSystemSetting
            // 
            this.tsmiSystemSetting.Name = "tsmiSystemSetting";
            this.tsmiSystemSetting.Size = new System.Drawing.Size(180, 22);
            this.tsmiSystemSetting.Text = "系统设置";
            this.tsmiSystemSetting.Click += new System.EventHandler(this.tsmiSystemSetting_Click);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(180, 22);
            this.tsmiExit.Text = "关闭软件";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // lblTrialTip
            // 
            this.lblTrialTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrialTip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTrialTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblTrialTip.Location = new System.Drawing.Point(503, 9);
            this.lblTrialTip.Name = "lblTrialTip";
            this.lblTrialTip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblTrialTip.Size = new System.Drawing.Size(375, 19);
            this.lblTrialTip.TabIndex = 3;
            this.lblTrialTip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnBuyForm
            // 
            this.btnBuyForm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBuyForm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBuyForm.Location = new System.Drawing.Point(884, 5);
            this.btnBuyForm.Name = "btnBuyForm";
            this.btnBuyForm.Size = new System.Drawing.Size(63, 20);
            this.btnBuyForm.TabIndex = 1;
            this.btnBuyForm.Text = "登录账号";
            this.btnBuyForm.UseVisualStyleBackColor = true;
            this.btnBuyForm.Click += new System.EventHandler(this.btnBuyForm_Click);
            // 
            // cmsBuy
            // 
            this.cmsBuy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOfficalBuy,
            this.淘宝购买ToolStripMenuItem});
            this.cmsBuy.Name = "cmsBuy";
            this.cmsBuy.Size = new System.Drawing.Size(145, 48);
            // 
            // tsmiOfficalBuy
            // 
            this.tsmiOfficalBuy.Name = "tsmiOfficalBuy";
            this.tsmiOfficalBuy.Size = new System.Drawing.Size(144, 22);
            this.tsmiOfficalBuy.Text = "官网购买(荐)";
            // 
            // 淘宝购买ToolStripMenuItem
            // 
            this.淘宝购买ToolStripMenuItem.Name = "淘宝购买ToolStripMenuItem";
            this.淘宝购买ToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.淘宝购买ToolStripMenuItem.Text = "淘宝购买";
            // 
            // btnAutoLayout
            // 
            this.btnAutoLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAutoLayout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAutoLayout.Location = new System.Drawing.Point(384, 5);
            this.btnAutoLayout.Name = "btnAutoLayout";
            this.btnAutoLayout.Size = new System.Drawing.Size(62, 20);
            this.btnAutoLayout.TabIndex = 1;
            this.btnAutoLayout.Text = "自动布局";
            this.btnAutoLayout.UseVisualStyleBackColor = true;
            this.btnAutoLayout.Click += new System.EventHandler(this.btnAutoLayout_Click);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReset.Location = new System.Drawing.Point(317, 5);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(62, 20);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "重置摇号";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnTableDesign
            // 
            this.btnTableDesign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTableDesign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTableDesign.Location = new System.Drawing.Point(123, 5);
            this.btnTableDesign.Name = "btnTableDesign";
            this.btnTableDesign.Size = new System.Drawing.Size(62, 20);
            this.btnTableDesign.TabIndex = 1;
            this.btnTableDesign.Text = "表格设计";
            this.btnTableDesign.UseVisualStyleBackColor = true;
            this.btnTableDesign.Click += new System.EventHandler(this.btnTableDesign_Click);
            // 
            // tsmiOrderManager
            // 
            this.tsmiOrderManager.Name = "tsmiOrderManager";
            this.tsmiOrderManager.Size = new System.Drawing.Size(180, 22);
            this.tsmiOrderManager.Text = "序位管理";
            this.tsmiOrderManager.Click += new System.EventHandler(this.tsmiOrderManager_Click);
            // 
            // DesignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(989, 28);
            this.Controls.Add(this.lblTrialTip);
            this.Controls.Add(this.cbxIsVisual);
            this.Controls.Add(this.btnMore);
            this.Controls.Add(this.btnLISetting);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnAutoLayout);
            this.Controls.Add(this.btnControl);
            this.Controls.Add(this.btnBuyForm);
            this.Controls.Add(this.btnTableDesign);
            this.Controls.Add(this.btnNameManage);
            this.Controls.Add(this.btnHideTaskBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DesignForm";
            this.Opacity = 0.9D;
            this.Text = "DesignForm";
            this.Load += new System.EventHandler(this.DesignForm_Load);
            this.cmsMore.ResumeLayout(false);
            this.cmsBuy.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnHideTaskBar;
        private System.Windows.Forms.Button btnLISetting;
        private System.Windows.Forms.Button btnNameManage;
        private System.Windows.Forms.Button btnControl;
        private System.Windows.Forms.CheckBox cbxIsVisual;
        private System.Windows.Forms.Button btnMore;
        private System.Windows.Forms.ContextMenuStrip cmsMore;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.Label lblTrialTip;
        private System.Windows.Forms.Button btnBuyForm;
        private System.Windows.Forms.ContextMenuStrip cmsBuy;
        private System.Windows.Forms.ToolStripMenuItem tsmiOfficalBuy;
        private System.Windows.Forms.ToolStripMenuItem 淘宝购买ToolStripMenuItem;
        private System.Windows.Forms.Button btnAutoLayout;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.ToolStripMenuItem tsmiSystemSetting;
        private System.Windows.Forms.Button btnTableDesign;
        private System.Windows.Forms.ToolStripMenuItem tsmiOrderManager;
    }
}
