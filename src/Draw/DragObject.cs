namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Base of the screen elements the user can move in design mode; the moving itself is kept
    /// in each element's LuckyLayout.
    /// </summary>
    public class DragObject
    {
    }
}
