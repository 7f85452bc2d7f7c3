/*
 * Serves as the operator console for the draw running in the main window. Nearly every button and
 * menu item forwards to ParentForm, either as a direct method call or as a named command string
 * passed to DoCmd. Load fills the output-screen list, the volume and the music-pause state, and
 * pause and volume changes are saved back to Global.config. A user close only hides the console.
 * update_button runs on activation and on mouse movement, so the four live-control buttons follow
 * the schema manager's result-display flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Obremex.LuckyDraw.Model;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using Obremex.CommonLib.UI.WinForm;
using Obremex.CommonLib.App;
using Obremex.LuckyDraw.UI;
using Obremex.Framework.Cloud;
using Obremex.CommonLib.Net;
using Obremex.CommonLib.Util;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    public partial class ControllerForm : Form
    {
        /// <summary>
        /// Hides the inherited Form.ParentForm property, so inside this class the name means this
        /// field. Almost every handler dereferences it without a null check, so it must be assigned
        /// before the console is loaded or shown.
        /// </summary>
        public MainForm ParentForm = null;
        public ControllerForm()
        {
            InitializeComponent();
        }





        /// <summary>
        /// Unchecked resumes the music and checked pauses it; either way the state is then stored
        /// as "1" or "0" under MusicPause.
        /// </summary>
        private void cbxMusicPause_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbxMusicPause.Checked)
            {
                Mp3Manager.Instance.Resume();
            }
            else
            {
                Mp3Manager.Instance.Pause();
            }
            Global.config.setValue("MusicPause", cbxMusicPause.Checked ? "1" : "0", true);
        }

        /// <summary>
        /// The TrackBar keeps its default range of 0 to 10, because the designer sets no Minimum or
        /// Maximum. Scroll fires only on user input, so setting Value in Load neither changes the
        /// volume nor writes the config.
        /// </summary>
        private void tbVolume_Scroll(object sender, EventArgs e)
        {
            Mp3Manager.Instance.SetVolume(tbVolume.Value);
            Global.config.setValue("Volume", tbVolume.Value.ToString(), true);
        }


        private void ControllerForm_Load(object sender, EventArgs e)
        {

            // The offline-activation item shows while trial or not registered for "All"; debug
            // mode shows it regardless.
            tsmiOfflineActivate.Visible = Global.IsTrial || !Global.Instance.IsReg("All");
            if (Global.IsDebugMode)
            {
                tsmiOfflineActivate.Visible = true;
            }

            ShowInTaskbar = false;
            // If GetVolume returns a value outside the TrackBar range of 0 to 10, this assignment
            // throws.
            tbVolume.Value = Mp3Manager.Instance.GetVolume();

            List<CommonLib.Model.Dictionary> dicList = new List<CommonLib.Model.Dictionary>();
            // Screens are numbered from 1 in Screen.AllScreens order. A second, primary 1920×1080
            // monitor is listed as number 2 with the primary suffix, and its Value is the device
            // name that SelectedIndexChanged later matches.
            int screenNum = 1;
            foreach (Screen screen in Screen.AllScreens)
            {
                string desp = string.Format("屏幕{0} {1}×{2}{3}", screenNum, screen.Bounds.Width, screen.Bounds.Height, screen.Primary ? "(主屏)" : "");
                dicList.Add(new CommonLib.Model.Dictionary()
                {
                    Name = desp,
                    Value = screen.DeviceName
                });
                screenNum++;
            }
            cbxScreen.DataSource = dicList;
            cbxScreen.ValueMember = "Value";
            cbxScreen.DisplayMember = "Name";

            // Screen.FromPoint returns the nearest screen when the point lies on none, so there is
            // always a device name to preselect.
            string cscreenName = Screen.FromPoint(Location).DeviceName;
            cbxScreen.SelectedValue = cscreenName;
            // With a single monitor, index 0 is forced so the list never shows an empty selection.
            if (cbxScreen.Items.Count == 1)
            {
                cbxScreen.SelectedIndex = 0;
            }
            // The handler is attached only after the data binding and the preselection are done.
            // Those steps raise SelectedIndexChanged themselves and would otherwise send
            // SwitchScreen while the form loads.
            cbxScreen.SelectedIndexChanged += new EventHandler(cbxScreen_SelectedIndexChanged);

            // Setting Checked to true raises CheckedChanged, which pauses playback and rewrites
            // the same value. A stored "0" leaves Checked unchanged, so no event fires.
            cbxMusicPause.Checked = Global.config.getValue("MusicPause") == "1";

            setTitle();
        }

        /// <summary>
        /// Called at load and again after offline activation. The OEM branch takes the product name
        /// from OEMManager and hides five menu items; the other branch adds the build version.
        /// </summary>
        public void setTitle()
        {
            string desp = "";
            if (Global.IsTrial)
            {
                desp += "(试用版名单限制开通后不限)";
            }
            else
            {
                desp += "（已注册）";
            }
            if (OEMManager.Instance.isOEM)
            {
                this.Text = string.Format("{0}控制台 - {1} {2}",
                    OEMManager.Instance.ProductName,
                    Application.ProductVersion,
                    desp);
                tsmiBuy.Visible = false;
                tsmiWebsite.Visible = false;
                tsmiHelp.Visible = false;
                tsmiMember.Visible = false;
                tsmiCheckUpdate.Visible = false;
            }
            else
            {
                this.Text = String.Format("{0}控制台 - V{1} {2} {3}", Application.ProductName, Application.ProductVersion, desp, Global.Instance.BuildVersion);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {

        }

        private void btnLuckySetting_Click(object sender, EventArgs e)
        {
            ParentForm.ShowSettingForm();
        }

        private void btnBegin_Click(object sender, EventArgs e)
        {
        }

        private void btnNameList_Click(object sender, EventArgs e)
        {

        }

        private void pbxShutDown_MouseHover(object sender, EventArgs e)
        {
        }

        private void pbxShutDown_MouseLeave(object sender, EventArgs e)
        {
        }

        private void pbxShutDown_Click(object sender, EventArgs e)
        {
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            ParentForm.Restart();
        }


        /// <summary>
        /// Every click writes a new file named from DateTime.Now.Ticks, so earlier exports are
        /// kept. ResultFolder is joined with no separator, so its value must already end with one.
        /// </summary>
        private void btnViewResult_Click(object sender, EventArgs e)
        {

            List<Obremex.LuckyDraw.Model.Log> logs = Obremex.LuckyDraw.BLL.Log.query(LogType.Result);
            if (logs.Count == 0)
            {
                MessageBox.Show("尚未生成结果");
                return;
            }

            string resultFilename = String.Format("{0}log_{1}.txt", Global.Instance.ResultFolder, DateTime.Now.Ticks.ToString());
            string content = "";
            foreach (Obremex.LuckyDraw.Model.Log log in logs)
            {
                // Each log entry becomes one CRLF-terminated line, with a 24-hour timestamp before
                // the message.
                content += string.Format("{0} {1}\r\n", log.Time.ToString("yyyy-MM-dd HH:mm:ss"), log.Message);

            }
            if (!CommonLib.IO.File.WriteFileContent(resultFilename, content))
            {
                MessageBox.Show("文件无法写入，请尝试以管理员身份运行");
                return;
            }
            // The file is opened through the parent's OpenUrl only once a successful write is
            // confirmed by its existence.
            if (System.IO.File.Exists(resultFilename))
            {
                ParentForm.OpenUrl(resultFilename);
            }
            else
            {
                MessageBox.Show("摇号结果尚未生成");
            }
        }



        private void btnAddLucky_Click(object sender, EventArgs e)
        {
            ParentForm.add_lucky();
        }

        private void ControllerForm_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only a user close is cancelled: the console hides and focus returns to the main form, so
        /// the same instance can be shown again. Other close reasons, such as application exit, go
        /// ahead and dispose it.
        /// </summary>
        private void ControllerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                ParentForm.Activate();
                Hide();
                e.Cancel = true;
            }



        }

        private void cbxScreen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This guard covers the moment before any item is bound.
            if (cbxScreen.SelectedValue == null)
            {
                return;
            }

            // The stored device name is matched against the monitors present now. If that monitor
            // has been unplugged since load, nothing is sent.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.DeviceName == cbxScreen.SelectedValue.ToString())
                {
                    ParentForm.DoCmd("SwitchScreen", screen);
                    return;
                }
            }
        }

        private void tsmiActivate_Click(object sender, EventArgs e)
        {
        }

        private void tsmiWebsite_Click(object sender, EventArgs e)
        {
            
            ParentForm.OpenUrl(Global.Instance.OfficalSiteUrl);
        }


        private void tsmiOpenAppFolder_Click(object sender, EventArgs e)
        {
            ParentForm.OpenUrl(Application.StartupPath);
        }

        private void tsmiModifyPassword_Click(object sender, EventArgs e)
        {
            // The using block disposes the modal dialog once it closes.
            using (UserModifyPasswordFormV1 f = new UserModifyPasswordFormV1())
            {
                f.ShowDialog();
            }
        }

        private void tsmiLogin_Click(object sender, EventArgs e)
        {
            ParentForm.UserLogin();
        }

        private void tsmiHelp_Click(object sender, EventArgs e)
        {

        }

        private void tsmiBuy_Click(object sender, EventArgs e)
        {
        }

        private void tsmiCheckUpdate_Click(object sender, EventArgs e)
        {
            // Without a reachable official site, no version request is made.
            if (!Global.Instance.OfficalSiteIsOK)
            {
                MessageBox.Show("请检测网络，能在IE浏览器中打开官网后，退出软件重新登录");
                return;
            }


            CheckVersion(true);
        }

        /// <summary>
        /// Fetches the server page with a 2000 ms timeout and takes the text between the version
        /// tags. An empty result ends the check silently.
        /// </summary>
        private void CheckVersion(bool isTip = false)
        {
            //取服务端开放的版本信息

            string serverVersionUrl = Global.Instance.OfficalSiteUrl + "/_ad/SydaBex.LotteryNumber.newversion.htm";
            PIWebRequest wr = new PIWebRequest();
            wr.Timeout = 2000;
            string resp = wr.getStringData(serverVersionUrl, null, "utf-8", 1, true);
            string serverVersion = StringHelper.getBlockContent(resp, "<version>", "</version>");
            string currentVersion = Application.ProductVersion;
            if (string.IsNullOrEmpty(serverVersion))
            {
                return;
            }
            string[] serverVerArr = serverVersion.Split('.');
            string[] currentVerArr = currentVersion.Split('.');
            if (serverVerArr.Length == 3 && currentVerArr.Length == 3)
            {
                int currentVer1 = 0;
                if (!int.TryParse(currentVerArr[0], out currentVer1))
                {
                    return;
                }
                int currentVer2 = 0;
                if (!int.TryParse(currentVerArr[1], out currentVer2))
                {
                    return;
                }
                int currentVer3 = 0;
                if (!int.TryParse(currentVerArr[2], out currentVer3))
                {
                    return;
                }


                int serverVer1 = 0;
                if (!int.TryParse(serverVerArr[0], out serverVer1))
                {
                    return;
                }
                int serverVer2 = 0;
                if (!int.TryParse(serverVerArr[1], out serverVer2))
                {
                    return;
                }
                int serverVer3 = 0;
                if (!int.TryParse(serverVerArr[2], out serverVer3))
                {
                    return;
                }

                bool isUpdate = false;
                // Components are compared as integers from the major part down. Server 2.10.0
                // against current 2.9.5 is equal at 2, then 10 > 9, so an update is offered, where
                // a string comparison would have said otherwise.
                if (serverVer1 > currentVer1)
                {
                    isUpdate = true;
                }
                else if (serverVer1 == currentVer1)
                {
                    if (serverVer2 > currentVer2)
                    {
                        isUpdate = true;
                    }
                    else if (serverVer2 == currentVer2)
                    {

                        if (serverVer3 > currentVer3)
                        {
                            isUpdate = true;
                        }
                    }
                }

                if (isUpdate)
                {

                    //发现新版
                    if (isTip && MessageBox.Show("已发现新版，是否立即更新？", "", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        LiveUpdate();
                    }
                }
                else
                {
                    // This runs for every non-newer result, whether or not isTip is set.
                    MessageBox.Show("已是最新");
                }

            }

        }

        /// <summary>
        /// No update runs here. The method sets a flag on the parent form and closes it, so the
        /// parent's closing hands the user to the new version on the official site.
        /// </summary>
        private void LiveUpdate()
        {
            ParentForm.isLaunchUpdate = true;
            ParentForm.Close();

        }




        private void btnCancelMan_Click(object sender, EventArgs e)
        {
            ParentForm.CancelMan();
        }

        private void btnAppendMan_Click(object sender, EventArgs e)
        {

            // AppendMan reports success as a bool. Close then goes through
            // ControllerForm_FormClosing as a user close, so the console is hidden rather than
            // disposed.
            if (ParentForm.AppendMan())
            {
                this.Close();
            };
        }

        /// <summary>
        /// KeyPreview is on, so keys reach here even while a child control has focus. KeyEvent is
        /// public so other forms can route keys the same way.
        /// </summary>
        private void ControllerForm_KeyDown(object sender, KeyEventArgs e)
        {
            KeyEvent(e);
        }
        public void KeyEvent(KeyEventArgs e)
        {
            ParentForm.KeyEvent(e);
        }

        private void btnRemoveLucky_Click(object sender, EventArgs e)
        {
            ParentForm.RemoveLucky();
        }

        /// <summary>
        /// On OK, IsTrial is cleared before setTitle runs, so the title switches to the registered
        /// wording.
        /// </summary>
        private void tsmiOfflineActivate_Click(object sender, EventArgs e)
        {
            Obremex.CommonLib.UI.WinForm.URegisteForm f = new CommonLib.UI.WinForm.URegisteForm() { ProductCode = Global.ProductCode };
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tsmiOfflineActivate.Visible = Global.IsTrial || !Global.Instance.IsReg("All");
                Obremex.CommonLib.App.Global.IsTrial = false;
                setTitle();
            }
        }

        private void btnExportResult_Click(object sender, EventArgs e)
        {
            // The point is relative to the button, so the export menu opens just past its right
            // edge, level with its top.
            contextMenuStripExport.Show(btnExportResult, new Point(btnExportResult.Width + 1, 0));
        }

        private void tsmiBak_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("该操作将转移所有数据到选择的U盘或目录，此操作可能需要花费几分钟的时间，需耐心等待。\r\n\r\n确定要继续吗？", "", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {

                // The backup lands in a new subfolder of the chosen path, stamped with the date
                // and time to the second, and the whole startup folder is copied into it.
                string backupFolder = string.Format("{0}\\天喜摇号_{1}", fbd.SelectedPath, DateTime.Now.ToString("yyyyMMdd HHmmss"));

                // The copy runs on the UI thread, so the console stops responding until it
                // finishes.
                Folder.Copy(Application.StartupPath, backupFolder);
                MessageBox.Show("备份已成功。您可以将该备份目录复制到其他电脑，打开软件，重新激活即可使用。");


            }
        }

        /// <summary>
        /// Opens the bundled tutorial document only when the file exists next to the executable;
        /// otherwise nothing happens.
        /// </summary>
        private void worToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string tutorialPath = string.Format("{0}\\使用教程.doc", Application.StartupPath);
            if (System.IO.File.Exists(tutorialPath))
            {
                Process.Start(tutorialPath);
            }
        }

        private void tsmiOnlineHelp_Click(object sender, EventArgs e)
        {
            
            ParentForm.OpenUrl(string.Format("http://{0}/LuckyDraw-help.htm", Global.OfficalDomain));
        }

        private void btnShowCurrentLuckyResult_Click(object sender, EventArgs e)
        {
        }

        private void menuStrip1_MenuActivate(object sender, EventArgs e)
        {
            // This is re-evaluated each time the menu bar activates, so the login item disappears
            // once the trial flag clears.
            tsmiLogin.Visible = Global.IsTrial ;
        }

        private void tsmiTaobaoBuy_Click(object sender, EventArgs e)
        {
            ParentForm.OpenUrl("https://store.example/");
        }

        private void tsmiWebBuy_Click(object sender, EventArgs e)
        {

            // Like the other DoCmd calls below, this only works if the command name matches a name
            // that MainForm.DoCmd recognises.
            ParentForm.DoCmd("Buy", null);
        }



        private void groupBox3_Enter(object sender, EventArgs e)
        {

        }

        private void tsmiMemberCenter_Click(object sender, EventArgs e)
        {
            ParentForm.OpenUrl(string.Format("http://{0}/member/", Global.OfficalDomain));
        }

        /// <summary>
        /// The schema manager's flag can change while the console is open. Refreshing on activation
        /// and on mouse movement keeps the buttons current without any change notification.
        /// </summary>
        private void ControllerForm_Activated(object sender, EventArgs e)
        {
            update_button();
        }

        private void ControllerForm_Shown(object sender, EventArgs e)
        {

        }

        private void ControllerForm_StyleChanged(object sender, EventArgs e)
        {

        }

        private void ControllerForm_MouseMove(object sender, MouseEventArgs e)
        {
            update_button();
        }

        private void update_button()
        {
            // Add, give up, fill-in and void are all disabled while results are shown, and all
            // re-enabled once they are not.
            btnAddLucky.Enabled = !Global.schemaManager.IsShowResult;
            btnRemoveLucky.Enabled = !Global.schemaManager.IsShowResult;
            btnAppendMan.Enabled = !Global.schemaManager.IsShowResult;
            btnCancelMan.Enabled = !Global.schemaManager.IsShowResult;
        }

        private void tsmiExportTxt_Click(object sender, EventArgs e)
        {
            // Both export items differ only in the format string; the second argument is true for
            // each.
            ParentForm.ExportResult("txt", true);
        }

        private void tsmiExportExcel_Click(object sender, EventArgs e)
        {
            ParentForm.ExportResult("excel", true);
        }

        private void btnSetPassword_Click(object sender, EventArgs e)
        {

            using (ModifyPasswordForm modifyPasswordForm = new ModifyPasswordForm())
            {
                // The password is stored only when the dialog returns OK; cancelling leaves the
                // old setting.
                if (modifyPasswordForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Global.config.setValue("SettingPassword", modifyPasswordForm.Password, false);
                    MessageBox.Show("密码设置成功");
                }
            }
        }

        private void tsmiViewLog_Click(object sender, EventArgs e)
        {
            // Looks only for today's log, named by yyyyMMdd under the log folder, and does nothing
            // if that file is absent.
            string filename = string.Format("{0}\\log\\{1}.log", Application.StartupPath, DateTime.Now.ToString("yyyyMMdd"));
            if (System.IO.File.Exists(filename))
            {
                ParentForm.OpenUrl(filename);
            }

        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
        }

        private void 设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void tsmiSystemSetting_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("SystemSetting", null);
        }

        private void tsmiNameManager_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("NameManage", null);
        }

        private void tsmiSetting_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("Setting", null);
        }

        private void tsmiDesignMode_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("DesignMode", null);
        }

        private void tsmiPrint_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("Print", null);
        }

        private void btnPlayBanJiang_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("BanJiang", null);
        }

        private void tsmiViewLicenseInfo_Click(object sender, EventArgs e)
        {
            using (LicenseInfoForm licenseInfoForm = new LicenseInfoForm())
            {
                licenseInfoForm.ShowDialog();
            }
        }

        private void menuStrip1_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every repaint of the menu bar, so the license-info item shows only when not
            // in trial.
            tsmiViewLicenseInfo.Visible = !Global.IsTrial;
        }

        private void btnNewResultScreen_Click(object sender, EventArgs e)
        {
            // Each click opens another scroll window. Owner keeps it above the console and closes
            // it with the console, and LoadData fills it before it is shown.
            ResultScrollForm f = new ResultScrollForm(ParentForm) { Owner = this };
            f.LoadData();
            f.Show();
        }

        private void tsmiTableDesign_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("TableDesign", null);
        }

        private void tsmiAutoLayout_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("AutoLayout", null);
        }
    }
}
