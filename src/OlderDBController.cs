/*
 * Connects the SQLite database used by the draw, builds its tables and default rows when the file
 * does not exist yet, and records a schema version in the settings table. connect_db is the entry
 * point: it picks the file location, and for a new file it creates the file, connects, then runs
 * create_new_schema. update_schema reads the stored version through getDbVersion and writes the
 * version row when there is none.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    public class DBController
    {
        /// <summary>
        /// Version that update_schema writes and compares with the stored DBVersion setting.
        /// </summary>
        private static int _curDbVersion = 202101;

        /// <summary>
        /// Any path_type other than "sys" uses the database folder under the application's startup
        /// path. For a new file, the method returns create_new_schema's result, which is true, not
        /// the result of connecting.
        /// </summary>
        public static bool connect_db(string path_type = "app")
        {
            String dbpath = "";
            switch (path_type)
            {
                case "sys":
                    dbpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\txln\\db\\current.db";
                    break;
                default:
                    dbpath = Application.StartupPath + "\\database\\current.db";
                    break;
            }
            if (!System.IO.File.Exists(dbpath))
            {
                SqlLiteHelper.Instance.createNewDb(dbpath);
                SqlLiteHelper.Instance.connectToDatabase(dbpath);
                return create_new_schema(dbpath);
            }
            return SqlLiteHelper.Instance.connectToDatabase(dbpath);
        }

        /// <summary>
        /// Returns 0 when the DBVersion setting is missing, empty or not a whole number, since
        /// TryParse leaves 0 on failure. A stored "202101" gives 202101.
        /// </summary>
        public static int getDbVersion()
        {
            int ret = 0;

            string ver = BLL.Setting.get_setting_value("DBVersion");
            if (String.IsNullOrEmpty(ver)) return ret;

            int.TryParse(ver, out ret);

            return ret;
        }
        public static bool create_new_schema(String filepath)
        {
            // Statements run through SqlLiteHelper.Instance, so a connection must already be open;
            // connect_db opens one first.
            List<String> sqls = new List<String>();

            String createTable_FixSetting = String.Format("create table {0} (Id INTEGER PRIMARY KEY, GroupCode varchar(32), Key varchar(32), Value text, Remark text)", Setting.TableName);
            sqls.Add(createTable_FixSetting);

            String createTable_Number = String.Format("create table {0} (Id INTEGER PRIMARY KEY, Col1 varchar(1024), Col2 varchar(1024), Col3 varchar(1024), Col4 varchar(1024), Col5 varchar(1024), Col6 varchar(1024), Col7 varchar(1024), Col8 varchar(1024), Col9 varchar(1024), Col10 varchar(1024), GroupId int, ShowOrder int default(0))", Number.TableName);
            sqls.Add(createTable_Number);

            String createTable_Order = String.Format("create table {0} (Id INTEGER PRIMARY KEY, Col1 varchar(1024), Col2 varchar(1024), Col3 varchar(1024), Col4 varchar(1024), Col5 varchar(1024), ShowOrder int default(0))", Order.TableName);
            sqls.Add(createTable_Order);

            String createTable_NameGroup = String.Format("create table {0} (Id INTEGER PRIMARY KEY, GroupName varchar(1024))", NameGroup.TableName);
            sqls.Add(createTable_NameGroup);

            // Index is bracketed so the keyword is read as a column name.
            String createTable_Goal = String.Format("create table {0} (Id INTEGER PRIMARY KEY, LuckyItemNumber varchar(256), BatchId Int, [Index] Int, ShowNumber varchar(1024), Col1 varchar(1024), Col2 varchar(1024), Col3 varchar(1024), Col4 varchar(1024), Col5 varchar(1024), Col6 varchar(1024), Col7 varchar(1024), Col8 varchar(1024), Col9 varchar(1024), Col10 varchar(1024), NumberId Int, Time datetime, Status varchar(128), IsAllowRepeat Int)", Goal.TableName);
            sqls.Add(createTable_Goal);

            String createTable_Log = String.Format("create table {0} (Id INTEGER PRIMARY KEY, BizCode varchar(256), Message varchar(256), Time datetime)", Obremex.LuckyDraw.Model.Log.TableName);
            sqls.Add(createTable_Log);

            String createTable_ShortKey = String.Format("create table {0} (Id INTEGER PRIMARY KEY, BizCode varchar(256), KeyCode varchar(256), Control Int, Alt Int, Shift Int)", ShortKey.TableName);
            sqls.Add(createTable_ShortKey);

            // String.Format stores each key as the Keys enum's text and each modifier as 0 or 1.
            // F5 appears twice, told apart by the Control flag.
            String insertSql_ShortKey = "insert into {0} (BizCode, KeyCode, Control, Alt, Shift) values ('{1}', '{2}', {3}, {4}, {5})";
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "SwitchScroll", Keys.Space, 0, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "SwitchScroll2", Keys.Next, 0, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "EndScroll", Keys.Return, 0, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "SwitchAllResult", Keys.F5, 0, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "SwitchFixResult", Keys.F5, 1, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "SwitchController", Keys.Q, 1, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "Restart", Keys.R, 1, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "SwitchMusicPlay", Keys.M, 1, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "SwitchSetting", Keys.S, 1, 0, 0));
            sqls.Add(String.Format(insertSql_ShortKey, ShortKey.TableName, "PlayBanJiang", Keys.F4, 0, 0, 0));

            // Every new database starts with one name group, "[主分组]".
            String insertSql_NameGroup = "insert into {0} (GroupName) values ('{1}')";
            sqls.Add(String.Format(insertSql_NameGroup, NameGroup.TableName, "[主分组]"));

            //执行sql语句
            SqlLiteHelper.Instance.batch_execute(sqls);

            return true;
        }

        public static bool update_schema()
        {
            // A missing version row gives 0 here; get_setting then returns null, and the row is
            // written with _curDbVersion. A stored version of at least _curDbVersion, or any
            // existing DBVersion row, returns true without writing.
            if (getDbVersion() >= _curDbVersion) return true;

            if (BLL.Setting.get_setting("DBVersion") != null) return true;

            return BLL.Setting.update_setting(new Setting() { GroupCode = "系统", Key = "DBVersion", Value = _curDbVersion.ToString(), Remark = "数据库版本" });
        }
    }
}
