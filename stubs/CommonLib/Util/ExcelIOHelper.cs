// Replacement for the maker's Obremex.CommonLib.Util.ExcelIOHelper: the first sheet of an Excel
// file to and from a DataTable, done for real with NPOI (.xls through HSSF, .xlsx through XSSF).
using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Obremex.CommonLib.Util
{
    public class ExcelIOHelper
    {
        public static ExcelIOHelper Instance { get; } = new ExcelIOHelper();

        /// <summary>Reads an .xls file; see Load.</summary>
        public DataTable Load03File(string path, int headRowCount)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return Load(new HSSFWorkbook(fs), headRowCount);
        }

        /// <summary>Reads an .xlsx file; see Load.</summary>
        public DataTable Load07File(string path, int headRowCount)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return Load(new XSSFWorkbook(fs), headRowCount);
        }

        /// <summary>
        /// The first sheet after its headRowCount top rows, each cell as the text Excel shows.
        /// Rows with no text in any cell are left out.
        /// </summary>
        DataTable Load(IWorkbook workbook, int headRowCount)
        {
            var table = new DataTable();
            ISheet sheet = workbook.GetSheetAt(0);
            var formatter = new DataFormatter();
            var evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
            for (int r = headRowCount; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                var values = new string[Math.Max((int)row.LastCellNum, 0)];
                bool any = false;
                for (int c = 0; c < values.Length; c++)
                {
                    ICell cell = row.GetCell(c);
                    values[c] = cell == null ? "" : formatter.FormatCellValue(cell, evaluator).Trim();
                    any |= values[c] != "";
                }
                if (!any) continue;
                while (table.Columns.Count < values.Length) table.Columns.Add();
                DataRow dr = table.NewRow();
                for (int c = 0; c < values.Length; c++) dr[c] = values[c];
                table.Rows.Add(dr);
            }
            return table;
        }

        /// <summary>Writes an .xls file; see Save.</summary>
        public bool Save03File(string path, DataTable table, int startRow) => Save(new HSSFWorkbook(), path, table, startRow);

        /// <summary>Writes an .xlsx file; see Save.</summary>
        public bool Save07File(string path, DataTable table, int startRow) => Save(new XSSFWorkbook(), path, table, startRow);

        /// <summary>
        /// One sheet: the column names in row startRow, the rows of table below them. Overwrites
        /// the file; false when it cannot be written.
        /// </summary>
        bool Save(IWorkbook workbook, string path, DataTable table, int startRow)
        {
            try
            {
                ISheet sheet = workbook.CreateSheet("Sheet1");
                IRow head = sheet.CreateRow(startRow);
                for (int c = 0; c < table.Columns.Count; c++) head.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(startRow + 1 + r);
                    for (int c = 0; c < table.Columns.Count; c++) row.CreateCell(c).SetCellValue(table.Rows[r][c].ToString());
                }
                using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write)) workbook.Write(fs);
                return true;
            }
            catch (Exception ex)
            {
                App.Log.OutputException(ex);
                return false;
            }
        }
    }
}
