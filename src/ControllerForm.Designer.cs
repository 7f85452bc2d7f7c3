namespace Obremex.LuckyDraw {
	partial class ControllerForm {
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		System.ComponentModel.IContainer components;
        
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.cbxMusicPause = new System.Windows.Forms.CheckBox();
            this.tbVolume = new System.Windows.Forms.TrackBar();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnViewResult = new System.Windows.Forms.Button();
            this.btnAddLucky = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnNewResultScreen = new System.Windows.Forms.Button();
            this.cbxScreen = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRemoveLucky = new System.Windows.Forms.Button();
            this.btnAppendMan = new System.Windows.Forms.Button();
            this.btnCancelMan = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnPlayBanJiang = new System.Windows.Forms.Button();
            this.btnSetPassword = new System.Windows.Forms.Button();
            this.btnExportResult = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsmiMember = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiModifyPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMemberCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNameManager = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDesignMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSystemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBuy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWebBuy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOnlineHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiViewLicenseInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.更多ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenAppFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiViewLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWebsite = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCheckUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOfflineActivate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBak = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripExport = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiExportTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTableDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAutoLayout = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.tbVolume)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStripExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxMusicPause
            // 
            this.cbxMusicPause.AutoSize = true;
            this.cbxMusicPause.Location = new System.Drawing.Point(13, 22);
            this.cbxMusicPause.Name = "cbxMusicPause";
            this.cbxMusicPause.Size = new System.Drawing.Size(72, 16);
            this.cbxMusicPause.TabIndex = 0;
            this.cbxMusicPause.Text = "音乐暂停";
            this.cbxMusicPause.UseVisualStyleBackColor = true;
            this.cbxMusicPause.CheckedChanged += new System.EventHandler(this.cbxMusicPause_CheckedChanged);
            // 
            // tbVolume
            // 
            this.tbVolume.Location = new System.Drawing.Point(88, 20);
            this.tbVolume.Name = "tbVolume";
            this.tbVolume.Size = new System.Drawing.Size(160, 45);
            this.tbVolume.TabIndex = 1;
            this.tbVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbVolume.Scroll += new System.EventHandler(this.tbVolume_Scroll);
            // 
            // btnRestart
            // 
            this.btnRestart.Location = new System.Drawing.Point(155, 83);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(68, 23);
            this.btnRestart.TabIndex = 2;
            this.btnRestart.Text = "重置摇号";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnViewResult
            // 
            this.btnViewResult.Location = new System.Drawing.Point(15, 25);
            this.btnViewResult.Name = "btnViewResult";
            this.btnViewResult.Size = new System.Drawing.Size(87, 23);
            this.btnViewResult.TabIndex = 2;
            this.btnViewResult.Text = "查看摇号日志";
            this.btnViewResult.UseVisualStyleBackColor = true;
            this.btnViewResult.Click += new System.EventHandler(this.btnViewResult_Click);
            // 
            // btnAddLucky
            // 
            this.btnAddLucky.Location = new System.Drawing.Point(12, 83);
            this.btnAddLucky.Name = "btnAddLucky";
            this.btnAddLucky.Size = new System.Drawing.Size(41, 23);
            this.btnAddLucky.TabIndex = 2;
            this.btnAddLucky.Text = "追加";
            this.btnAddLucky.UseVisualStyleBackColor = true;
            this.btnAddLucky.Click += new System.EventHandler(this.btnAddLucky_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnNewResultScreen);
            this.groupBox1.Controls.Add(this.cbxScreen);
            this.groupBox1.Controls.Add(this.btnAddLucky);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbxMusicPause);
            this.groupBox1.Controls.Add(this.tbVolume);
            this.groupBox1.Controls.Add(this.btnRemoveLucky);
            this.groupBox1.Controls.Add(this.btnAppendMan);
            this.groupBox1.Controls.Add(this.btnRestart);
            this.groupBox1.Controls.Add(this.btnCancelMan);
            this.groupBox1.Location = new System.Drawing.Point(12, 28);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(374, 116);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "现场控制";
            // 
            // btnNewResultScreen
            // 
            this.btnNewResultScreen.Location = new System.Drawing.Point(254, 19);
            this.btnNewResultScreen.Name = "btnNewResultScreen";
            this.btnNewResultScreen.Size = new System.Drawing.Size(104, 23);
            this.btnNewResultScreen.TabIndex = 5;
            this.btnNewResultScreen.Text = "创建结果滚动屏";
            this.btnNewResultScreen.UseVisualStyleBackColor = true;
            this.btnNewResultScreen.Click += new System.EventHandler(this.btnNewResultScreen_Click);
            // 
            // cbxScreen
            // 
            this.cbxScreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxScreen.FormattingEnabled = true;
            this.cbxScreen.Location = new System.Drawing.Point(97, 51);
            this.cbxScreen.Name = "cbxScreen";
            this.cbxScreen.Size = new System.Drawing.Size(261, 20);
            this.cbxScreen.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "屏幕输出至：";
            // 
            // btnRemoveLucky
            // 
            this.btnRemoveLucky.Location = new System.Drawing.Point(78, 83);
            this.btnRemoveLucky.Name = "btnRemoveLucky";
            this.btnRemoveLucky.Size = new System.Drawing.Size(41, 23);
            this.btnRemoveLucky.TabIndex = 2;
            this.btnRemoveLucky.Text = "放弃";
            this.btnRemoveLucky.UseVisualStyleBackColor = true;
            this.btnRemoveLucky.Click += new System.EventHandler(this.btnRemoveLucky_Click);
            // 
            // btnAppendMan
            // 
            this.btnAppendMan.Location = new System.Drawing.Point(317, 83);
            this.btnAppendMan.Name = "btnAppendMan";
            this.btnAppendMan.Size = new System.Drawing.Size(41, 23);
            this.btnAppendMan.TabIndex = 2;
            this.btnAppendMan.Text = "补缺";
            this.btnAppendMan.UseVisualStyleBackColor = true;
            this.btnAppendMan.Click += new System.EventHandler(this.btnAppendMan_Click);
            // 
            // btnCancelMan
            // 
            this.btnCancelMan.Location = new System.Drawing.Point(250, 83);
            this.btnCancelMan.Name = "btnCancelMan";
            this.btnCancelMan.Size = new System.Drawing.Size(41, 23);
            this.btnCancelMan.TabIndex = 2;
            this.btnCancelMan.Text = "作废";
            this.btnCancelMan.UseVisualStyleBackColor = true;
            this.btnCancelMan.Click += new System.EventHandler(this.btnCancelMan_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnPlayBanJiang);
            this.groupBox3.Controls.Add(this.btnSetPassword);
            this.groupBox3.Controls.Add(this.btnExportResult);
            this.groupBox3.Controls.Add(this.btnViewResult);
            this.groupBox3.Location = new System.Drawing.Point(12, 150);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(374, 58);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "其他";
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            // 
            // btnPlayBanJiang
            // 
            this.btnPlayBanJiang.Location = new System.Drawing.Point(114, 25);
            this.btnPlayBanJiang.Name = "btnPlayBanJiang";
            this.btnPlayBanJiang.Size = new System.Drawing.Size(85, 23);
            this.btnPlayBanJiang.TabIndex = 3;
            this.btnPlayBanJiang.Text = "播放摇中音乐";
            this.btnPlayBanJiang.UseVisualStyleBackColor = true;
            this.btnPlayBanJiang.Click += new System.EventHandler(this.btnPlayBanJiang_Click);
            // 
            // btnSetPassword
            // 
            this.btnSetPassword.Location = new System.Drawing.Point(213, 25);
            this.btnSetPassword.Name = "btnSetPassword";
            this.btnSetPassword.Size = new System.Drawing.Size(68, 23);
            this.btnSetPassword.TabIndex = 3;
            this.btnSetPassword.Text = "设置密码";
            this.btnSetPassword.UseVisualStyleBackColor = true;
            this.btnSetPassword.Click += new System.EventHandler(this.btnSetPassword_Click);
            // 
            // btnExportResult
            // 
            this.btnExportResult.Location = new System.Drawing.Point(293, 25);
            this.btnExportResult.Name = "btnExportResult";
            this.btnExportResult.Size = new System.Drawing.Size(65, 23);
            this.btnExportResult.TabIndex = 2;
            this.btnExportResult.Text = "摇号结果";
            this.btnExportResult.UseVisualStyleBackColor = true;
            this.btnExportResult.Click += new System.EventHandler(this.btnExportResult_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMember,
            this.设置ToolStripMenuItem,
            this.tsmiBuy,
            this.tsmiHelp,
            this.tsmiViewLicenseInfo,
            this.更多ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(399, 25);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.MenuActivate += new System.EventHandler(this.menuStrip1_MenuActivate);
            this.menuStrip1.Paint += new System.Windows.Forms.PaintEventHandler(this.menuStrip1_Paint);
            // 
            // tsmiMember
            // 
            this.tsmiMember.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLogin,
            this.tsmiModifyPassword,
            this.tsmiMemberCenter});
            this.tsmiMember.Name = "tsmiMember";
            this.tsmiMember.Size = new System.Drawing.Size(68, 21);
            this.tsmiMember.Text = "会员功能";
            // 
            // tsmiLogin
            // 
            this.tsmiLogin.Name = "tsmiLogin";
            this.tsmiLogin.Size = new System.Drawing.Size(129, 22);
            this.tsmiLogin.Text = "登录/注册";
            this.tsmiLogin.Click += new System.EventHandler(this.tsmiLogin_Click);
            // 
            // tsmiModifyPassword
            // 
            this.tsmiModifyPassword.Name = "tsmiModifyPassword";
            this.tsmiModifyPassword.Size = new System.Drawing.Size(129, 22);
            this.tsmiModifyPassword.Text = "修改密码";
            this.tsmiModifyPassword.Click += new System.EventHandler(this.tsmiModifyPassword_Click);
            // 
            // tsmiMemberCenter
            // 
            this.tsmiMemberCenter.Name = "tsmiMemberCenter";
            this.tsmiMemberCenter.Size = new System.Drawing.Size(129, 22);
            this.tsmiMemberCenter.Text = "会员中心";
            this.tsmiMemberCenter.ToolTipText = "查看授权等信息";
            this.tsmiMemberCenter.Click += new System.EventHandler(this.tsmiMemberCenter_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNameManager,
            this.tsmiSetting,
            this.tsmiTableDesign,
            this.tsmiDesignMode,
            this.tsmiAutoLayout,
            this.toolStripSeparator1,
            this.tsmiSystemSetting});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.设置ToolStripMenuItem.Text = "设置";
            // 
            // tsmiNameManager
            // 
            this.tsmiNameManager.Name = "tsmiNameManager";
            this.tsmiNameManager.Size = new System.Drawing.Size(180, 22);
            this.tsmiNameManager.Text = "名单管理";
            this.tsmiNameManager.Click += new System.EventHandler(this.tsmiNameManager_Click);
            // 
            // tsmiSetting
            // 
            this.tsmiSetting.Name = "tsmiSetting";
            this.tsmiSetting.Size = new System.Drawing.Size(180, 22);
            this.tsmiSetting.Text = "摇号方案";
            this.tsmiSetting.Click += new System.EventHandler(this.tsmiSetting_Click);
            // 
            // tsmiDesignMode
            // 
            this.tsmiDesignMode.Name = "tsmiDesignMode";
            this.tsmiDesignMode.Size = new System.Drawing.Size(180, 22);
            this.tsmiDesignMode.Text = "可视化编辑";
            this.tsmiDesignMode.Click += new System.EventHandler(this.tsmiDesignMode_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiSystemSetting
            // 
            this.tsmiSystemSetting.Name = "tsmiSystemSetting";
            this.tsmiSystemSetting.Size = new System.Drawing.Size(180, 22);
            this.tsmiSystemSetting.Text = "系统设置";
            this.tsmiSystemSetting.Click += new System.EventHandler(this.tsmiSystemSetting_Click);
            // 
            // tsmiBuy
            // 
            this.tsmiBuy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiWebBuy});
            this.tsmiBuy.Name = "tsmiBuy";
            this.tsmiBuy.Size = new System.Drawing.Size(44, 21);
            this.tsmiBuy.Text = "购买";
            this.tsmiBuy.Click += new System.EventHandler(this.tsmiBuy_Click);
            // 
            // tsmiWebBuy
            // 
            this.tsmiWebBuy.Name = "tsmiWebBuy";
            this.tsmiWebBuy.Size = new System.Drawing.Size(220, 22);
            this.tsmiWebBuy.Text = "官网自助（支付宝、微信）";
            this.tsmiWebBuy.Click += new System.EventHandler(this.tsmiWebBuy_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOnlineHelp});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(44, 21);
            this.tsmiHelp.Text = "教程";
            this.tsmiHelp.Click += new System.EventHandler(this.tsmiHelp_Click);
            // 
            // tsmiOnlineHelp
            // 
            this.tsmiOnlineHelp.Name = "tsmiOnlineHelp";
            this.tsmiOnlineHelp.Size = new System.Drawing.Size(148, 22);
            this.tsmiOnlineHelp.Text = "官网在线教程";
            this.tsmiOnlineHelp.Click += new System.EventHandler(this.tsmiOnlineHelp_Click);
            // 
            // tsmiViewLicenseInfo
            // 
            this.tsmiViewLicenseInfo.Name = "tsmiViewLicenseInfo";
            this.tsmiViewLicenseInfo.Size = new System.Drawing.Size(68, 21);
            this.tsmiViewLicenseInfo.Text = "授权信息";
            this.tsmiViewLicenseInfo.Click += new System.EventHandler(this.tsmiViewLicenseInfo_Click);
            // 
            // 更多ToolStripMenuItem
            // 
            this.更多ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenAppFolder,
            this.tsmiViewLog,
            this.tsmiWebsite,
            this.tsmiCheckUpdate,
            this.tsmiOfflineActivate,
            this.tsmiBak});
            this.更多ToolStripMenuItem.Name = "更多ToolStripMenuItem";
            this.更多ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.更多ToolStripMenuItem.Text = "更多";
            // 
            // tsmiOpenAppFolder
            // 
            this.tsmiOpenAppFolder.Name = "tsmiOpenAppFolder";
            this.tsmiOpenAppFolder.Size = new System.Drawing.Size(157, 22);
            this.tsmiOpenAppFolder.Text = "打开程序目录";
            this.tsmiOpenAppFolder.Click += new System.EventHandler(this.tsmiOpenAppFolder_Click);
            // 
            // tsmiViewLog
            // 
            this.tsmiViewLog.Name = "tsmiViewLog";
            this.tsmiViewLog.Size = new System.Drawing.Size(157, 22);
            this.tsmiViewLog.Text = "查看日志";
            this.tsmiViewLog.Click += new System.EventHandler(this.tsmiViewLog_Click);
            // 
            // tsmiWebsite
            // 
            this.tsmiWebsite.Name = "tsmiWebsite";
            this.tsmiWebsite.Size = new System.Drawing.Size(157, 22);
            this.tsmiWebsite.Text = "官方网站";
            this.tsmiWebsite.Click += new System.EventHandler(this.tsmiWebsite_Click);
            // 
            // tsmiCheckUpdate
            // 
            this.tsmiCheckUpdate.Name = "tsmiCheckUpdate";
            this.tsmiCheckUpdate.Size = new System.Drawing.Size(157, 22);
            this.tsmiCheckUpdate.Text = "检查更新";
            this.tsmiCheckUpdate.Click += new System.EventHandler(this.tsmiCheckUpdate_Click);
            // 
            // tsmiOfflineActivate
            // 
            this.tsmiOfflineActivate.Name = "tsmiOfflineActivate";
            this.tsmiOfflineActivate.Size = new System.Drawing.Size(157, 22);
            this.tsmiOfflineActivate.Text = "U盘激活";
            this.tsmiOfflineActivate.Visible = false;
            this.tsmiOfflineActivate.Click += new System.EventHandler(this.tsmiOfflineActivate_Click);
            // 
            // tsmiBak
            // 
            this.tsmiBak.Name = "tsmiBak";
            this.tsmiBak.Size = new System.Drawing.Size(157, 22);
            this.tsmiBak.Text = "复制软件到U盘";
            this.tsmiBak.ToolTipText = "转移所有数据到新电脑";
            this.tsmiBak.Click += new System.EventHandler(this.tsmiBak_Click);
            // 
            // contextMenuStripExport
            // 
            this.contextMenuStripExport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExportTxt,
            this.tsmiExportExcel,
            this.tsmiPrint});
            this.contextMenuStripExport.Name = "contextMenuStripExport";
            this.contextMenuStripExport.ShowImageMargin = false;
            this.contextMenuStripExport.Size = new System.Drawing.Size(141, 70);
            // 
            // tsmiExportTxt
            // 
            this.tsmiExportTxt.Name = "tsmiExportTxt";
            this.tsmiExportTxt.Size = new System.Drawing.Size(140, 22);
            this.tsmiExportTxt.Text = "导出成Txt格式";
            this.tsmiExportTxt.Click += new System.EventHandler(this.tsmiExportTxt_Click);
            // 
            // tsmiExportExcel
            // 
            this.tsmiExportExcel.Name = "tsmiExportExcel";
            this.tsmiExportExcel.Size = new System.Drawing.Size(140, 22);
            this.tsmiExportExcel.Text = "导出成Excel格式";
            this.tsmiExportExcel.Click += new System.EventHandler(this.tsmiExportExcel_Click);
            // 
            // tsmiPrint
            // 
            this.tsmiPrint.Name = "tsmiPrint";
            this.tsmiPrint.Size = new System.Drawing.Size(140, 22);
            this.tsmiPrint.Text = "打印";
            this.tsmiPrint.Click += new System.EventHandler(this.tsmiPrint_Click);
            // 
            // tsmiTableDesign
            // 
            this.tsmiTableDesign.Name = "tsmiTableDesign";
            this.tsmiTableDesign.Size = new System.Drawing.Size(180, 22);
            this.tsmiTableDesign.Text = "表格设计";
            this.tsmiTableDesign.Click += new System.EventHandler(this.tsmiTableDesign_Click);
            // 
            // tsmiAutoLayout
            // 
            this.tsmiAutoLayout.Name = "tsmiAutoLayout";
            this.tsmiAutoLayout.Size = new System.Drawing.Size(180, 22);
            this.tsmiAutoLayout.Text = "自动布局";
            this.tsmiAutoLayout.Click += new System.EventHandler(this.tsmiAutoLayout_Click);
            // 
            // ControllerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 217);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ControllerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "摇号控制台（按Ctrl+Q可调出控制台）";
            this.Activated += new System.EventHandler(this.ControllerForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ControllerForm_FormClosing);
            this.Load += new System.EventHandler(this.ControllerForm_Load);
            this.Shown += new System.EventHandler(this.ControllerForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControllerForm_KeyDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ControllerForm_MouseMove);
            this.Resize += new System.EventHandler(this.ControllerForm_Resize);
            this.StyleChanged += new System.EventHandler(this.ControllerForm_StyleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.tbVolume)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStripExport.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.CheckBox cbxMusicPause;
        private System.Windows.Forms.TrackBar tbVolume;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btnViewResult;
        private System.Windows.Forms.Button btnAddLucky;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiBuy;
        private System.Windows.Forms.ToolStripMenuItem 更多ToolStripMenuItem;
        private System.Windows.Forms.ComboBox cbxScreen;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem tsmiMember;
        private System.Windows.Forms.ToolStripMenuItem tsmiLogin;
        private System.Windows.Forms.ToolStripMenuItem tsmiModifyPassword;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenAppFolder;
        private System.Windows.Forms.ToolStripMenuItem tsmiWebsite;
        private System.Windows.Forms.ToolStripMenuItem tsmiCheckUpdate;
        private System.Windows.Forms.Button btnCancelMan;
        private System.Windows.Forms.Button btnAppendMan;
        private System.Windows.Forms.Button btnRemoveLucky;
        private System.Windows.Forms.Button btnExportResult;
        private System.Windows.Forms.ToolStripMenuItem tsmiBak;
        private System.Windows.Forms.ToolStripMenuItem tsmiOnlineHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiWebBuy;
        private System.Windows.Forms.ToolStripMenuItem tsmiMemberCenter;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripExport;
        private System.Windows.Forms.ToolStripMenuItem tsmiExportTxt;
        private System.Windows.Forms.ToolStripMenuItem tsmiExportExcel;
        private System.Windows.Forms.Button btnSetPassword;
        private System.Windows.Forms.ToolStripMenuItem tsmiViewLog;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiDesignMode;
        private System.Windows.Forms.ToolStripMenuItem tsmiSystemSetting;
        private System.Windows.Forms.ToolStripMenuItem tsmiNameManager;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiPrint;
        private System.Windows.Forms.Button btnPlayBanJiang;
        private System.Windows.Forms.ToolStripMenuItem tsmiOfflineActivate;
        private System.Windows.Forms.ToolStripMenuItem tsmiViewLicenseInfo;
        private System.Windows.Forms.Button btnNewResultScreen;
        private System.Windows.Forms.ToolStripMenuItem tsmiTableDesign;
        private System.Windows.Forms.ToolStripMenuItem tsmiAutoLayout;
    }
}
