namespace Obremex.LuckyDraw.Const
{
    /// <summary>
    /// Flags for Model.Goal.get_list_status, named by the goals they select.
    /// </summary>
    public static class GoalStatus
    {
        /// <summary>
        /// Prepared names (GoalStatus.Prepare).
        /// </summary>
        public const int Name = 5;

        /// <summary>
        /// Every goal a round has drawn: new, confirmed, cancelled and appended.
        /// </summary>
        public const int Drawn = 11;
    }
}
