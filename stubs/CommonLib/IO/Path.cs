// Replacement for the maker's Obremex.CommonLib.IO.Path: file-name helpers. The program builds
// paths with backslashes, so both '\' and '/' count as separators here.
using System.IO;

namespace Obremex.CommonLib.IO
{
    public static class Path
    {
        static int LastSeparator(string path) => path.LastIndexOfAny(new[] { '\\', '/' });

        /// <summary>The name with its extension: "a\b\c.mp3" gives "c.mp3".</summary>
        public static string getFullFileName(string path) => path.Substring(LastSeparator(path) + 1);

        /// <summary>The name without its extension: "a\b\c.mp3" gives "c".</summary>
        public static string getFileName(string path)
        {
            string name = getFullFileName(path);
            int dot = name.LastIndexOf('.');
            return dot < 0 ? name : name.Substring(0, dot);
        }

        /// <summary>The extension with its dot: "a\b\c.mp3" gives ".mp3"; "" when there is none.</summary>
        public static string getExtName(string path)
        {
            string name = getFullFileName(path);
            int dot = name.LastIndexOf('.');
            return dot < 0 ? "" : name.Substring(dot);
        }

        /// <summary>The folder part, without the last separator: "a\b\c.mp3" gives "a\b".</summary>
        public static string getFolder(string path)
        {
            int i = LastSeparator(path);
            return i < 0 ? "" : path.Substring(0, i);
        }

        /// <summary>Creates the folder and any missing parents.</summary>
        public static void createFolder(string path) => Directory.CreateDirectory(path);
    }
}
