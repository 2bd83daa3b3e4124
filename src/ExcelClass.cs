using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace USB_Library
{
    /// <summary>
    /// Writes the grid to an Excel 97-2003 workbook and reads one back. An .ane file is the same
    /// format under another name.
    /// </summary>
    public class ExcelClass
    {
        private readonly string author;
        private readonly string comments;

        public ExcelClass()
        {
        }

        /// <param name="author">Goes into the file's Author property.</param>
        /// <param name="comments">Goes into the file's Comments property.</param>
        public ExcelClass(string author, string comments)
        {
            this.author = author;
            this.comments = comments;
        }

        /// <summary>
        /// One column per grid column, named as it, and one row per grid row, the new-row
        /// placeholder included, each cell as text.
        /// </summary>
        public DataTable GetDgvToTable(DataGridView dgv)
        {
            DataTable table = new DataTable();
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                table.Columns.Add(column.Name);
            }
            foreach (DataGridViewRow row in dgv.Rows)
            {
                DataRow dataRow = table.NewRow();
                for (int i = 0; i < dgv.Columns.Count; i++)
                {
                    dataRow[i] = Convert.ToString(row.Cells[i].Value);
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }

        /// <summary>
        /// One sheet: the column names in the first row, then each table row. The company, author
        /// and comments go into the document properties.
        /// </summary>
        public void Export(DataTable table, string company, string fileName)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            DocumentSummaryInformation documentInformation = PropertySetFactory.CreateDocumentSummaryInformation();
            documentInformation.Company = company;
            workbook.DocumentSummaryInformation = documentInformation;
            SummaryInformation summaryInformation = PropertySetFactory.CreateSummaryInformation();
            summaryInformation.Author = author;
            summaryInformation.Comments = comments;
            workbook.SummaryInformation = summaryInformation;

            ISheet sheet = workbook.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < table.Columns.Count; i++)
            {
                header.CreateCell(i).SetCellValue(table.Columns[i].ColumnName);
            }
            for (int r = 0; r < table.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    row.CreateCell(i).SetCellValue(Convert.ToString(table.Rows[r][i]));
                }
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }

        /// <summary>
        /// The first sheet, one table row per sheet row from the first to the last, as many
        /// columns as the widest row, each cell as its text.
        /// </summary>
        public DataTable Import(string fileName)
        {
            ISheet sheet;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                sheet = new HSSFWorkbook(stream).GetSheetAt(0);
            }
            DataTable table = new DataTable();
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                while (row != null && table.Columns.Count < row.LastCellNum)
                {
                    table.Columns.Add();
                }
            }
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                DataRow dataRow = table.NewRow();
                for (int i = 0; row != null && i < row.LastCellNum; i++)
                {
                    dataRow[i] = Convert.ToString(row.GetCell(i));
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }
    }
}
