// Replacement for the maker's Obremex.CommonLib.IO.Folder: folder helpers.
using System.IO;

namespace Obremex.CommonLib.IO
{
    public static class Folder
    {
        /// <summary>
        /// Copies every file and subfolder of source into target, overwriting files there. The
        /// entries are read before target is made, so a target inside source is copied once.
        /// </summary>
        public static void Copy(string source, string target)
        {
            string[] dirs = Directory.GetDirectories(source, "*", SearchOption.AllDirectories);
            string[] files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
            Directory.CreateDirectory(target);
            foreach (string dir in dirs)
                Directory.CreateDirectory(System.IO.Path.Combine(target, dir.Substring(source.Length).TrimStart('\\', '/')));
            foreach (string file in files)
                System.IO.File.Copy(file, System.IO.Path.Combine(target, file.Substring(source.Length).TrimStart('\\', '/')), true);
        }
    }
}
