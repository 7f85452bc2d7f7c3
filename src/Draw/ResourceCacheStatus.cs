namespace Obremex.LuckyDraw.ResourceCache
{
    /// <summary>
    /// State of a cached resource (Entity).
    /// </summary>
    public enum Status
    {
        None,
        Cached,
        ShouldBeDispose,
    }
}
