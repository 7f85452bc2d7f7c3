namespace Obremex.LuckyDraw.Model
{
    /// <summary>
    /// Where a round stands. Saved as its number in result.cache, so the values stay fixed.
    /// </summary>
    public enum LuckyRunStatus
    {
        None = 0,       //未开始
        Plan = 1,       //等待开始
        Running = 2,    //滚动中
        Stop = 3,       //已停止
        Over = 4,       //已结束
    }
}
