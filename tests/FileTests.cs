/*
 * Tests the export, template download and import of promotion rules. Sheets are built with NPOI,
 * imports run against .xls, .xlsx and tab-separated text, and results are read back from the
 * grid's DataTable and from the database through DbHelper. Every test opens a new Screen. The
 * import tests expect four stored rules at the start, so they rely on each Screen beginning from
 * that fixture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Torvoza.Core;
using Xunit;

namespace Torvoza.Kingshop.SalesPromotion.Tests
{
    public class FileTests
    {
        /// <summary>
        /// The nine header captions of the import template, in column order. Rule is one valid data
        /// row in that same order.
        /// </summary>
        private static readonly string[] Template = { "赠送类型", "原货品条形码", "金额", "数量", "赠品条形码", "组号", "电商渠道编号", "开始时间", "结束时间" };
        private static readonly string[] Rule = { "买就送", "6902001", "", "2", "6901003", "D4", "TB002", "2026-08-01 00:00:00", "2026-08-31 00:00:00" };

        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        private static List<string[]> ReadSheet(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                // Turns every row up to LastRowNum into the text of its existing cells. Cells that
                // were never created do not appear.
                return Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r).Cells.Select(c => c.ToString()).ToArray()).ToList();
            }
        }

        /// <summary>Writes the rows as an .xls, .xlsx or tab-separated text file.</summary>
        private static string WriteFile(string extension, params string[][] rows)
        {
            string path = TempFile(extension);
            if (extension == ".txt")
            {
                File.WriteAllLines(path, rows.Select(r => string.Join("\t", r)));
                return path;
            }
            // Any extension other than .txt and .xls gets an XSSF workbook, which is how the .xlsx
            // cases are written. All cells are written as strings.
            IWorkbook book = extension == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (FileStream stream = File.Create(path)) book.Write(stream);
            return path;
        }

        /// <summary>
        /// Returns a handler for the import dialog. It puts the path into the dialog's single
        /// TextBox and clicks 确定.
        /// </summary>
        private static Action<Form> ImportFile(string path)
        {
            return f =>
            {
                Screen.Find<TextBox>(f).Single().Text = path;
                Screen.Find<Button>(f).Single(b => b.Text == "确定").PerformClick();
            };
        }

        [Fact]
        public void ExportWritesTheVisibleColumnsInTemplateOrder()
        {
            using (Screen screen = new Screen())
            {
                string path = TempFile(".xls");
                Assert.Equal(new[] { "导出成功" }, screen.Click("导出", Screen.FileName(path)));
                List<string[]> sheet = ReadSheet(path);
                // The export header is the nine template captions followed by three extra visible
                // columns.
                Assert.Equal(Template.Concat(new[] { "赠品数量", "已赠数量", "是否叠加赠送" }), sheet[0]);
                Assert.Equal(new[] { "买就送", "6901001", "0", "1", "6901003", "A01", "TB001", "2026-01-01 00:00:00", "2026-12-31 23:59:00", "100", "5", "False" }, sheet[1]);
                // One header row plus the four fixture rules.
                Assert.Equal(5, sheet.Count);
                // The chosen path already ends in .xls, so the export must not add the extension a
                // second time.
                Assert.False(File.Exists(path + ".xls"));
            }
        }

        [Fact]
        public void TemplateHasTheNineColumnsAndOneBlankRow()
        {
            using (Screen screen = new Screen())
            {
                string path = TempFile(".xls");
                Assert.Equal(new[] { "下载成功" }, screen.Click("下载模板", Screen.FileName(path)));
                List<string[]> sheet = ReadSheet(path);
                Assert.Equal(Template, sheet[0]);
                // The one blank row holds nine created, empty cells, so ReadSheet returns nine
                // empty strings rather than an empty array.
                Assert.Equal(Enumerable.Repeat("", 9), sheet[1]);
                Assert.Equal(2, sheet.Count);
            }
        }

        [Fact]
        public void ImportUpsertsTheRowsOfXlsXlsxAndTextFiles()
        {
            foreach (string extension in new[] { ".xls", ".xlsx", ".txt" })
                using (Screen screen = new Screen())
                {
                    // This row matches a stored rule, so the import updates it (ID 3) rather than
                    // adding it. Its 已赠数量 "abc" is not a number and is expected to be stored as 0.
                    string[] existing = { "满就送", "", "199", "1", "6903001", "", "TB001", "2026-05-01 00:00:00", "2026-05-31 23:59:00", "9", "abc" };
                    string path = WriteFile(extension, Template.Concat(new[] { "赠品数量", "已赠数量" }).ToArray(), Rule, existing);
                    Assert.Equal(new[] { "导入成功" }, screen.Click("导入", ImportFile(path)));
                    // Only Rule is new, so it becomes ID 5. The blank 金额 in Rule is expected to be
                    // stored as 0m.
                    Assert.Equal(new object[] { 1, 2, 3, 4, 5 }, screen.Rules.Rows.Cast<DataRow>().Select(r => r["ID"]));
                    DataRow added = DbHelper.Query("select * from goodshandsend where id = 5").Rows[0];
                    Assert.Equal(new object[] { "买就送", "6902001", 0m, 2m, "D4", new DateTime(2026, 8, 1) }, new[] { added["type"], added["buybarcode"], added["paymentamount"], added["sendquantity"], added["groupname"], added["startdate"] });
                    Assert.Equal(new object[] { 9, 0 }, DbHelper.Query("select grouptotal, groupsentquantity from goodshandsend where id = 3").Rows[0].ItemArray);
                    // A whole import is expected to write exactly one 导入 entry to operatelog.
                    Assert.Equal(1, DbHelper.Query("select 1 from operatelog where operation = '导入'").Rows.Count);
                }
        }

        [Fact]
        public void ImportRefusesBadRowsWithTheirMessages()
        {
            // Copies Rule with one column replaced. For example, with(5, "") gives Rule with an
            // empty 组号.
            Func<int, string, string[]> with = (column, value) => Rule.Select((v, i) => i == column ? value : v).ToArray();
            Dictionary<string, string> cases = new Dictionary<string, string>
            {
                { "第1行赠送类型列格式错误", WriteFile(".xls", Template, with(0, "送")) },
                { "第1行原货品或赠送货品列为空", WriteFile(".xls", Template, with(1, "")) },
                { "第1行组号列为空", WriteFile(".xls", Template, with(5, "")) },
                { "第1行金额列小于0", WriteFile(".xls", Template, with(0, "满就送")) },
                { "第1行电商渠道编号为空 \n", WriteFile(".xls", Template, with(6, "")) },
                { "没有读取到数据，数据第一行必须是字段名称，请检查！", WriteFile(".txt") },
                { "没有数据导入，请检查！", WriteFile(".xls", Template) },
            };
            // The case for this message is checked with an .xls path whose content is plain text,
            // so the workbook cannot be read.
            File.WriteAllText(cases["没有读取到数据，数据第一行必须是字段名称，请检查！"] = TempFile(".xls"), "not a workbook");
            foreach (KeyValuePair<string, string> check in cases)
                using (Screen screen = new Screen())
                {
                    Assert.Equal(new[] { check.Key }, screen.Click("导入", ImportFile(check.Value)));
                    // A refused file must leave the four stored rules untouched.
                    Assert.Equal(4, DbHelper.Query("select id from goodshandsend").Rows.Count);
                }
        }

        [Fact]
        public void ImportListsUnknownAndStoppedChannelsAndWritesNothing()
        {
            using (Screen screen = new Screen())
            {
                DataTable errors = null;
                int progress = 0;
                // Removing index 5 (组号) from Rule moves 电商渠道编号 to index 5, and with() overwrites
                // it. Of the three rows, XX9 and TB003 are expected to be refused and TB001 to
                // pass.
                string path = WriteFile(".xls", Template.Where(c => c != "组号").ToArray(), with(Rule.Where((v, i) => i != 5), "买N送N", "XX9"), with(Rule.Where((v, i) => i != 5), "买N送N", "TB003"), with(Rule.Where((v, i) => i != 5), "买N送N", "TB001"));
                Assert.Empty(screen.Click("导入", ImportFile(path), f =>
                {
                    errors = (DataTable)Screen.Find<DataGridView>(f).Single().DataSource;
                    // The error form is still open at this point, so the progress bar of the
                    // waiting form shows how many rows were checked: three.
                    progress = Screen.Find<ProgressBar>(Application.OpenForms.OfType<Torvoza.Controls.FormWaiting>().Single()).Single().Value;
                    f.Close();
                }));
                Assert.Equal(new object[] { "XX9", "TB003" }, errors.Rows.Cast<DataRow>().Select(r => r["电商渠道编号"]));
                Assert.All(errors.Rows.Cast<DataRow>(), r => Assert.Equal("电商渠道不存在或者已停用", r["错误信息"]));
                Assert.Equal(3, progress);
                // One bad channel stops the whole file, so the good TB001 row is not written
                // either.
                Assert.Equal(4, DbHelper.Query("select id from goodshandsend").Rows.Count);

                // Without a 组号 column the good rows import.
                path = WriteFile(".xls", Template.Where(c => c != "组号").ToArray(), with(Rule.Where((v, i) => i != 5), "买N送N", "TB001"));
                Assert.Equal(new[] { "导入成功" }, screen.Click("导入", ImportFile(path)));
                Assert.Equal(5, DbHelper.Query("select id from goodshandsend").Rows.Count);
            }
        }

        /// <summary>
        /// Sets the type at index 0 and the channel at index 5. Index 5 is the channel only when
        /// the 组号 column has already been removed from the row.
        /// </summary>
        private static string[] with(IEnumerable<string> rule, string type, string channel)
        {
            string[] row = rule.ToArray();
            row[0] = type;
            row[5] = channel;
            return row;
        }
    }
}
