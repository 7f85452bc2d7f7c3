namespace Obremex.LuckyDraw
{
    /// <summary>
    /// LotteryLib中LuckyItem对象与放大倍数的组合对象
    /// </summary>
    public class LuckyItemSort
    {
        /// <summary>
        /// LuckyItem抽奖对象
        /// </summary>
        public LuckyItem LI { get; set; }
        /// <summary>
        /// 字体相对放大比例
        /// </summary>
        public float Scale { get; set; }
    }
}
