// Replacement for the maker's Obremex.CommonLib.IO.File: whole-file reads and writes.
using System;
using System.IO;
using System.Text;

namespace Obremex.CommonLib.IO
{
    public static class File
    {
        /// <summary>Overwrites the file with content in UTF-8; false when it cannot be written.</summary>
        public static bool WriteFileContent(string path, string content) => WriteFileContent(path, content, Encoding.UTF8, false);

        public static bool WriteFileContent(string path, string content, Encoding encoding, bool append)
        {
            try
            {
                using (var sw = new StreamWriter(path, append, encoding)) sw.Write(content);
                return true;
            }
            catch (Exception ex)
            {
                App.Log.OutputException(ex);
                return false;
            }
        }

        /// <summary>UTF-8 unless the file starts with another byte-order mark.</summary>
        public static string readEntireFileContent(string path) => readEntireFileContent(path, Encoding.UTF8);

        public static string readEntireFileContent(string path, Encoding encoding) => System.IO.File.ReadAllText(path, encoding);

        public static MemoryStream readEntireFileContent4Stream(string path) => new MemoryStream(System.IO.File.ReadAllBytes(path));
    }
}
