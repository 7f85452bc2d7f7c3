/*
 * Holds one row of the GoalMan table, a drawn result linked to a lucky item, batch and number.
 * from_number copies the drawn number's display key, id and ten data columns into the goal.
 * get_list_status turns an integer filter flag into the statuses that a query should match.
 */
using System.Collections.Generic;

namespace Obremex.LuckyDraw.Model
{
    public class Goal
    {
        public int Id;
        public string LuckyItemNumber;
        public int BatchId;
        public System.DateTime Time { get; set; }
        public int Index;
        /// <summary>
        /// Starts empty, so a goal not yet filled by from_number shows no number.
        /// </summary>
        public string ShowNumber = "";
        public GoalStatus Status { get; set; }
        public int IsAllowRepeat;
        public string Col1;
        public string Col2;
        public string Col3;
        public string Col4;
        public string Col5;
        public string Col6;
        public string Col7;
        public string Col8;
        public string Col9;
        public string Col10;
        public int NumberId;
        public static string TableName = "GoalMan";
        /// <summary>
        /// Copies KeyValue into ShowNumber, Id into NumberId and Col1 to Col10 one for one. Id,
        /// BatchId, Status, Time and Index keep their current values.
        /// </summary>
        public void from_number(Number number) {
            this.ShowNumber = number.KeyValue;
            this.NumberId = number.Id;
            Col1 = number.Col1;
            Col2 = number.Col2;
            Col3 = number.Col3;
            Col4 = number.Col4;
            Col5 = number.Col5;
            Col6 = number.Col6;
            Col7 = number.Col7;
            Col8 = number.Col8;
            Col9 = number.Col9;
            Col10 = number.Col10;
        }
        /// <summary>
        /// Flags 0 and 10 give the same set (New, Confirm, Append), and 11 adds Cancel to it. Flag
        /// 12 gives Confirm and Cancel, and flags 1 to 5 give one status each, with 5 giving
        /// Prepare. Any other flag returns an empty list.
        /// </summary>
        public static List<GoalStatus> get_list_status(int flag)
        {
            List<GoalStatus> l = new List<GoalStatus>();
            switch (flag)
            {
                case 0:
                    l.Add(GoalStatus.New);
                    l.Add(GoalStatus.Confirm);
                    l.Add(GoalStatus.Append);
                    break;
                case 1:
                    l.Add(GoalStatus.New);
                    break;
                case 2:
                    l.Add(GoalStatus.Confirm);
                    break;
                case 3:
                    l.Add(GoalStatus.Cancel);
                    break;
                case 4:
                    l.Add(GoalStatus.Append);
                    break;
                case 5:
                    l.Add(GoalStatus.Prepare);
                    break;
                case 10:
                    l.Add(GoalStatus.New);
                    l.Add(GoalStatus.Confirm);
                    l.Add(GoalStatus.Append);
                    break;
                case 11:
                    l.Add(GoalStatus.New);
                    l.Add(GoalStatus.Confirm);
                    l.Add(GoalStatus.Cancel);
                    l.Add(GoalStatus.Append);
                    break;
                case 12:
                    l.Add(GoalStatus.Confirm);
                    l.Add(GoalStatus.Cancel);
                    break;
                default:
                    break;
            }
            return l;
        }
    }
}
