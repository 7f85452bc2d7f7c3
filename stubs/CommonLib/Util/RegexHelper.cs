// Replacement for the maker's Obremex.CommonLib.Util.RegexHelper.
using System.Text.RegularExpressions;

namespace Obremex.CommonLib.Util
{
    public static class RegexHelper
    {
        /// <summary>The first match of pattern (multi-line mode), or "" when there is none.</summary>
        public static string MatchOnceMultiLine(string input, string pattern)
            => Regex.Match(input ?? "", pattern, RegexOptions.Multiline).Value;
    }
}
