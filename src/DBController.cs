/*
 * Opens or creates the SQLite database file that holds the draw data, and keeps its schema
 * current. connect_db picks the file path and connects through the shared SqlLiteHelper.Instance.
 * If the file is missing, it first runs create_new_schema to build every table and seed the
 * default shortcut keys and a group. update_schema then compares the stored DBVersion setting with
 * _curDbVersion and applies the schema change, so connect_db has to succeed before it runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Obremex.LuckyDraw.Model;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.BLL;

namespace Obremex.LuckyDraw
{
    public class DBController
    {
        /// <summary>
        /// Target schema version, compared as a plain integer with the value stored under the
        /// DBVersion setting.
        /// </summary>
        private static int _curDbVersion = 202112;

        /// <summary>
        /// Any path_type other than "sys", including "app", falls to the default branch.
        /// </summary>
        public static bool connect_db(String path_type = "app")
        {
            String db_path = "";
            switch (path_type) {
                case "sys":
                    // "sys" puts the file under the user's roaming ApplicationData folder, so the
                    // database does not depend on where the program is installed.
                    db_path = $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\lanvivel\\db\\current.db";
                    break;
                case "app":
                default:
                    db_path = String.Format("{0}\\database\\current.db", Application.StartupPath);
                    break;
            }

            // A new file must exist and be connected before create_new_schema runs, because its
            // batch runs on the helper's current connection. The return value for a new file is
            // create_new_schema's, which is always true.
            if (!File.Exists(db_path))
            {
                SqlLiteHelper.Instance.createNewDb(db_path);
                SqlLiteHelper.Instance.connectToDatabase(db_path);
                return DBController.create_new_schema(db_path);
            } else
            {
               return SqlLiteHelper.Instance.connectToDatabase(db_path);
            }
        }

        public static int getDbVersion() {
            int dbVersion = 0;
            // The DBVersion row is written only by update_schema. create_new_schema never adds it,
            // so a freshly built database goes through the empty-value path here.
            String val = Obremex.LuckyDraw.BLL.Setting.get_setting_value("DBVersion");
            if (String.IsNullOrEmpty(val)) {
                return dbVersion;
            }

            // A value that does not parse as an integer leaves dbVersion at 0. For example, "abc"
            // gives 0 and "202112" gives 202112.
            int.TryParse(val, out dbVersion);
            return dbVersion;
        }

        public static bool create_new_schema(String filepath) {
            List<String> stmts = new List<String>();
            // Each table's name comes from its model class's TableName, so the model and the
            // schema stay paired by that constant.
            var sql = string.Format("create table {0} (Id INTEGER PRIMARY KEY, GroupCode varchar(32), Key varchar(32), Value text, Remark text)", Obremex.LuckyDraw.Model.Setting.TableName);
            stmts.Add(sql);
            sql = string.Format("create table {0} (Id INTEGER PRIMARY KEY, Col1 varchar(1024), Col2 varchar(1024), Col3 varchar(1024), Col4 varchar(1024), Col5 varchar(1024), Col6 varchar(1024), Col7 varchar(1024), Col8 varchar(1024), Col9 varchar(1024), Col10 varchar(1024), GroupId int, ShowOrder int default(0))", Obremex.LuckyDraw.Model.Number.TableName);
            stmts.Add(sql);
            sql = string.Format("create table {0} (Id INTEGER PRIMARY KEY, Col1 varchar(1024), Col2 varchar(1024), Col3 varchar(1024), Col4 varchar(1024), Col5 varchar(1024), ShowOrder int default(0))", Obremex.LuckyDraw.Model.Order.TableName);
            stmts.Add(sql);
            sql = string.Format("create table {0} (Id INTEGER PRIMARY KEY, GroupName varchar(1024))", Obremex.LuckyDraw.Model.NameGroup.TableName);
            stmts.Add(sql);
            // Index is bracketed because it is an SQL keyword and cannot be used bare as a column
            // name.
            sql = string.Format("create table {0} (Id INTEGER PRIMARY KEY, LuckyItemNumber varchar(256), BatchId Int, [Index] Int, ShowNumber varchar(1024), Col1 varchar(1024), Col2 varchar(1024), Col3 varchar(1024), Col4 varchar(1024), Col5 varchar(1024), Col6 varchar(1024), Col7 varchar(1024), Col8 varchar(1024), Col9 varchar(1024), Col10 varchar(1024), NumberId Int, Time datetime, Status varchar(128), IsAllowRepeat Int)", Obremex.LuckyDraw.Model.Goal.TableName);
            stmts.Add(sql);
            sql = string.Format("create table {0} (Id INTEGER PRIMARY KEY, BizCode varchar(256), Message varchar(256), Time datetime)", Obremex.LuckyDraw.Model.Log.TableName);
            stmts.Add(sql);
            // This table is created without OrderIndex. update_schema adds that column later.
            sql = string.Format("create table {0} (Id INTEGER PRIMARY KEY, LuckyItemNumber varchar(256), ShowNumber varchar(1024), NumberId Int, [Index] Int, Type varchar(128), GroupIndex Int)", Obremex.LuckyDraw.Model.CheatMan.TableName);
            stmts.Add(sql);
            sql = string.Format("create table {0} (Id INTEGER PRIMARY KEY, BizCode varchar(256), KeyCode varchar(256), Control Int, Alt Int, Shift Int)", Obremex.LuckyDraw.Model.ShortKey.TableName);
            stmts.Add(sql);

            // Control, Alt and Shift are 0/1 flags. KeyCode is stored as the text that
            // String.Format gives the Keys value, which is the enum member's name rather than its
            // number.
            String defInsertSql = "insert into {0} (BizCode, KeyCode, Control, Alt, Shift) values ('{1}', '{2}', {3}, {4}, {5})";

            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "SwitchScroll", Keys.Space, 0, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "SwitchScroll2", Keys.Next, 0, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "EndScroll", Keys.Return, 0, 0, 0));
            // SwitchAllResult and SwitchFixResult share F5 and differ only in the Control flag:
            // plain F5 gives the first, and Control+F5 gives the second.
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "SwitchAllResult", Keys.F5, 0, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "SwitchFixResult", Keys.F5, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "SwitchController", Keys.Q, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "Restart", Keys.R, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "SwitchMusicPlay", Keys.M, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "SwitchSetting", Keys.S, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "SwitchName", Keys.N, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "PlayBanJiang", Keys.F4, 0, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "Cheat", Keys.T, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "Cheat.Switch", Keys.Oemtilde, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "Cheat.Clear", Keys.U, 1, 0, 0));
            stmts.Add(String.Format(defInsertSql, Obremex.LuckyDraw.Model.ShortKey.TableName, "Cheat.DB", Keys.H, 1, 0, 0));

            var sql_insert_group = "insert into {0} (GroupName) values ('{1}')";
            stmts.Add(String.Format(sql_insert_group, Obremex.LuckyDraw.Model.NameGroup.TableName, "[主分组]"));
            // Every CREATE comes before the INSERTs in the list, so the batch fills tables that
            // already exist.
            SqlLiteHelper.Instance.batch_execute(stmts);

            return true;
        }

        public static bool update_schema() {
            int dbVersion = getDbVersion();
            // Runs only when the stored version is lower. A new database reads as 0, so its first
            // call adds the column, and later calls that read 202112 skip it.
            if (dbVersion < _curDbVersion) {
                var version = Obremex.LuckyDraw.BLL.Setting.get_setting("DBVersion");
                // With no DBVersion row, a new setting is built in the system group. Otherwise the
                // existing row is changed in place, keeping its Id and other fields.
                if (version == null) {
                    Obremex.LuckyDraw.BLL.Setting.update_setting(new Obremex.LuckyDraw.Model.Setting() {
                        GroupCode = "系统",
                        Key = "DBVersion",
                        Value = _curDbVersion.ToString(),
                        Remark = "数据库版本"
                    });
                } else {
                    version.Value = _curDbVersion.ToString();
                    Obremex.LuckyDraw.BLL.Setting.update_setting(version);
                }

                List<String> stmts = new List<String>();
                // The new version is recorded before this ALTER runs, so the column is added at
                // most once per upgrade. Existing CheatMan rows get OrderIndex -1.
                var addIndex = $"ALTER TABLE `{Obremex.LuckyDraw.Model.CheatMan.TableName}` ADD `{"OrderIndex"}` int default(-1)";
                stmts.Add(addIndex);
                SqlLiteHelper.Instance.batch_execute(stmts);
            }

            // Returns true whether or not an upgrade ran.
            return true;
        }
    }
}
