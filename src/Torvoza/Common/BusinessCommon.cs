/*
 * Holds the screen-side helpers shared by the promotion forms: message boxes, a row in the
 * operation log, .xls export, and reading an .xls, .xlsx or text file into a DataTable of strings
 * whose first row names the columns. The readers drop blank lines and return null when there is
 * nothing usable to read. GetFilterDataSet and AddFilter build the Name/Value/Type filter table
 * that a Find method such as KS2_GoodsHandSend.Find reads by column name.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Torvoza.Core;
using Torvoza.Eip;

namespace Torvoza.Common
{
    public static class BusinessCommon
    {
        public static void ShowMessage(string text, string caption)
        {
            MessageBox.Show(text, caption);
        }

        /// <summary>Writes one row of the operation log with the signed-in user and the time.</summary>
        public static void RecordOperateLogData(short logType, string fileName, string module, string operation, string content, string remark)
        {
            // The time is taken by the database's now(), not the client clock, and the values fill
            // @p0 to @p6 in the order listed.
            DbHelper.Execute("insert into operatelog (logtype, filename, module, operation, content, remark, userid, operatetime) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, now())",
                logType, fileName, module, operation, content, remark, GlobalObject.UserID);
        }

        /// <summary>Asks where to save, then writes the table as .xls with its column names as the header row; false when cancelled.</summary>
        public static bool ExportToExcel(DataTable table, string name)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Excel (*.xls)|*.xls", FileName = name + ".xls" })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return false;
                HSSFWorkbook book = new HSSFWorkbook();
                ISheet sheet = book.CreateSheet(name);
                // Starting at -1 puts the header at sheet row 0 and data row r at sheet row r + 1,
                // so a table of two rows fills sheet rows 0, 1 and 2.
                for (int r = -1; r < table.Rows.Count; r++)
                {
                    // Every cell is written as a string through ConvertToString, so numbers and
                    // dates land in the sheet as text and DBNull as an empty cell.
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < table.Columns.Count; c++)
                        row.CreateCell(c).SetCellValue(r < 0 ? table.Columns[c].ColumnName : ConvertService.ConvertToString(table.Rows[r][c]));
                }
                using (FileStream stream = File.Create(dialog.FileName)) book.Write(stream);
                return true;
            }
        }

        /// <summary>The first sheet of an .xls or .xlsx file as strings, the first row naming the columns; null when it has no header row or cannot be read.</summary>
        public static DataTable GetSheetData(string file, string format)
        {
            ISheet sheet;
            try
            {
                // Any failure to open or parse the file, whether it is missing, locked or not a
                // workbook, becomes a null result.
                using (FileStream stream = File.OpenRead(file)) sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
            }
            catch (Exception) { return null; }
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            if (header == null) return null;
            DataTable table = new DataTable();
            // A header text that repeats makes Columns.Add throw DuplicateNameException, and so
            // does a second blank header.
            foreach (ICell cell in header.Cells) table.Columns.Add(CellText(cell));
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                // Rows that NPOI does not hold and rows whose every cell reads as blank are
                // skipped, so gaps in the sheet leave no empty rows.
                if (row == null || row.Cells.All(c => CellText(c) == "")) continue;
                // Cells are read by position 0 up to the column count, so a row longer than the
                // header loses its extra cells and a shorter one is padded with "".
                table.Rows.Add(Enumerable.Range(0, table.Columns.Count).Select(c => CellText(row.GetCell(c))).ToArray<object>());
            }
            return table;
        }

        /// <summary>The same from a text file whose columns are split by <paramref name="format"/> (tab when empty).</summary>
        public static DataTable GetTxtData(string file, string format)
        {
            // Split needs a string array to split on a multi-character separator; an empty or null
            // format means tab.
            string[] separator = { string.IsNullOrEmpty(format) ? "\t" : format };
            string[] lines;
            // Blank lines are removed before the header is picked, so leading blank lines do not
            // become the header; only IOException is turned into null.
            try { lines = File.ReadAllLines(file).Where(l => l.Trim() != "").ToArray(); }
            catch (IOException) { return null; }
            if (lines.Length == 0) return null;
            DataTable table = new DataTable();
            foreach (string name in lines[0].Split(separator, StringSplitOptions.None)) table.Columns.Add(name.Trim());
            foreach (string line in lines.Skip(1))
            {
                string[] fields = line.Split(separator, StringSplitOptions.None);
                // A line with fewer fields than the header is padded with "" and extra fields are
                // dropped, so "a,b" under three columns gives "a", "b", "".
                table.Rows.Add(Enumerable.Range(0, table.Columns.Count).Select(c => c < fields.Length ? fields[c].Trim() : "").ToArray<object>());
            }
            return table;
        }

        /// <summary>A DataSet with one empty filter table for <see cref="AddFilter"/>.</summary>
        public static DataSet GetFilterDataSet()
        {
            DataSet filter = new DataSet();
            DataTable table = filter.Tables.Add("Filter");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Value", typeof(object));
            table.Columns.Add("Type", typeof(int));
            return filter;
        }

        public static void AddFilter(string name, object value, int type, DataTable filter)
        {
            // The values must come in the column order Name, Value, Type set up by
            // GetFilterDataSet.
            filter.Rows.Add(name, value, type);
        }

        private static string CellText(ICell cell)
        {
            if (cell == null) return "";
            // Excel keeps dates as numbers, so a date-formatted numeric cell is turned into a date
            // string first; any other number uses its default ToString.
            if (cell.CellType == CellType.Numeric && DateUtil.IsCellDateFormatted(cell)) return cell.DateCellValue.ToString("yyyy-MM-dd HH:mm:ss");
            if (cell.CellType == CellType.Numeric) return cell.NumericCellValue.ToString();
            return cell.ToString().Trim();
        }
    }
}
