namespace Obremex.LuckyDraw
{
    partial class ResultScrollForm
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
            this.timerMonitor = new System.Windows.Forms.Timer(this.components);
            this.cmsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiBackgroudColor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowOrHideTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHighestShow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowScroll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsResultArea = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiResultAreaCaptionFont = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResultAreaNameFont = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResultEffect = new System.Windows.Forms.ToolStripMenuItem();
            this.panelResult = new Obremex.LuckyDraw.Draw.IPanel();
            this.cmsMenu.SuspendLayout();
            this.cmsResultArea.SuspendLayout();
            this.SuspendLayout();

            this.timerMonitor.Tick += new System.EventHandler(this.timerMonitor_Tick);

            this.cmsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsmiBackgroudColor,
                this.tsmiShowOrHideTitle,
                this.tsmiHighestShow,
                this.tsmiShowAll,
                this.tsmiShowScroll});
            this.cmsMenu.Name = "cmsMenu";
            this.cmsMenu.Size = new System.Drawing.Size(154, 114);
            this.cmsMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMenu_Opening);

            this.tsmiBackgroudColor.Name = "tsmiBackgroudColor";
            this.tsmiBackgroudColor.Size = new System.Drawing.Size(153, 22);
            this.tsmiBackgroudColor.Text = "设置背景色";
            this.tsmiBackgroudColor.Click += new System.EventHandler(this.tsmiBackgroudColor_Click);

            this.tsmiShowOrHideTitle.Name = "tsmiShowOrHideTitle";
            this.tsmiShowOrHideTitle.Size = new System.Drawing.Size(153, 22);
            this.tsmiShowOrHideTitle.Text = "隐藏/显示标题";
            this.tsmiShowOrHideTitle.Click += new System.EventHandler(this.tsmiShowOrHideTitle_Click);

            this.tsmiHighestShow.Name = "tsmiHighestShow";
            this.tsmiHighestShow.Size = new System.Drawing.Size(153, 22);
            this.tsmiHighestShow.Text = "最大高度显示";
            this.tsmiHighestShow.Click += new System.EventHandler(this.tsmiHighestShow_Click);

            this.tsmiShowAll.Name = "tsmiShowAll";
            this.tsmiShowAll.Size = new System.Drawing.Size(153, 22);
            this.tsmiShowAll.Text = "显示全部结果";
            this.tsmiShowAll.Click += new System.EventHandler(this.tsmiShowAll_Click);

            this.tsmiShowScroll.Name = "tsmiShowScroll";
            this.tsmiShowScroll.Size = new System.Drawing.Size(153, 22);
            this.tsmiShowScroll.Text = "滚动提示";
            this.tsmiShowScroll.Click += new System.EventHandler(this.tsmiShowScroll_Click);

            this.cmsResultArea.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsmiResultAreaCaptionFont,
                this.tsmiResultAreaNameFont,
                this.tsmiResultEffect});
            this.cmsResultArea.Name = "cmsTitle";
            this.cmsResultArea.Size = new System.Drawing.Size(181, 92);

            this.tsmiResultAreaCaptionFont.Name = "tsmiResultAreaCaptionFont";
            this.tsmiResultAreaCaptionFont.Size = new System.Drawing.Size(124, 22);
            this.tsmiResultAreaCaptionFont.Text = "标题字体";
            this.tsmiResultAreaCaptionFont.Click += new System.EventHandler(this.tsmiResultAreaCaptionFont_Click);

            this.tsmiResultAreaNameFont.Name = "tsmiResultAreaNameFont";
            this.tsmiResultAreaNameFont.Size = new System.Drawing.Size(124, 22);
            this.tsmiResultAreaNameFont.Text = "名单字体";
            this.tsmiResultAreaNameFont.Click += new System.EventHandler(this.tsmiResultAreaNameFont_Click);

            this.tsmiResultEffect.Name = "tsmiResultEffect";
            this.tsmiResultEffect.Size = new System.Drawing.Size(180, 22);
            this.tsmiResultEffect.Text = "显示效果";
            this.tsmiResultEffect.Click += new System.EventHandler(this.tsmiResultEffect_Click);

            this.panelResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelResult.Location = new System.Drawing.Point(0, 0);
            this.panelResult.Name = "panelResult";
            this.panelResult.Size = new System.Drawing.Size(280, 436);
            this.panelResult.TabIndex = 0;
            this.panelResult.SizeChanged += new System.EventHandler(this.panelResult_SizeChanged);
            this.panelResult.Paint += new System.Windows.Forms.PaintEventHandler(this.panelResult_Paint);
            this.panelResult.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelResult_MouseClick);
            this.panelResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelResult_MouseDown);
            this.panelResult.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelResult_MouseMove);
            this.panelResult.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelResult_MouseUp);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 436);
            this.Controls.Add(this.panelResult);
            this.MaximizeBox = false;
            this.Name = "ResultScrollForm";
            this.Text = "结果滚动副屏";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ResultScrollForm_FormClosed);
            this.Load += new System.EventHandler(this.ResultScrollForm_Load);
            this.ResizeEnd += new System.EventHandler(this.ResultScrollForm_ResizeEnd);
            this.cmsMenu.ResumeLayout(false);
            this.cmsResultArea.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Obremex.LuckyDraw.Draw.IPanel panelResult;
        private System.Windows.Forms.Timer timerMonitor;
        private System.Windows.Forms.ContextMenuStrip cmsMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackgroudColor;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowOrHideTitle;
        private System.Windows.Forms.ToolStripMenuItem tsmiHighestShow;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowScroll;
        private System.Windows.Forms.ContextMenuStrip cmsResultArea;
        private System.Windows.Forms.ToolStripMenuItem tsmiResultAreaCaptionFont;
        private System.Windows.Forms.ToolStripMenuItem tsmiResultAreaNameFont;
        private System.Windows.Forms.ToolStripMenuItem tsmiResultEffect;
    }
}
