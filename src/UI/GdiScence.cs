namespace Obremex.LuckyDraw.UI
{
    /// <summary>
    /// Which surface a draw call goes to (see GdiController).
    /// </summary>
    public enum GdiScence
    {
        Cache,
        Result,
        Screen,
    }
}
