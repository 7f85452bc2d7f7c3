/*
 * Holds one row of the Order table, with five text columns and a display position. getColValue and
 * setColValue let a caller address those columns by number from 1 to 5.
 */
namespace Obremex.LuckyDraw.Model
{
    public class Order
    {
        /// <summary>
        /// Bracketed because ORDER is an SQL keyword and must be quoted when used as a table name.
        /// </summary>
        public static string TableName = "[Order]";

        public int Id;
        public string Col1;
        public string Col2;
        public string Col3;
        public string Col4;
        public string Col5;
        public int ShowOrder;

        /// <summary>
        /// Numbers 1 to 5 pick Col1 to Col5; any other number returns "". An unset column returns
        /// null.
        /// </summary>
        public string getColValue(int col)
        {
            string v = "";
            switch (col)
            {
                case 1:
                    v = Col1; break;
                case 2:
                    v = Col2; break;
                case 3:
                    v = Col3; break;
                case 4:
                    v = Col4; break;
                case 5:
                    v = Col5; break;
                default:
                    break;
            }
            return v;
        }
        /// <summary>
        /// Stores v only for numbers 1 to 5 but returns v in every case, so for col 7 nothing
        /// changes and v still comes back.
        /// </summary>
        public string setColValue(int col, string v)
        {
            switch (col)
            {
                case 1:
                    Col1 = v; break;
                case 2:
                    Col2 = v; break;
                case 3:
                    Col3 = v; break;
                case 4:
                    Col4 = v; break;
                case 5:
                    Col5 = v; break;
                default:
                    break;
            }
            return v;
        }
    }
}
