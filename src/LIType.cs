/*
 * Lists the display modes of a lucky item, from none to progress.
 */
namespace Obremex.LuckyDraw
{
    public enum LIType
    {
        No = 0,
        RandomName=1,
        ShowText=2,
        ShowProcess=3,
    }
}
