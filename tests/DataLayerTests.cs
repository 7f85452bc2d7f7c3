/*
 * Checks the SQLite data layer against a freshly made database. The first start must create the
 * database file with its default short keys and schema version. Later connects and updates must
 * leave one OrderIndex column and one DBVersion row. Settings, log entries and name groups must
 * round-trip through the BLL calls. Each test starts with TestHome.FreshDatabase, so neither
 * depends on rows the other leaves behind.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;
using Xunit;

namespace Obremex.LuckyDraw.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void FirstStartCreatesDatabaseAndLaterStartsUpdateOnce()
        {
            TestHome.FreshDatabase();
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "database", "current.db")));
            var keys = SqlLiteHelper.Instance.query("select BizCode from ShortKey").Select(h => h["BizCode"].ToString()).ToList();
            Assert.Contains("SwitchScroll", keys);
            Assert.Contains("PlayBanJiang", keys);
            Assert.Equal(202112, DBController.getDbVersion());
            // Counts the OrderIndex entries in CheatMan's column list; a count of 1 after the
            // second update_schema shows the update does not add the column again.
            int OrderIndexColumns() => SqlLiteHelper.Instance.query("PRAGMA table_info(CheatMan)").Count(h => h["name"].ToString() == "OrderIndex");
            Assert.Equal(1, OrderIndexColumns());

            // a second start connects to the existing file
            Assert.True(DBController.connect_db("app"));
            Assert.True(DBController.update_schema());
            Assert.Equal(1, OrderIndexColumns());

            // an older stored version is raised
            BLL.Setting.set_setting("DBVersion", "202001");
            DBController.update_schema();
            Assert.Equal(202112, DBController.getDbVersion());
            Assert.Single(SqlLiteHelper.Instance.query("select * from setting where Key='DBVersion'"));
        }

        [Fact]
        public void SettingsLogAndGroupsRoundTrip()
        {
            TestHome.FreshDatabase();
            // The apostrophe checks that the value survives quoting; the second set_setting passes
            // no group, yet the group given first is kept.
            Assert.True(BLL.Setting.set_setting("reg.Name", "O'Neil", "reg"));
            Assert.Equal("O'Neil", BLL.Setting.get_setting_value("reg.Name"));
            Assert.True(BLL.Setting.set_setting("reg.Name", "Lee"));
            Assert.Equal("reg", BLL.Setting.get_setting("reg.Name").GroupCode);
            Assert.True(BLL.Setting.clear_group("reg"));
            Assert.Null(BLL.Setting.get_setting("reg.Name"));

            Assert.True(BLL.Log.add(LogType.Result, "一等奖: 张三"));
            Assert.True(BLL.Log.batch_add(LogType.System, new System.Collections.Generic.List<string> { "a", "b" }));
            var results = BLL.Log.query(LogType.Result);
            Assert.Equal("一等奖: 张三", Assert.Single(results).Message);
            Assert.Equal(2, BLL.Log.query(LogType.System).Count);
            BLL.Log.clear(LogType.Result);
            Assert.Empty(BLL.Log.query(LogType.Result));

            var main = Assert.Single(BLL.NameGroup.get_group());
            Assert.Equal(main.GroupName, BLL.NameGroup.get_group(main.Id).GroupName);
            Assert.Null(BLL.NameGroup.get_group(main.Id + 100));
        }
    }
}
