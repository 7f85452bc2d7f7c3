/*
 * Holds one row of the NameGroup table: id and group name.
 */
namespace Obremex.LuckyDraw.Model
{
    public class NameGroup
    {
        public static string TableName = "NameGroup";
        public int Id;
        public string GroupName;
    }
}
