namespace Obremex.LuckyDraw
{
    partial class NameBGEffectForm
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
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tbxShowBGAlpha = new System.Windows.Forms.TextBox();
            this.cbxIsShowAlpha = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.btnSelectColor = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.btnApply.Location = new System.Drawing.Point(210, 55);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "保存";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);

            this.btnClose.Location = new System.Drawing.Point(291, 55);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            this.tbxShowBGAlpha.Location = new System.Drawing.Point(191, 9);
            this.tbxShowBGAlpha.Name = "tbxShowBGAlpha";
            this.tbxShowBGAlpha.Size = new System.Drawing.Size(40, 21);
            this.tbxShowBGAlpha.TabIndex = 27;
            this.tbxShowBGAlpha.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.cbxIsShowAlpha.AutoSize = true;
            this.cbxIsShowAlpha.Location = new System.Drawing.Point(12, 12);
            this.cbxIsShowAlpha.Name = "cbxIsShowAlpha";
            this.cbxIsShowAlpha.Size = new System.Drawing.Size(120, 16);
            this.cbxIsShowAlpha.TabIndex = 29;
            this.cbxIsShowAlpha.Text = "是否使用背景透明";
            this.cbxIsShowAlpha.UseVisualStyleBackColor = true;

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(138, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 24;
            this.label2.Text = "透明度：";

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(238, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 24;
            this.label3.Text = "[0-255]";

            this.btnSelectColor.Location = new System.Drawing.Point(291, 7);
            this.btnSelectColor.Name = "btnSelectColor";
            this.btnSelectColor.Size = new System.Drawing.Size(75, 23);
            this.btnSelectColor.TabIndex = 30;
            this.btnSelectColor.Text = "选择颜色";
            this.btnSelectColor.UseVisualStyleBackColor = true;
            this.btnSelectColor.Click += new System.EventHandler(this.btnSelectColor_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 93);
            this.Controls.Add(this.btnSelectColor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tbxShowBGAlpha);
            this.Controls.Add(this.cbxIsShowAlpha);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "NameEffectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "名单效果设置";
            this.Load += new System.EventHandler(this.NameEffectForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox tbxShowBGAlpha;
        private System.Windows.Forms.CheckBox cbxIsShowAlpha;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Button btnSelectColor;
    }
}
