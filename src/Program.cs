/*
 * Starts the lucky-draw application by bringing up audio, connecting and migrating the database,
 * loading configuration and OEM settings, and checking that the program folder is writable and the
 * taskbar sits at the bottom. It then decides between trial and registered mode and shows the main
 * form. Most failures show a message box and end Main early, but audio and write-permission
 * failures let the user choose to continue. The licence branch depends on Global.LicenseType and
 * on whether the user service initialised, and a trial outcome clears the "reg" settings group.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obremex.CommonLib.App;
using Obremex.Framework.Cloud;
using Un4seen.Bass;
using Obremex.LuckyDraw.BLL;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Device -1 selects the default output at 44100 Hz; because of the short-circuiting
            // &&, the prompt appears only when initialisation fails.
            if (!Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, IntPtr.Zero)
                && MessageBox.Show("音频系统启动失败，仍要继续运行吗？", "", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            if (!DBController.connect_db("app"))
            {
                MessageBox.Show("数据库连接失败");
                return;
            }
            // The schema update runs on the connection opened by connect_db, so it has to come
            // after a successful connect.
            DBController.update_schema();

            Global.config.loadConfig();

            Global.OfficalDomain = "cn.lottery-vendor.example";
            Global.IsTrial = true;

            // The site is treated as reachable until User.Instance.Init reports otherwise further
            // down.
            Global.Instance.OfficalSiteIsOK = true;
            Global.ProductCode = "SydaBex.LotterNumber";


            Global.Init();
            OEMManager.Instance.init();
            var isoem = OEMManager.Instance.isOEM;

            Obremex.CommonLib.IO.Path.createFolder(string.Format("{0}\\摇号结果\\", Application.StartupPath));
            var probeFile = string.Format("{0}\\test.tmp", Application.StartupPath);
            // Writing a small probe file tests write access to the startup folder, which also
            // holds the results folder created just above.
            if (!File.WriteFileContent(probeFile, "1")
                && MessageBox.Show("由于运行权限不足，本次运行您将无法正常保存任何数据。如需正常运行，请重新运行软件，右键->以管理员身份运行。\n要继续运行吗？", "", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            User.Instance.listHost.Add("www.lottery-vendor.example");
            User.Instance.listHost.Add("cn.lottery-vendor.example");

            // If this fails, the Online case falls back to the local IsReg check instead of
            // logging in.
            if (!User.Instance.Init())
                Global.Instance.OfficalSiteIsOK = false;
            // This check comes after the network setup, so a side- or top-docked taskbar ends the
            // run only once that work is done.
            if (TaskbarHelper.GetTaskbarPosition() != TaskbarHelper.TaskbarPosition.TASKBAR_BOTTOM)
            {
                MessageBox.Show("为保证全屏效果，windows任务栏必须设置为靠底部，请更改后再重新运行软件");
                return;
            }
            switch (Global.LicenseType)
            {
                case "SoftDog.YT":
                    // When registered, KeyCode entries whose key and value are both non-empty are
                    // copied into the "reg" settings group.
                    Global.IsTrial = !Global.Instance.IsReg("All");
                    if (!Global.IsTrial)
                    {
                        foreach (DictionaryEntry key in Global.KeyCode)
                        {
                            if (!string.IsNullOrEmpty(key.Key.ToString()) && !string.IsNullOrEmpty(key.Value.ToString()))
                                Obremex.LuckyDraw.BLL.Setting.set_setting(key.Key.ToString(), key.Value.ToString(), "reg");
                        }
                    }
                    break;
                case "Mobile":
                    Global.IsTrial = !Global.Instance.IsReg("All");
                    break;
                case "Online":
                    if (Global.Instance.OfficalSiteIsOK)
                    {
                        var token = User.Instance.Login(Global.LoginName, Global.Password, Global.ProductCode);
                        // Registration needs a 36-character token and a successful licence update;
                        // otherwise IsTrial is left as it was.
                        if (token.Length == 36 && User.Instance.UpdateLicenseCode(Global.ProductCode, "2", ""))
                        {
                            Global.IsTrial = false;
                            var q = String.Format("token={0}&BizCode=Reg0k", Global.Token);
                            var s = User.Instance.WSCall(false, "LotterNumber", q, "");
                            // An empty reply clears the "reg" group, while a non-empty one is
                            // parsed as a JSON object whose non-empty pairs are stored, as in the
                            // SoftDog branch.
                            if (string.IsNullOrEmpty(s))
                            {
                                Obremex.LuckyDraw.BLL.Setting.clear_group("reg");
                            }
                            else
                            {
                                var h = JsonConvert.DeserializeObject<Hashtable>(s);
                                foreach (DictionaryEntry key in h)
                                {
                                    if (!string.IsNullOrEmpty(key.Key.ToString()) && !string.IsNullOrEmpty(key.Value.ToString()))
                                        Obremex.LuckyDraw.BLL.Setting.set_setting(key.Key.ToString(), key.Value.ToString(), "reg");
                                }
                            }
                        }

                    }
                    else
                    {
                        Global.IsTrial = !Global.Instance.IsReg("All");
                    }
                    break;
                default:
                    Global.IsTrial = true;
                    break;
            }

            // This catches every trial outcome, including unknown licence types and failed online
            // login, so stale registration data is removed.
            if (Global.IsTrial)
                Obremex.LuckyDraw.BLL.Setting.clear_group("reg");

            // Visual styles are set before any form is created and before Run starts the message
            // loop.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

        }
    }
}
