// Replacement for the maker's Obremex.CommonLib.Util.StringHelper.
namespace Obremex.CommonLib.Util
{
    public static class StringHelper
    {
        /// <summary>The text between the first begin and the next end after it; "" when either is missing.</summary>
        public static string getBlockContent(string text, string begin, string end)
        {
            if (string.IsNullOrEmpty(text)) return "";
            int b = text.IndexOf(begin);
            if (b < 0) return "";
            b += begin.Length;
            int e = text.IndexOf(end, b);
            return e < 0 ? "" : text.Substring(b, e - b);
        }
    }
}
