/*
 * Separates log entries about draw results from system entries.
 */
namespace Obremex.LuckyDraw.Model
{
    public enum LogType {
        Result,
        System,
    }
}
