// Replacement for the maker's Obremex.CommonLib.App.Log: appends lines to log\yyyyMMdd.log in
// the program folder.
using System;
using System.IO;
using System.Windows.Forms;

namespace Obremex.CommonLib.App
{
    public static class Log
    {
        static readonly object sync = new object();

        static void Write(string level, string message)
        {
            try
            {
                lock (sync)
                {
                    string folder = System.IO.Path.Combine(Application.StartupPath, "log");
                    Directory.CreateDirectory(folder);
                    System.IO.File.AppendAllText(System.IO.Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, message, Environment.NewLine));
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }

        public static void OutputInfo(string message) => Write("INFO", message);

        /// <summary>Written only in debug mode (setting IsDebugMode=1).</summary>
        public static void OutputDebug(string message)
        {
            if (Global.IsDebugMode) Write("DEBUG", message);
        }

        public static void OutputException(Exception ex) => Write("ERROR", ex.ToString());
    }
}
