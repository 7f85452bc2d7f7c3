namespace Obremex.LuckyDraw.Model
{
    /// <summary>
    /// A participant row in table Number: ten free columns, of which the one named by the
    /// DB.NumberKey.ColName setting (Col1 when unset) is the unique key.
    /// </summary>
    public class Number
    {
        public static string TableName = "Number";

        public int Id;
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
        public int GroupId;
        public int ShowOrder;

        /// <summary>The value of the key column, or null when that column is empty.</summary>
        public string KeyValue
        {
            get
            {
                string col = BLL.Setting.DBKey;
                var f = GetType().GetField(string.IsNullOrEmpty(col) ? "Col1" : col);
                string v = f == null ? null : f.GetValue(this) as string;
                return string.IsNullOrEmpty(v) ? null : v;
            }
        }
    }

    /// <summary>A name set aside for a round in table CheatMan.</summary>
    public class CheatMan
    {
        public static string TableName = "CheatMan";
    }
}
