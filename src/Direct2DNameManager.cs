/*
 * Loads lottery name lists from the database, from Excel sheets or from text files, and saves them
 * back to the database per group. Database loads and Excel imports run their work as a callback on
 * a modal WaitForm and read the result from its OutputParam once the dialog closes. Importing
 * clears a group's stored rows before adding the new ones. Rows read from files are capped at 30
 * unless the "All" registration check passes. Each loaded name may get a picture, cached in a
 * shared table by its key value.
 */
using BaseLib;
using Obremex.CommonLib.App;
using Obremex.CommonLib.Util;
using Obremex.Framework.Cloud;
using Obremex.LuckyDraw.BLL;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.Worker;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using App = Obremex.CommonLib.App;
using file = Obremex.CommonLib.IO.File;
using path = Obremex.CommonLib.IO.Path;

namespace Obremex.LuckyDraw
{
	public static class NameManager
	{
		#region Fields

		private static object _lockInitNames = new object();
		private static object _lockRunNames = new object();

		/// <summary>
		/// Picture cache keyed by KeyValue; loadImageFromImageFile fills it and Reload empties it.
		/// </summary>
		private static Hashtable htImage = new Hashtable();

		#endregion Fields

		#region Properties

		public static int RunNameNoGoalCount
		{
			get { return LuckyName.get_nogoal_count(true); }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns false only when the database is empty and the user declines the sample data; it
		/// returns true even if the sample file is absent.
		/// </summary>
		public static bool Reload()
		{
			htImage.Clear();

			//从数据库加载

			List<Number> names = LoadNamesFromDB();
			// An empty database offers to seed it from Sample\Default.xls under the root path,
			// saved with group -1.
			if (names.Count == 0)
			{
				DialogResult dr = MessageBox.Show("数据库无名单，是否导入测试数据？", "", MessageBoxButtons.YesNo);
				if (dr == DialogResult.No)
				{
					return false;
				}

				string filepath = string.Format("{0}\\Sample\\Default.xls", BaseGlobal.RootPath);
				if (File.Exists(filepath))
				{
					names = LoadNamesFromExcel(filepath, -1);
					if (App.Global.IsDebugMode)
						Log.OutputInfo("开始调用SaveNamesToDB，names：" + names.Count);
					SaveNamesToDB(names, -1);
				}
			}
			return true;
		}

		//从数据库载入名单
		public static List<Number> LoadNamesFromDB(int groupId = -1)
		{
			// The WaitForm runs CallbackFunction_FromDB while ShowDialog blocks, so the list is
			// ready when OutputParam is read.
			WaitForm wf = new WaitForm();
			wf.InputParam1 = groupId;
			wf.Begin(CallbackFunction_FromDB);
			wf.ShowDialog();
			return wf.OutputParam as List<Number>;
		}

		private static object CallbackFunction_FromDB(WaitForm form)
		{
			int groupId = (int)form.InputParam1;
			form.OutputParam = LuckyName.query(form.progress, groupId, "");
			// The callback marks the progress as over once the query has returned.
			form.progress.IsOver = true;
			return form.OutputParam as List<Number>;
		}

		//导入名单，入库
		public static bool ImportExcelNamesToDB(string filepath, int groupId)
		{
			List<Number> names = LoadNamesFromExcel(filepath, groupId);
			// A file that gave no names (unreadable, empty or failing to parse) is refused, so the
			// group's stored list stays.
			if (names.Count == 0)
				return false;
			if (App.Global.IsDebugMode)
				Log.OutputInfo("开始调用SaveNamesToDB，names：" + names.Count);
			return SaveNamesToDB(names, groupId);
		}

		//保存抽奖名单到数据库
		public static bool SaveNamesToDB(List<Number> names, int groupId)
		{
			if (App.Global.IsDebugMode)
				Log.OutputInfo("正在清除数据：" + groupId);
			// Rows are only added if clearing the group succeeds; a failed clear returns false and
			// adds nothing.
			if (LuckyName.clear(groupId))
			{
				if (App.Global.IsDebugMode)
					Log.OutputInfo("正在保存到数据：" + names.Count);
				return LuckyName.batch_add(names);
			}
			return false;
		}

		public static List<Number> LoadNamesFromExcel(string filepath, int groupId)
		{
			WaitForm wf = new WaitForm();
			wf.InputParam1 = filepath;
			wf.InputParam2 = groupId;
			wf.Begin(CallbackFunction_ImportExcel);
			wf.ShowDialog();
			return wf.OutputParam as List<Number>;
		}

		private static object CallbackFunction_ImportExcel(WaitForm form)
		{
			var filepath = form.InputParam1.ToString();
			int groupId = (int)form.InputParam2;
			var repeatNames = new List<Number>();
			if (App.Global.IsDebugMode)
				Log.OutputInfo("开始导入：" + filepath);
			// The duplicates list from the loader is discarded here; duplicates are only reported
			// in the message below.
			form.OutputParam = _LoadNamesFromExcelFile(filepath, out repeatNames, form.progress, groupId);

			var names = form.OutputParam as List<Number>;
			if (App.Global.IsDebugMode)
				Log.OutputInfo("映射完毕：" + names.Count);

			//校验ID是否重复
			if (form.progress != null)
				form.progress.Message = "正在查重...";
			// n is the 1-based position of the name in the loaded list, used to report both rows
			// of a clash.
			int n = 1;
			// The loop stops on the eleventh error, after its line is added, by appending "..."
			// and breaking.
			int errortimes = 1;
			Hashtable ht = new Hashtable();
			string errormsg = "";
			foreach (var name in names)
			{
				bool hasError = false;

				if (name.KeyValue == null)
				{
					hasError = true;
					errormsg += string.Format("无法读取第{0}行名单中的关键字段\r\n", n);
				}
				else if (ht.Contains(name.KeyValue))
				{
					hasError = true;
					errormsg += string.Format("{0} : 第{1}行与第{2}行\r\n", name.KeyValue, n, ht[name.KeyValue].ToString());
				}
				else
				{
					// The table maps each key to the position where it first appeared, so a later
					// clash can name both positions.
					ht.Add(name.KeyValue, n);
				}

				//错误超过10个以上不再显示
				if (hasError && errortimes > 10)
				{
					errormsg += "...";
					break;
				}

				if (hasError)
					errortimes++;

				n++;
			}

			if (form.progress != null)
				form.progress.Message = "处理完毕，正在完成显示";

			// Duplicates are reported but not removed: the full list, repeats included, is still
			// returned.
			if (!string.IsNullOrEmpty(errormsg))
			{
				errormsg = string.Format("(1) 表格设计中是否已设置正确的唯一标识\r\n(2) 表格设计中唯一标识对应的数据来源是否正确\r\n(3) 名单中唯一标识列的值是否存在重复\r\n\r\n重复名单<超过10个，仅显示前10个>：\r\n{0}", errormsg);
				MessageBox.Show(errormsg, "唯一标识出现重复，请确认如下内容：");
			}
			form.progress.IsOver = true;
			return form.OutputParam as List<Number>;
		}

		private static List<Number> _LoadNamesFromExcelFile(string filepath, out List<Number> repeatNames, ProgressInfo progressInfo, int groupId)
		{
			// The number of header rows comes from configuration and defaults to 1 when unset.
			string headRowCountString = App.Global.config.getValue("ImportHeadRowCount");
			if (string.IsNullOrEmpty(headRowCountString))
				headRowCountString = "1";
			int headRowCount = int.Parse(headRowCountString);

			string spaceString = "";
			string spaceNumberString = App.Global.config.getValue("ImportSpaceNumber");
			int spaceNumber = 1;
			// TryParse sets spaceNumber to 0 on a missing or bad value, leaving spaceString empty,
			// so the check below falls back to one space.
			int.TryParse(spaceNumberString, out spaceNumber);
			for (int i = 0; i < spaceNumber; i++)
			{
				spaceString += " ";
			}
			if (string.IsNullOrEmpty(spaceString))
				spaceString = " ";
			repeatNames = new List<Number>();
			var allnames = new List<Number>();//读取的所有数据，包含重复
			var names = new List<Number>();
			try
			{
				if (progressInfo != null) progressInfo.Message = "正在读取Excel文件...";
				if (App.Global.IsDebugMode) Log.OutputInfo("正在读取Excel文件：" + filepath);
				DataTable dt = new DataTable();
				// The extension is compared lower-cased, so ".XLSX" also picks the 2007 reader;
				// any other extension uses the 2003 reader.
				if(path.getExtName(filepath).ToLower()==".xlsx")
					dt = ExcelIOHelper.Instance.Load07File(filepath, headRowCount);
				else
					dt = ExcelIOHelper.Instance.Load03File(filepath, headRowCount);

				if (App.Global.IsDebugMode) Log.OutputInfo("读取完毕，正在解析：" + dt.Rows.Count);
				if (progressInfo != null) progressInfo.Message = "正在解析Excel数据...";
				// An empty sheet shows a message and returns the empty list before any mapping.
				if (dt.Rows.Count == 0)
				{
					MessageBox.Show("读取内容为空，请参考官网教程检查Excel文件");
					return names;
				}
				foreach (DataRow dr in dt.Rows)
				{
					Number name = new Number();
					// Only the first ten columns map to Col1 to Col10; further columns are
					// ignored. A DBNull cell becomes an empty string through ToString.
					for (int i = 0; i < dt.Columns.Count; i++)
					{
						string content = dr[i].ToString();
						if (i == 0)
							name.Col1 = content;
						else if (i == 1)
							name.Col2 = content;
						else if (i == 2)
							name.Col3 = content;
						else if (i == 3)
							name.Col4 = content;
						else if (i == 4)
							name.Col5 = content;
						else if (i == 5)
							name.Col6 = content;
						else if (i == 6)
							name.Col7 = content;
						else if (i == 7)
							name.Col8 = content;
						else if (i == 8)
							name.Col9 = content;
						else if (i == 9)
							name.Col10 = content;
					}

					name.GroupId = groupId;
					// The picture is looked up for every row, before the quota is applied.
					loadImage(name, filepath);
					allnames.Add(name);
				}

				// Unregistered copies keep the first 30 names: the 31st triggers a message and
				// ends the loop, with the text chosen by the OEM flag.
				var reg = Global.Instance.IsReg("All");
				//限制名额
				foreach (var name in allnames)
				{
					bool needadd = false;
					if (reg)
					{
						needadd = true;
					}
					else
					{
						if (names.Count < 30)
							needadd = true;
					}

					if (needadd)
						names.Add(name);
					else
					{
						if (OEMManager.Instance.isOEM)
						{
							MessageBox.Show("未获取授权，请联系软件供应商");
							break;
						}
						else
						{
							MessageBox.Show("试用版本最多允许30位参与者，本次仅读取前30名。");
							break;
						}
					}
				}

				if (progressInfo != null) progressInfo.Message = "读取完毕，正在完成显示";
			}
			catch (Exception ex)
			{
				// Any exception is logged and whatever names were gathered by then are returned,
				// so callers see an empty or short list instead of an error.
				Log.OutputException(ex);
			}
			return names;
		}

		public static List<Number> LoadNamesFromTxtFile(string filepath, out List<Number> repeatNames, ProgressInfo progressInfo, int groupId)
		{
			repeatNames = new List<Number>();
			List<Number> allnames = new List<Number>();
			List<Number> names = new List<Number>();
			try
			{
				if (progressInfo != null) progressInfo.Message = "正在读取txt文件...";
				string txtCharSet = App.Global.config.getValue("TxtCharSet");
				// The configured TxtCharSet names the encoding; when it is unset the system
				// default encoding is used.
				Encoding encode = string.IsNullOrEmpty(txtCharSet) ? Encoding.Default : Encoding.GetEncoding(txtCharSet);
				string lines = file.readEntireFileContent(filepath, encode);
				if (progressInfo != null) progressInfo.Message = "正在解析txt数据...";

				// Each line is one name in Col1: carriage returns are stripped and the text
				// trimmed, and blank lines are dropped.
				foreach (string line in lines.Split('\n'))
				{
					string content = line.Replace("\r", "");
					content = content.Trim();
					Number name = new Number();
					name.Col1 = content;
					name.GroupId = groupId;
					loadImage(name, filepath);

					if (!string.IsNullOrEmpty(name.Col1))
					{
						allnames.Add(name);
					}
				}

				if (progressInfo != null) progressInfo.Message = "正在去重...";
				//去重
				int errortimes = 1;
				Hashtable ht = new Hashtable();
				var reg = Global.Instance.IsReg("All");
				foreach (var name in allnames)
				{
					// Names with an empty key value are skipped entirely, neither kept nor
					// reported as duplicates.
					if (string.IsNullOrEmpty(name.KeyValue))
					{
						continue;
					}
					else
					{
						if (ht.Contains(name.KeyValue))//重复
						{
							// A repeat gets a numbered suffix, for example the first two repeats
							// become "X-重复1" and "Y-重复2", and goes only to repeatNames.
							name.Col1 = name.Col1 + "-重复" + errortimes;
							errortimes++;
							repeatNames.Add(name);
						}
						else
						{
							ht.Add(name.KeyValue, name);

							//限制名额
							bool needadd = false;
							// The 30-name cap counts only unique names, since repeats are diverted
							// before this check.
							if (reg)
							{
								needadd = true;
							}
							else
							{
								if (names.Count < 30)
									needadd = true;
							}

							if (needadd)
								names.Add(name);
							else
							{
								if (OEMManager.Instance.isOEM)
								{
									MessageBox.Show("未获取授权，请联系软件供应商");
									break;
								}
								else
								{
									MessageBox.Show("试用版本最多允许30位参与者，本次仅读取前30名。");
									break;
								}
							}
						}
					}
				}

				if (progressInfo != null) progressInfo.Message = "读取完毕，正在完成显示";
			}
			catch (Exception ex)
			{
				Log.OutputException(ex);
			}
			return names;
		}

		/// <summary>
		/// Returns false when the file is missing or could not be loaded, which lets loadImage try
		/// the next extension.
		/// </summary>
		private static bool loadImageFromImageFile(Number name, string image_file)
		{
			Bitmap image = null;
			if (!File.Exists(image_file))
				return false;

			image = Global.uiManager.Controller.LoadImageFromFile(image_file);

			if (image == null)
				return false;

			// A later image for the same key replaces the cached one, which is released.
			if (htImage.Contains(name.KeyValue))
			{
				Bitmap old = htImage[name.KeyValue] as Bitmap;
				if (old != null && old != image)
					old.Dispose();
				htImage[name.KeyValue] = image;
			}
			else
				htImage.Add(name.KeyValue, image);
			return true;

		}

		/// <summary>
		/// Looks for the picture in a folder named after the list file, beside it, as the key value
		/// with .jpg, .png, .jpeg, .gif or .bmp, stopping at the first that loads.
		/// </summary>
		private static void loadImage(Number name, string filepath)
		{
			string folder = path.getFolder(filepath);
			string filename = path.getFileName(filepath);
			string image_file = string.Format("{0}\\{1}\\{2}.jpg", folder, filename, name.KeyValue);
			if (!loadImageFromImageFile(name, image_file))
			{
				image_file = string.Format("{0}\\{1}\\{2}.png", folder, filename, name.KeyValue);
				if (!loadImageFromImageFile(name, image_file))
				{
					image_file = string.Format("{0}\\{1}\\{2}.jpeg", folder, filename, name.KeyValue);
					if (!loadImageFromImageFile(name, image_file))
					{
						image_file = string.Format("{0}\\{1}\\{2}.gif", folder, filename, name.KeyValue);
						if (!loadImageFromImageFile(name, image_file))
						{
							image_file = string.Format("{0}\\{1}\\{2}.bmp", folder, filename, name.KeyValue);
							if (!loadImageFromImageFile(name, image_file))
							{
								image_file = string.Format("{0}\\{1}\\{2}.jpg", folder, filename, name.KeyValue);
								loadImageFromImageFile(name, image_file);
							}
						}
					}
				}
			}
		}

		#endregion Methods
	}
}
