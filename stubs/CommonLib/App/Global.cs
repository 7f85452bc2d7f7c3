// Replacement for the maker's Obremex.CommonLib.App.Global: process-wide application settings.
// The program's Obremex.LuckyDraw.Global derives from it, so every member is static (one value
// however it is reached). Licence fields only hold what the settings say; no check passes here.
using System;
using System.Collections;
using Obremex.CommonLib.Config;

namespace Obremex.CommonLib.App
{
    public class Global
    {
        public static ConfigFile config = new ConfigFile();

        public static bool IsTrial = true;
        public static bool IsDebugMode;
        public static string ProductCode = "";
        /// <summary>Host of the vendor's site; Init takes it from the OfficalDomain setting (this machine when unset).</summary>
        public static string OfficalDomain = "";
        public static string Serial = "";
        public static string LicenseType = "";
        public static string LicenseCode = "";
        public static string MachineCode = "";
        public static string ModuleCode = "";
        public static string LoginName = "";
        public static string Password = "";
        public static string Token = "";
        /// <summary>Registration values that a valid licence carries; empty without one.</summary>
        public static Hashtable KeyCode = new Hashtable();

        /// <summary>Reads the application settings from the loaded config file.</summary>
        public static void Init()
        {
            OfficalDomain = config.getValue("OfficalDomain");
            if (OfficalDomain == "") OfficalDomain = "localhost";
            IsDebugMode = config.getValue("IsDebugMode") == "1";
            LicenseType = config.getValue("LicenseType");
            LicenseCode = config.getValue("LicenseCode");
            ModuleCode = config.getValue("ModuleCode");
            LoginName = config.getValue("LoginName");
            Password = config.getValue("Password");
            MachineCode = Environment.MachineName;
        }
    }
}
