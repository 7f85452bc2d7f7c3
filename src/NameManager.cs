/*
 * Loads lottery participants into Number records from Excel or plain text, checks their key
 * values, caches a picture for each key, and writes the list to the database by group. Slow loads
 * go through a WaitForm. The public method puts its arguments in the InputParam fields, starts a
 * private callback, blocks on ShowDialog and reads OutputParam back; the callback marks
 * progress.IsOver when it is done. Pictures found beside a list file go into the static htImage
 * table under each record's KeyValue, and Reload empties that table before reading the stored list
 * again. Without the "All" registration, file loads keep at most 30 records.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Obremex.LuckyDraw.Model;
using LotteryLib;

using Obremex.LuckyDraw;
using Obremex.CommonLib.IO;
using Obremex.CommonLib.Net;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.UI;
using Obremex.CommonLib.App;
using Obremex.Framework.Cloud;
using ioPath = Obremex.CommonLib.IO.Path;
using Log = Obremex.CommonLib.App.Log;

namespace Obremex.LuckyDraw
{
    public static class NameManager
    {
        #region Private 成员

        private static Object _lockInitNames = new Object();
        private static Object _lockRunNames = new Object();
        /// <summary>
        /// Bitmaps keyed by KeyValue. loadImageFromImageFile fills it and Reload clears it.
        /// </summary>
        private static Hashtable htImage = new Hashtable();

        #endregion

        #region Public 属性/按钮

        public static int RunNameNoGoalCount
        {
            get
            {
                // Calls BLL.LuckyName.get_nogoal_count with true on every read; nothing is cached.
                return BLL.LuckyName.get_nogoal_count(true);
            }
        }

        /// <summary>
        /// Returns false only when the database holds no names and the user declines the sample
        /// import. Otherwise it returns true, even when the sample file is missing and nothing is
        /// imported.
        /// </summary>
        public static bool Reload()
        {
            htImage.Clear();
            List<Number> nums = NameManager.LoadNamesFromDB();
            if (nums.Count == 0)
            {
                if (MessageBox.Show("数据库无名单，是否导入测试数据？", "", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return false;
                }

                // The sample is imported into group -1, the same group LoadNamesFromDB reads by
                // default.
                String filepath = String.Format("{0}\\Sample\\Default.xls", Global.Instance.RootPath);
                if (System.IO.File.Exists(filepath))
                {
                    nums = NameManager.LoadNamesFromExcel(filepath, -1);

                    if (Global.IsDebugMode)
                        Log.OutputInfo("开始调用SaveNamesToDB，names：" + nums.Count.ToString());
                    SaveNamesToDB(nums, -1);
                }
            }
            return true;
        }

        #endregion

        #region 加载数据

        #region 【数据库】
        
        /// <summary>
        /// ShowDialog blocks until the wait form closes. The result is null if OutputParam is not a
        /// List&lt;Number&gt;.
        /// </summary>
        public static List<Number> LoadNamesFromDB(int groupId = -1)
        {
            WaitForm wf = new WaitForm();
            wf.InputParam1 = groupId;
            wf.Begin(new WaitForm.CallbackFunction(CallbackFunction_FromDB));
            wf.ShowDialog();
            return (wf.OutputParam as List<Number>);
        }

        private static object CallbackFunction_FromDB(WaitForm form)
        {
            int groupId = (int)form.InputParam1;

            form.OutputParam = BLL.LuckyName.query(form.progress, groupId);

            // Marked only after OutputParam is set, so the result is in place before the work
            // counts as finished.
            form.progress.IsOver = true;

            return (form.OutputParam as List<Number>);
        }
        #endregion

        #region 【储存】
        public static bool ImportExcelNamesToDB(String filepath, int groupId)
        {
            List<Number> nums = LoadNamesFromExcel(filepath, groupId);
            // A file that gave no names is refused, so the stored list stays.
            if (nums.Count == 0)
                return false;

            if (Global.IsDebugMode)
                Log.OutputInfo("开始调用SaveNamesToDB，names：" + nums.Count.ToString());

            return NameManager.SaveNamesToDB(nums, groupId);
        }

        public static Boolean SaveNamesToDB(List<Number> names, int groupId)
        {
            if (Global.IsDebugMode)
                Log.OutputInfo("正在清除数据：" + groupId.ToString());

            // The group's stored names are cleared first. New ones are added only if that clear
            // succeeds; a failed clear returns false and leaves the goals as they were.
            if (BLL.LuckyName.clear(groupId))
            {
                // Goals prepared from the old list are drawn no more; the rounds left prepare anew.
                BLL.Goal.clear();
                if (Global.IsDebugMode)
                    Log.OutputInfo("正在保存到数据：" + names.Count.ToString());

                // batch_add gets the whole list with whatever GroupId each record carries. The
                // groupId argument only selects what is cleared.
                return BLL.LuckyName.batch_add(names);
            }
            return false;
        }

        #endregion

        #region 【文件】
        public static List<Number> LoadNamesFromExcel(String filepath, int groupId)
        {
            WaitForm wf = new WaitForm();
            wf.InputParam1 = filepath;
            wf.InputParam2 = groupId;
            wf.Begin(new WaitForm.CallbackFunction(CallbackFunction_ImportExcel));
            wf.ShowDialog();
            return (wf.OutputParam as List<Number>);
        }

        private static object CallbackFunction_ImportExcel(WaitForm form)
        {
            // LoadNamesFromExcel stored the path and the group id, in that order. The int unbox
            // throws if the group id was stored as another type.
            string filepath = form.InputParam1.ToString();
            int groupId = (int)form.InputParam2;

            List<Number> repeatNames = new List<Number>();

            if (Global.IsDebugMode)
                Log.OutputInfo("开始导入：" + filepath);
            form.OutputParam = _LoadNamesFromExcelFile(filepath, out repeatNames, form.progress, groupId);

            List<Number> nums = form.OutputParam as List<Number>;

            if (Global.IsDebugMode)
                Log.OutputInfo("映射完毕：" + nums.Count.ToString());

            if (form.progress != null)
                form.progress.Message = "正在查重...";
            // c is the 1-based position of the record in the loaded list. It counts records, not
            // spreadsheet rows, so header rows are left out: the third record reports as 3.
            int c = 1;
            int failCounter = 1;
            // htLines maps each key to the position where it first appeared. A later match names
            // both positions: key A at 2 and again at 5 gives "A : 第5行与第2行".
            Hashtable htLines = new Hashtable();
            String msg = "";
            foreach (Number t in nums)
            {
                Boolean isFound = false;
                if (t.KeyValue == null)
                {
                    isFound = true;

                    msg += String.Format("无法读取第{0}行名单中的关键字段\r\n", c);
                }
                else if (htLines.Contains(t.KeyValue))
                {
                    isFound = true;

                    msg += String.Format("{0} : 第{1}行与第{2}行\r\n", t.KeyValue, c, htLines[t.KeyValue].ToString());
                }
                else
                {
                    htLines.Add(t.KeyValue, c);
                }

                // failCounter counts the rows with a missing or repeated key; the eleventh such row
                // ends the scan.
                if (isFound && failCounter > 10)
                {
                    msg += "...";
                    break;
                }

                if (isFound)
                    failCounter += 1;
                c += 1;
            }

            if (form.progress != null)
                form.progress.Message = "处理完毕，正在完成显示";

            // Problems are only reported. The returned list still holds every record, including
            // those with a missing or repeated key.
            if (!String.IsNullOrEmpty(msg))
            {
                msg = String.Format("(1) 表格设计中是否已设置正确的唯一标识\r\n(2) 表格设计中唯一标识对应的数据来源是否正确\r\n(3) 名单中唯一标识列的值是否存在重复\r\n\r\n重复名单<超过10个，仅显示前10个>：\r\n{0}", msg);

                MessageBox.Show(msg, "唯一标识出现重复，请确认如下内容：");
            }

            form.progress.IsOver = true;

            return (form.OutputParam as List<Number>);
        }

        private static List<Number> _LoadNamesFromExcelFile(string filepath, out List<Number> repeatNames, ProgressInfo progressInfo, int groupId)
        {
            // Number of heading rows passed to the Excel reader. An empty setting means one.
            String headRows = Obremex.CommonLib.App.Global.config.getValue("ImportHeadRowCount");
            if (String.IsNullOrEmpty(headRows)) headRows = "1";
            int headRowCount = int.Parse(headRows);

            String joinFlag = "";

            String spaceNumber = Obremex.CommonLib.App.Global.config.getValue("ImportSpaceNumber");
            // If TryParse fails, spaceCount is set to 0 and the loop adds nothing, so the check
            // after the loop falls back to a single space. A setting of "3" gives three spaces.
            int spaceCount = 1;
            int.TryParse(spaceNumber, out spaceCount);
            for (int i = 0; i < spaceCount; i++)
            {
                joinFlag = joinFlag + " ";
            }
            if (String.IsNullOrEmpty(joinFlag)) joinFlag = " ";

            repeatNames = new List<Number>();
            List<Number> nums = new List<Number>();
            List<Number> retNums = new List<Number>();
            try
            {
                if (progressInfo != null)
                    progressInfo.Message = "正在读取Excel文件...";

                if (Global.IsDebugMode)
                    Log.OutputInfo("正在读取Excel文件：" + filepath);

                System.Data.DataTable _dt = new System.Data.DataTable();
                // The extension is compared in lower case. .xlsx goes to Load07File; anything
                // else, .xls included, goes to Load03File.
                if (ioPath.getExtName(filepath).ToLower() == ".xlsx")
                {
                    _dt = Obremex.CommonLib.Util.ExcelIOHelper.Instance.Load07File(filepath, headRowCount);
                }
                else
                {
                    _dt = Obremex.CommonLib.Util.ExcelIOHelper.Instance.Load03File(filepath, headRowCount);
                }

                if (Global.IsDebugMode)
                    Log.OutputInfo("读取完毕，正在解析：" + _dt.Rows.Count.ToString());

                if (progressInfo != null)
                    progressInfo.Message = "正在解析Excel数据...";

                // An empty sheet shows a message and returns the empty list, which makes
                // ImportExcelNamesToDB refuse the import.
                if (_dt.Rows.Count == 0)
                {
                    MessageBox.Show("读取内容为空，请参考官网教程检查Excel文件");
                    return retNums;
                }

                foreach (System.Data.DataRow dr in _dt.Rows)
                {
                    Number num = new Number();

                    // Only the first ten columns are mapped, by position, to Col1 through Col10.
                    // Later columns are ignored, and an empty cell (DBNull) becomes an empty
                    // string.
                    for (int i = 0; i < _dt.Columns.Count; i++)
                    {
                        string value = dr[i].ToString();

                        if (i == 0)
                        {
                            num.Col1 = value;
                        }
                        else if (i == 1)
                        {
                            num.Col2 = value;
                        }
                        else if (i == 2)
                        {
                            num.Col3 = value;
                        }
                        else if (i == 3)
                        {
                            num.Col4 = value;
                        }
                        else if (i == 4)
                        {
                            num.Col5 = value;
                        }
                        else if (i == 5)
                        {
                            num.Col6 = value;
                        }
                        else if (i == 6)
                        {
                            num.Col7 = value;
                        }
                        else if (i == 7)
                        {
                            num.Col8 = value;
                        }
                        else if (i == 8)
                        {
                            num.Col9 = value;
                        }
                        else if (i == 9)
                        {
                            num.Col10 = value;
                        }
                    }
                    num.GroupId = groupId;
                    loadImage(num, filepath);

                    nums.Add(num);
                }

                // Without the "All" registration, records are accepted until 30 are held. The 31st
                // shows a message, a different one when OEMManager reports OEM, and ends the loop,
                // so a 45-row sheet yields 30 records.
                Boolean _isRegAll = Global.Instance.IsReg("All");

                foreach (Number t in nums)
                {
                    Boolean canDis = false;
                    if(_isRegAll)
                    {
                        canDis = true;
                    }
                    else
                    {
                        if (retNums.Count < 30)
                        {
                            canDis = true;
                        }
                    }
                    if (canDis)
                    {
                        retNums.Add(t);
                    }
                    else
                    {
                        if (OEMManager.Instance.isOEM)
                        {
                            MessageBox.Show("请插入加密狗");
                            break;
                        }

                        MessageBox.Show("试用版本最多允许30位参与者，本次仅读取前30名。");
                        break;
                    }
                }

                if (progressInfo != null)
                    progressInfo.Message = "读取完毕，正在完成显示";
            }
            catch (Exception e)
            {
                // Any exception is logged and the list built so far is returned, so the caller
                // gets a short or empty list rather than an error.
                Log.OutputException(e);
            }
            return retNums;
        }

        /// <summary>
        /// Reads one record per line into Col1. Lines are split on \n, stripped of \r and trimmed,
        /// so both Windows and Unix line endings work, and blank lines are dropped.
        /// </summary>
        public static List<Number> LoadNamesFromTxtFile(string filepath, out List<Number> repeatNames, ProgressInfo progressInfo, int groupId)
        {
            repeatNames = new List<Number>();
            List<Number> nums = new List<Number>();
            List<Number> retNums = new List<Number>();
            try
            {
                if (progressInfo != null)
                    progressInfo.Message = "正在读取txt文件...";

                String chartSet = Obremex.CommonLib.App.Global.config.getValue("TxtCharSet");
                // TxtCharSet names the encoding passed to Encoding.GetEncoding. An empty setting
                // uses Encoding.Default.
                Encoding encoding = String.IsNullOrEmpty(chartSet) ? Encoding.Default : Encoding.GetEncoding(chartSet);
                String content = Obremex.CommonLib.IO.File.readEntireFileContent(filepath, encoding);

                if (progressInfo != null)
                    progressInfo.Message = "正在解析txt数据...";

                foreach (String liney in content.Split('\n'))
                {
                    String line = liney.Replace("\r", "");
                    line = line.Trim();
                    Number num = new Number();
                    num.Col1 = line;

                    num.GroupId = groupId;
                    loadImage(num, filepath);
                    if(!String.IsNullOrEmpty(num.Col1))
                        nums.Add(num);
                }

                if (progressInfo != null)
                    progressInfo.Message = "正在去重...";

                // Records with an empty key are skipped. For a repeated key, the first record
                // stays in the result and the repeat moves to repeatNames with a suffix on Col1.
                // idx runs across all repeats, so the first repeat found gets "-重复1" and the next,
                // whatever its key, gets "-重复2".
                int idx = 1;
                Hashtable htNames = new Hashtable();
                Boolean _isRegAll = Global.Instance.IsReg("All");
                foreach (Number t in nums)
                {
                    if (!String.IsNullOrEmpty(t.KeyValue))
                    {
                        if (htNames.Contains(t.KeyValue))
                        {
                            t.Col1 = t.Col1 + "-重复" + idx.ToString();
                            idx++;
                            repeatNames.Add(t);
                        }
                        else
                        {
                            htNames.Add(t.KeyValue, t);

                            Boolean canDis = false;
                            if (_isRegAll)
                            {
                                canDis = true;
                            }
                            else
                            {
                                // Here the 30-record cap counts only unique keys, since repeats
                                // never reach retNums.
                                if (retNums.Count < 30)
                                {
                                    canDis = true;
                                }
                            }
                            if (canDis)
                            {
                                retNums.Add(t);
                            }
                            else
                            {
                                if (OEMManager.Instance.isOEM)
                                {
                                    MessageBox.Show("请插入加密狗");
                                    break;
                                }

                                MessageBox.Show("试用版本最多允许30位参与者，本次仅读取前30名。");
                                break;
                            }
                        }
                    }
                }

                if (progressInfo != null)
                    progressInfo.Message = "读取完毕，正在完成显示";
            }
            catch (Exception e)
            {
                Log.OutputException(e);
            }

            return retNums;
        }

        //从xxx文件夹加载图片（文件名为姓名）
        private static Boolean loadImageFromImageFile(Number name, String image_file)
        {
            Bitmap bmp = null;
            if (!System.IO.File.Exists(image_file))
            {
                return false;
            }

            // A missing file or a null bitmap from the controller returns false, which sends
            // loadImage on to the next extension.
            bmp = Manager.Instance.Controller.LoadImageFromFile(image_file);

            if (bmp == null) return false;

            // An existing entry is replaced, so when records share a key, the last picture loaded
            // wins.
            if (htImage.Contains(name.KeyValue))
            {
                htImage[name.KeyValue] = bmp;
            }
            else
            {
                htImage.Add(name.KeyValue, bmp);
            }

            return true;
        }

        //从文件夹 + txt中读取图片数据
        private static void loadImage(Number name, String filepath)
        {
            // Pictures are looked for in a folder beside the list file, named by
            // ioPath.getFileName of that file, with the record's KeyValue as the file name.
            // Extensions are tried in the order .jpg, .png, .jpeg, .gif, .bmp, and the search
            // stops at the first one that loads.
            String folder = ioPath.getFolder(filepath);
            String filenameNoExt = ioPath.getFileName(filepath);
            String image_file = String.Format("{0}\\{1}\\{2}.jpg", folder, filenameNoExt, name.KeyValue);
            if (!loadImageFromImageFile(name, image_file))
            {
                image_file = String.Format("{0}\\{1}\\{2}.png", folder, filenameNoExt, name.KeyValue);
                if (!loadImageFromImageFile(name, image_file))
                {
                    image_file = String.Format("{0}\\{1}\\{2}.jpeg", folder, filenameNoExt, name.KeyValue);
                    if (!loadImageFromImageFile(name, image_file))
                    {
                        image_file = String.Format("{0}\\{1}\\{2}.gif", folder, filenameNoExt, name.KeyValue);
                        if (!loadImageFromImageFile(name, image_file))
                        {
                            image_file = String.Format("{0}\\{1}\\{2}.bmp", folder, filenameNoExt, name.KeyValue);
                            if (!loadImageFromImageFile(name, image_file))
                            {
                                image_file = String.Format("{0}\\{1}\\{2}.jpg", folder, filenameNoExt, name.KeyValue);
                                loadImageFromImageFile(name, image_file);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
