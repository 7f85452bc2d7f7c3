/*
 * Tells apart generating a draw result from generating what is shown.
 */
namespace Obremex.LuckyDraw
{
    public enum GenerateType
    {
        Result=0,
        Show=1,
    }
}
