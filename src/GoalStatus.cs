namespace Obremex.LuckyDraw
{
    /// <summary>
    /// The stored integer values must stay fixed because they are saved with results.
    /// </summary>
    public enum GoalStatus {
        Prepare=0, //准备状态
        New=1, //新建状态或者等待选择
        Confirm=2, //已选择
        Cancel=3, //已取消
        Append=4, //已加入
        Deleted=5, //已删除
    };
}
