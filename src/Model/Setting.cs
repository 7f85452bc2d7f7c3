/*
 * Holds one row of the setting table: key, value, group and remark.
 */
namespace Obremex.LuckyDraw.Model
{
	public class Setting
	{
		public int Id;
		public string GroupCode;
		public string Key;
		public string Value;
		public string Remark;
        public static string TableName = "setting";

    }
}
