using System.Collections.Generic;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// The winners of one round. Kept in SchemaManager.Results and written to result.cache.
    /// </summary>
    public class LuckyResult
    {
        public LuckyResult()
        {
            LuckyMans = new List<Goal>();
        }

        public LuckyItem LuckyItem { get; set; }

        public List<Goal> LuckyMans { get; set; }

        public void AddLuckyName(Goal goal)
        {
            LuckyMans.Add(goal);
        }

        public void AddLuckyNames(List<Goal> goals)
        {
            LuckyMans.AddRange(goals);
        }
    }
}
