/*
 * Application-wide singleton built on the shared library's Global. It exposes the current schema
 * through SchemaManager, the main form and UI controller, the licence state and the program's
 * folders. IsReg checks the licence once, caches the outcome in LicIsChecked and writes the trial
 * flag into the library's Global. The expiry date and folder paths are worked out again on each
 * read.
 */
using System;
using System.Windows.Forms;
using Obremex.LuckyDraw.Schema;
using Obremex.LuckyDraw.UI;
using Obremex.CommonLib.Model;

namespace Obremex.LuckyDraw
{
    public class Global : Obremex.CommonLib.App.Global
    {
        public static SchemaManager schemaManager => SchemaManager.Instance;

        private static Global _Instance = null;
        public  bool? IsOffLine = null;
        public static Global Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new Global();
                }

                return _Instance;
            }
        }


        int baseNumber = 1001;

        public int TrialCount = 1;

        /// <summary>
        /// 当前主窗体
        /// </summary>
        public MainForm mainForm;
        public DateTime gDateTime= DateTime.Now;
       

        public Obremex.CommonLib.App.SmartCache<string> mqDebug = new Obremex.CommonLib.App.SmartCache<string>();

        public bool OfficalSiteIsOK =true;

        public Global()
        {
            // With baseNumber 1001, (1001 - 1) / 200 gives a TrialCount of 5.
            this.TrialCount = (baseNumber-1) / 200;
        }

        public static BaseController UIController;

        public string LicenseCode
        {
            get
            {
                return Obremex.CommonLib.App.Global.LicenseCode;
            }

        }

        /// <summary>
        /// Reads through to SchemaManager each time, so it follows a schema switch without being
        /// reset.
        /// </summary>
        public static Obremex.LuckyDraw.Schema.Schema CurSchema
        {
            get
            {
                return SchemaManager.Instance.CurrentSchema;
            }
        }


        public bool LicIsChecked=false;
        public bool gTestFlag;

        /// <summary>
        /// The first call stores in the library's IsTrial whether IsRegisterV3 rejects the product,
        /// machine and module codes with this licence code. Later calls skip the check and return
        /// the stored answer until LicIsChecked is set back to false.
        /// </summary>
        public bool IsReg(string templateNumber)
        {
            if (!this.LicIsChecked)
            {
                Obremex.CommonLib.App.Cryptography.RSA.DecryptV2(this.LicenseCode);
                Obremex.CommonLib.App.Global.IsTrial = !Obremex.CommonLib.App.Cryptography.RSA.IsRegisterV3(Obremex.CommonLib.App.Global.ProductCode, Obremex.CommonLib.App.Global.MachineCode, Obremex.CommonLib.App.Global.ModuleCode, this.LicenseCode);

                this.LicIsChecked = true;
            }

            return !Obremex.CommonLib.App.Global.IsTrial;
        }



        /// <summary>
        /// A licence check of one module: it holds only for a registered copy.
        /// </summary>
        public bool verify_lic(string module)
        {
            return IsReg(module);
        }

        /// <summary>
        /// Build date of the program file, shown in the console title.
        /// </summary>
        public string BuildVersion
        {
            get { return System.IO.File.GetLastWriteTime(Application.ExecutablePath).ToString("yyyyMMdd"); }
        }

        public string OfficalSiteUrl
        {
            get { return string.Format("http://{0}", Obremex.CommonLib.App.Global.OfficalDomain); }
        }

        /// <summary>
        /// Returns the latest ExpireDate among the entries DecryptV2 yields for the licence code,
        /// or DateTime.MinValue when it yields none.
        /// </summary>
        public DateTime GetExpireDate()
        {
            var data = Obremex.CommonLib.App.Cryptography.RSA.DecryptV2(Obremex.CommonLib.App.Global.LicenseCode);
            DateTime dt = DateTime.MinValue;

            foreach (var item in data)
            {
                if (item.ExpireDate > dt)
                {
                    dt = item.ExpireDate;
                }
            }
            return dt;
        }

        public DateTime GetBindCount()
        {
            var data = Obremex.CommonLib.App.Cryptography.RSA.DecryptV2(Obremex.CommonLib.App.Global.LicenseCode);
            DateTime dt = DateTime.MinValue;

            foreach (var item in data)
            {
                if (item.ExpireDate > dt)
                {
                    dt = item.ExpireDate;
                }
            }

            return dt;
        }

        public string RootPath
        {
            get { return Application.StartupPath; }

        }


        public string ResultFolder
        {
            // The result folder under the startup folder, ending in a backslash so a file name can
            // be appended directly.
            get { return string.Format("{0}\\摇号结果\\", Application.StartupPath); }

        }
    }
}
