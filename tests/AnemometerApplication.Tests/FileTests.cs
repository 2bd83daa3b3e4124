/*
 * Drives the main form through its Excel jobs: export with the company details, saving and
 * reopening an .ane record file, refusing a nine-column import, and saving to the current file.
 * Each test fills the grid from the meter's storage first, then wraps each click that opens
 * dialogs in a Dialogs scope that answers them in order and collects their texts. Afterwards the
 * written file is read back, either with NPOI's HSSFWorkbook or with ExcelClass, to check what
 * actually reached disk and not only what the form shows.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NPOI.HSSF.UserModel;
using USB_Library;
using Xunit;
using static AnemometerApplication.Tests.Ui;

namespace AnemometerApplication.Tests
{
    /// <summary>Export, import, open and save of the grid as Excel files.</summary>
    public class FileTests
    {
        [Fact]
        public void ExportWritesTheRowsAndTheCompanyInformation()
        {
            string file = TempFile("export.xls");
            Run(Meter(), form =>
            {
                // The stored records must be loaded before any file job, since an empty grid would
                // leave nothing to export or save.
                ReadStorage(form);
                Set(form, "bCompanyName", "Wind Co");
                Set(form, "bAuthor", "Ann");
                Set(form, "bFileComments", "duct 3");
                // The answers are used in order: a file name for the save dialog, then Ok for the
                // message after it, so Texts[1] is that second dialog's text.
                using (Dialogs dialogs = new Dialogs(Dialogs.FileName(file), Dialogs.Ok))
                {
                    Click(form, "btExport");
                    Assert.Equal("Export Successfully " + file, dialogs.Texts[1]);
                }
                // After an export the first tab is titled with the file's name only, without its
                // folder.
                Assert.Equal("export.xls", Get<TabControl>(form, "tabControl1").TabPages[0].Text);
            });
            using (FileStream stream = File.OpenRead(file))
            {
                // Opening the file with HSSFWorkbook proves the export is a binary .xls workbook.
                // The company lands in the document summary, while author and comments land in the
                // plain summary information.
                HSSFWorkbook workbook = new HSSFWorkbook(stream);
                Assert.Equal("Wind Co", workbook.DocumentSummaryInformation.Company);
                Assert.Equal("Ann", workbook.SummaryInformation.Author);
                Assert.Equal("duct 3", workbook.SummaryInformation.Comments);
                Assert.Equal("Wind Velocity", workbook.GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
                // Row 0 of the first sheet holds the column headers. A data row keeps the speed
                // and its unit together in one text cell, so the assertion compares strings, not
                // numbers.
                Assert.Equal("4.00m/s", workbook.GetSheetAt(0).GetRow(3).GetCell(0).StringCellValue);
            }
        }

        [Fact]
        public void AnExportedFileOpensBackIntoGridAndCharts()
        {
            string file = TempFile("records.ane");
            Run(Meter(), form =>
            {
                ReadStorage(form);
                DataGridView grid = Get<DataGridView>(form, "dataGridView");
                // Speed, temperature and direction text of the third record are kept so the
                // reopened file can be compared cell by cell.
                string[] before = { (string)grid.Rows[2].Cells[0].Value, (string)grid.Rows[2].Cells[2].Value, (string)grid.Rows[2].Cells[5].Value };
                using (new Dialogs(Dialogs.FileName(file), Dialogs.Ok))
                    Click(form, "AneToolStripMenuItem");
                Click(form, "btClear");
                // RowCount counts one row beyond the records, so a cleared grid reports 1. In the
                // same way, five records give 6 rows.
                Assert.Equal(1, grid.RowCount);

                using (new Dialogs(Dialogs.FileName(file), Dialogs.Ok))
                    Click(form, "btOpen");
                Assert.Equal(6, grid.RowCount);
                // Row headers are numbered from 1, so row index 2 is headed "3".
                Assert.Equal("3", grid.Rows[2].HeaderCell.Value);
                Assert.Equal(before, new[] { grid.Rows[2].Cells[0].Value, grid.Rows[2].Cells[2].Value, grid.Rows[2].Cells[5].Value });
                Chart chart3 = Get<Chart>(form, "chart3");
                Assert.Equal(5, Get<Chart>(form, "chart1").Series[0].Points.Count);
                // Reopening also redraws the charts from the grid. The third point carries the
                // third record's temperature in series 0 and its humidity in series 1.
                Assert.Equal(22.0, chart3.Series[0].Points[2].YValues[0], 3);
                Assert.Equal(40.0, chart3.Series[1].Points[2].YValues[0], 3);
            });
        }

        [Fact]
        public void AFileWithANinthColumnIsRefusedAndTheShownDataStays()
        {
            string file = TempFile("nine.xls");
            string broken = TempFile("broken.xls");
            DataTable table = new DataTable();
            // Nine text columns is one more than the grid's eight, which is the shape the import
            // must reject.
            for (int i = 0; i < 9; i++) table.Columns.Add("c" + i);
            for (int r = 0; r < 3; r++) table.Rows.Add("1", "2", "3", "4", "5", "6", "7", "8", "9");
            // The refused file is written with the application's own exporter, so the rejection
            // comes from the column count and not from an unreadable format.
            new ExcelClass("", "").Export(table, "", file);
            Run(Meter(), form =>
            {
                ReadStorage(form);
                using (Dialogs dialogs = new Dialogs(Dialogs.FileName(file), Dialogs.Ok))
                {
                    Click(form, "btImport");
                    Assert.Equal("Files that is error format or have been modified.", dialogs.Texts[1]);
                }
                // A refused import leaves the six rows that were already shown.
                Assert.Equal(6, Get<DataGridView>(form, "dataGridView").RowCount);

                // Save then asks for a file instead of writing over the refused one.
                using (Dialogs dialogs = new Dialogs(Dialogs.Cancel))
                {
                    Click(form, "btSave");
                    // Only the cancelled file dialog appears: save has no current file, so nothing
                    // is written over the refused one.
                    Assert.Single(dialogs.Texts);
                }

                // The same after a file that fails to load.
                File.WriteAllText(broken, "not a workbook");
                using (new Dialogs(Dialogs.FileName(broken), Dialogs.Ok))
                    Click(form, "btImport");
                using (Dialogs dialogs = new Dialogs(Dialogs.Cancel))
                {
                    Click(form, "btSave");
                    Assert.Single(dialogs.Texts);
                }
            });
            // The refused workbook still has its nine columns, so the import did not rewrite it.
            Assert.Equal(9, new ExcelClass().Import(file).Columns.Count);
            // The unreadable file is also left unchanged after its failed import and the cancelled
            // save.
            Assert.Equal("not a workbook", File.ReadAllText(broken));
        }

        [Fact]
        public void SaveWritesTheCurrentFileOrAsksForOne()
        {
            string file = TempFile("saved.xls");
            Run(Meter(), form =>
            {
                ReadStorage(form);
                TabPage tab = Get<TabControl>(form, "tabControl1").TabPages[0];
                // The first save has no current file, so it needs a file name from the save
                // dialog.
                using (new Dialogs(Dialogs.FileName(file)))
                    Click(form, "btSave");
                Assert.Equal("saved.xls", tab.Text);

                DataGridView grid = Get<DataGridView>(form, "dataGridView");
                grid.Rows.RemoveAt(0);
                // Any change to the grid marks the tab title with a trailing "*" until the next
                // save.
                Assert.Equal("saved.xls*", tab.Text);
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(form, "btSave");
                    // With a current file, save writes straight to it without opening any dialog.
                    Assert.Empty(dialogs.Texts);
                }
                Assert.Equal("saved.xls", tab.Text);
                // The saved workbook is imported again to check that the second save reached disk.
                Assert.Equal(6, new ExcelClass().Import(file).Rows.Count);

                // A file that can't be written says so, and the window stays usable. (Mono empties
                // the file before it sees the lock.)
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(form, "btSave");
                    // The open stream with FileShare.None blocks the write, and the error's
                    // message is what the single dialog shows.
                    Assert.Contains("Sharing violation", Assert.Single(dialogs.Texts));
                }
                // The wait cursor is switched off again even though the write failed.
                Assert.False(form.UseWaitCursor);
            });
        }
    }
}
