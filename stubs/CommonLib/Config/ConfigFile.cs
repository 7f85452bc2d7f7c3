// Replacement for the maker's config store behind Obremex.CommonLib.App.Global.config: the
// program's settings as key=value lines in config.ini in the program folder.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Obremex.CommonLib.Config
{
    public class ConfigFile
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string FilePath => System.IO.Path.Combine(Application.StartupPath, "config.ini");

        public void loadConfig()
        {
            lock (values)
            {
                values.Clear();
                if (!System.IO.File.Exists(FilePath)) return;
                foreach (var line in System.IO.File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) values[line.Substring(0, i).Trim()] = line.Substring(i + 1);
                }
            }
        }

        /// <summary>"" for a key that is not set.</summary>
        public string getValue(string key)
        {
            lock (values) return values.TryGetValue(key, out var v) ? v : "";
        }

        /// <summary>Every value is written to the file at once; callers pass the flag either way.</summary>
        public void setValue(string key, string value, bool flag)
        {
            lock (values)
            {
                values[key] = value ?? "";
                saveConfig();
            }
        }

        public void setBoolValue(string key, bool value, bool flag) => setValue(key, value ? "1" : "0", flag);

        public void saveConfig()
        {
            lock (values)
            {
                var sb = new StringBuilder();
                foreach (var kv in values) sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
                System.IO.File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
            }
        }
    }
}
