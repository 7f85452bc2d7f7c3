/*
 * Says whether a lucky item is shown never, once or always.
 */
namespace Obremex.LuckyDraw
{
    public enum LIShowType { 
        No=0,
        Once=1,
        Always=2,
    }
}
