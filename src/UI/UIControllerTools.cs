namespace Obremex.LuckyDraw.UI
{
    public static class UIControllerTools
    {
        /// <summary>
        /// Cache key of a marquee strip: it starts with usage, so ResourceCache.Manager.Remove(usage)
        /// drops every strip of that usage, and changes with the text or the font.
        /// </summary>
        public static string get_marquee_key(string usage, string text, LuckyFont lf)
        {
            return string.Format("{0}.{1}.{2}.{3}.{4}.{5}.{6}", usage, text, lf.Family, lf.Size, lf.Style, lf.Weight, lf.Color.ToArgb());
        }
    }
}
