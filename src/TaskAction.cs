/*
 * Lists the background task actions on the cache and saved results.
 */
namespace Obremex.LuckyDraw
{
    public enum TaskAction
    {
        None=0,
        UpdateCache=1,
        SaveResult=2,
        ClearCache=3,
    }
}
