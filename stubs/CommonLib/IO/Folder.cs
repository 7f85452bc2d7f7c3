// Replacement for the maker's Obremex.CommonLib.IO.Folder: folder helpers.
using System.IO;

namespace Obremex.CommonLib.IO
{
    public static class Folder
    {
        /// <summary>Copies every file and subfolder of source into target, overwriting files there.</summary>
        public static void Copy(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
                System.IO.File.Copy(file, System.IO.Path.Combine(target, System.IO.Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(source))
                Copy(dir, System.IO.Path.Combine(target, System.IO.Path.GetFileName(dir)));
        }
    }
}
