namespace Obremex.LuckyDraw
{
    partial class ResultEffectForm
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
            this.btnClose = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.cbxIsShowTitle = new System.Windows.Forms.CheckBox();
            this.cbxIsShowGroup = new System.Windows.Forms.CheckBox();
            this.cbxIsShowPage = new System.Windows.Forms.CheckBox();
            this.lblCaptionFormat = new System.Windows.Forms.Label();
            this.tbxCaptionFormat = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxVSpace = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.btnClose.Location = new System.Drawing.Point(280, 119);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            this.btnApply.Location = new System.Drawing.Point(199, 119);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "保存";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);

            this.cbxIsShowTitle.AutoSize = true;
            this.cbxIsShowTitle.Location = new System.Drawing.Point(12, 24);
            this.cbxIsShowTitle.Name = "cbxIsShowTitle";
            this.cbxIsShowTitle.Size = new System.Drawing.Size(96, 16);
            this.cbxIsShowTitle.TabIndex = 59;
            this.cbxIsShowTitle.Text = "是否显示标题";
            this.cbxIsShowTitle.UseVisualStyleBackColor = true;

            this.cbxIsShowGroup.AutoSize = true;
            this.cbxIsShowGroup.Location = new System.Drawing.Point(114, 24);
            this.cbxIsShowGroup.Name = "cbxIsShowGroup";
            this.cbxIsShowGroup.Size = new System.Drawing.Size(96, 16);
            this.cbxIsShowGroup.TabIndex = 59;
            this.cbxIsShowGroup.Text = "是否显示分组";
            this.cbxIsShowGroup.UseVisualStyleBackColor = true;

            this.cbxIsShowPage.AutoSize = true;
            this.cbxIsShowPage.Location = new System.Drawing.Point(216, 24);
            this.cbxIsShowPage.Name = "cbxIsShowPage";
            this.cbxIsShowPage.Size = new System.Drawing.Size(96, 16);
            this.cbxIsShowPage.TabIndex = 59;
            this.cbxIsShowPage.Text = "是否显示分页";
            this.cbxIsShowPage.UseVisualStyleBackColor = true;

            this.lblCaptionFormat.AutoSize = true;
            this.lblCaptionFormat.Location = new System.Drawing.Point(13, 53);
            this.lblCaptionFormat.Name = "lblCaptionFormat";
            this.lblCaptionFormat.Size = new System.Drawing.Size(65, 12);
            this.lblCaptionFormat.TabIndex = 60;
            this.lblCaptionFormat.Text = "标题格式：";

            this.tbxCaptionFormat.Location = new System.Drawing.Point(84, 50);
            this.tbxCaptionFormat.Name = "tbxCaptionFormat";
            this.tbxCaptionFormat.Size = new System.Drawing.Size(271, 21);
            this.tbxCaptionFormat.TabIndex = 61;

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 60;
            this.label1.Text = "上方留白：";

            this.tbxVSpace.Location = new System.Drawing.Point(84, 77);
            this.tbxVSpace.Name = "tbxVSpace";
            this.tbxVSpace.Size = new System.Drawing.Size(81, 21);
            this.tbxVSpace.TabIndex = 61;

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(171, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 60;
            this.label2.Text = "像素";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 154);
            this.Controls.Add(this.tbxVSpace);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbxCaptionFormat);
            this.Controls.Add(this.lblCaptionFormat);
            this.Controls.Add(this.cbxIsShowPage);
            this.Controls.Add(this.cbxIsShowGroup);
            this.Controls.Add(this.cbxIsShowTitle);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ResultEffectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "结果显示效果设置";
            this.Load += new System.EventHandler(this.ResultEffectForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.CheckBox cbxIsShowTitle;
        private System.Windows.Forms.CheckBox cbxIsShowGroup;
        private System.Windows.Forms.CheckBox cbxIsShowPage;
        private System.Windows.Forms.Label lblCaptionFormat;
        private System.Windows.Forms.TextBox tbxCaptionFormat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxVSpace;
        private System.Windows.Forms.Label label2;
    }
}
