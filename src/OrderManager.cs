/*
 * Loads the list of Order records from the database, an Excel sheet or a text file, and replaces
 * the stored list. Slow steps go through a WaitForm: a public loader sets InputParam1, calls Begin
 * with a private callback and then ShowDialog, and afterwards reads OutputParam. The callback
 * fills OutputParam and then sets progress.IsOver. Reload uses the database load and, when that
 * returns no names and the user agrees, imports a bundled sample sheet and saves it. Settings such
 * as header rows and text encoding come from the global config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Obremex.CommonLib.App;
using Obremex.CommonLib.IO;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;
using AppGlobal = Obremex.CommonLib.App.Global;
using Log = Obremex.CommonLib.App.Log;

namespace Obremex.LuckyDraw {

    /// <summary>
    /// 名单管理
    /// </summary>
    public static class OrderManager {
        /// <summary>
        /// Returns false only when the user declines the sample import; a missing sample file or a
        /// false from SaveNamesToDB still gives true.
        /// </summary>
        public static bool Reload() {
            // htImage is emptied on every reload, before the names are read.
            htImage.Clear();
            List<Order> names = LoadNamesFromDB();
            if (names.Count == 0) {
                if (MessageBox.Show("数据库无名单，是否导入测试数据？", "", MessageBoxButtons.YesNo) == DialogResult.No) {
                    return false;
                }
                // The sample sheet is expected at RootPath\Sample\Default.xls.
                string excelfile = string.Format("{0}\\Sample\\Default.xls", Global.Instance.RootPath);
                if (System.IO.File.Exists(excelfile)) {
                    names = LoadNamesFromExcel(excelfile);
                    if (AppGlobal.IsDebugMode) {
                        Log.OutputInfo("开始调用SaveNamesToDB，names：" + names.Count);
                    }
                    SaveNamesToDB(names);
                }
            }
            return true;
        }

        public static List<Order> LoadNamesFromDB() {
            WaitForm w = new WaitForm();
            w.Begin(CallbackFunction_FromDB);
            w.ShowDialog();
            // OutputParam is read after the dialog closes; the as cast yields null if it holds
            // anything other than a List<Order>.
            return w.OutputParam as List<Order>;
        }

        /// <summary>
        /// 后台读取
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        private static object CallbackFunction_FromDB(WaitForm form) {
            // The form's progress object is handed to the query, and IsOver is set only after the
            // query returns.
            form.OutputParam = BLL.Order.queryModels(form.progress);
            form.progress.IsOver = true;
            return form.OutputParam as List<Order>;
        }

        public static bool ImportExcelNamesToDB(string filepath) {
            List<Order> names = LoadNamesFromExcel(filepath);
            // A file that gave no rows is refused, so the stored list stays.
            if (names.Count == 0) {
                return false;
            }
            if (AppGlobal.IsDebugMode) {
                Log.OutputInfo("开始调用SaveNamesToDB，names：" + names.Count);
            }
            return SaveNamesToDB(names);
        }

        public static bool SaveNamesToDB(List<Order> names) {
            //先清空原有的名单
            bool bResult = BLL.Order.clear();
            // The new names are added only when clearing succeeded; otherwise false is returned
            // and batch_add is never called.
            if (bResult) {
                if (AppGlobal.IsDebugMode) {
                    Log.OutputInfo("正在保存到数据：" + names.Count);
                }
                bResult = BLL.Order.batch_add(names);
            }
            return bResult;
        }

        /// <summary>
        /// 从Excel文件里载入名单
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static List<Order> LoadNamesFromExcel(string filepath) {
            WaitForm w = new WaitForm();
            w.InputParam1 = filepath;
            w.Begin(CallbackFunction_ImportExcel);
            w.ShowDialog();
            return w.OutputParam as List<Order>;
        }

        /// <summary>
        /// 后台导入
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        private static object CallbackFunction_ImportExcel(WaitForm form) {
            // InputParam1 must hold the path set by LoadNamesFromExcel; calling ToString on a null
            // value throws.
            string filepath = form.InputParam1.ToString();
            if (AppGlobal.IsDebugMode) {
                Log.OutputInfo("开始导入：" + filepath);
            }
            form.OutputParam = _LoadNamesFromExcelFile(filepath, form.progress);
            form.progress.IsOver = true;
            return form.OutputParam as List<Order>;
        }

        private static object _lockInitNames = new object();
        private static object _lockRunNames = new object();

        //导入文件的时候用
        private static List<Order> _LoadNamesFromExcelFile(string filepath, ProgressInfo progressInfo) {
            // The header row count defaults to 1. It is parsed before the try block, so a
            // non-numeric setting throws to the caller instead of being logged.
            string headcount = AppGlobal.config.getValue("ImportHeadRowCount");
            if (string.IsNullOrEmpty(headcount)) {
                headcount = "1";
            }
            int vheadcount = int.Parse(headcount);

            //空格字符填写
            string importSpaceChar = "";
            string importSpaceNumber = AppGlobal.config.getValue("ImportSpaceNumber");
            // int.TryParse sets spaceNumber to 0 when the setting is missing or invalid, so the
            // loop adds nothing and the check below falls back to one space; a setting of 3 gives
            // three spaces.
            int spaceNumber = 1;
            int.TryParse(importSpaceNumber, out spaceNumber);
            for (int i = 0; i < spaceNumber; i++) {
                importSpaceChar += " ";
            }
            if (string.IsNullOrEmpty(importSpaceChar)) {
                importSpaceChar = " ";
            }
            List<Order> names = new List<Order>();
            try {
                if (progressInfo != null)
                    progressInfo.Message = "正在读取Excel文件...";
                if (AppGlobal.IsDebugMode) {
                    Log.OutputInfo("正在读取Excel文件：" + filepath);
                }
                System.Data.DataTable dt;

                // The extension check ignores case: .xlsx goes to Load07File, and every other
                // extension, .xls included, goes to Load03File, each given vheadcount as the
                // header row count.
                if (Path.getExtName(filepath).ToLower() == ".xlsx") {
                    dt = ExcelIOHelper.Instance.Load07File(filepath, vheadcount);
                } else {
                    dt = ExcelIOHelper.Instance.Load03File(filepath, vheadcount);
                }

                if (AppGlobal.IsDebugMode) {
                    Log.OutputInfo("读取完毕，正在解析：" + dt.Rows.Count);
                }
                if (progressInfo != null)
                    progressInfo.Message = "正在解析Excel数据...";

                // An empty sheet is reported to the user and gives an empty list, which
                // ImportExcelNamesToDB then refuses.
                if (dt.Rows.Count == 0) {
                    MessageBox.Show("读取内容为空，请参考官网教程检查Excel文件");
                    return names;
                }
                int index = 1;
                foreach (System.Data.DataRow row in dt.Rows) {
                    Order order = new Order();
                    // Only the first five cells map to Col1 to Col5; extra cells are ignored, and
                    // a sheet with fewer columns leaves the remaining fields unset.
                    for (int i = 0; i < dt.Columns.Count; i++) {
                        string value = row[i].ToString();
                        if (i == 0) {
                            order.Col1 = value;
                        } else if (i == 1) {
                            order.Col2 = value;
                        } else if (i == 2) {
                            order.Col3 = value;
                        } else if (i == 3) {
                            order.Col4 = value;
                        } else if (i == 4) {
                            order.Col5 = value;
                        }
                    }
                    // ShowOrder is 1-based and follows sheet row order.
                    order.ShowOrder = index;
                    index++;
                    names.Add(order);
                }

                if (AppGlobal.IsDebugMode) {
                    Log.OutputInfo("映射完毕：" + names.Count);
                }
                if (progressInfo != null)
                    progressInfo.Message = "读取完毕，正在完成显示";
            } catch (Exception ex) {
                // Any error is logged, and the rows mapped so far are returned instead of the
                // error being thrown.
                Log.OutputException(ex);
            }
            return names;
        }

        /// <summary>
        /// 从txt文件里载入名单
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static List<Order> LoadNamesFromTxtFile(string filepath, ProgressInfo progressInfo) {
            List<Order> list = new List<Order>();
            try {
                if (progressInfo != null)
                    progressInfo.Message = "正在读取txt文件...";
                string charset = AppGlobal.config.getValue("TxtCharSet");
                // TxtCharSet names the encoding; when it is unset, Encoding.Default is used.
                Encoding encoding = string.IsNullOrEmpty(charset) ? Encoding.Default : Encoding.GetEncoding(charset);
                string txtContent = File.readEntireFileContent(filepath, encoding);
                if (progressInfo != null)
                    progressInfo.Message = "正在解析txt数据...";
                // Splitting on '\n' and then stripping '\r' handles both LF and CRLF line endings.
                string[] lines = txtContent.Split('\n');
                foreach (string vline in lines) {
                    string line = vline.Replace("\r", "");
                    line = line.Trim();
                    Order order = new Order();
                    order.Col1 = line;
                    // ShowOrder is taken from the count before adding and blank lines are dropped,
                    // so numbering stays contiguous: lines "A", "", "B" give A=1 and B=2.
                    order.ShowOrder = list.Count + 1;
                    if (!string.IsNullOrEmpty(order.Col1)) {
                        list.Add(order);
                    }
                }
                if (progressInfo != null)
                    progressInfo.Message = "读取完毕，正在完成显示";
            } catch (Exception ex) {
                Log.OutputException(ex);
            }
            return list;
        }

        private static Hashtable htImage = new Hashtable();
    }
}
