/*
 * Loads spreadsheet readings into the grid and charts, writes the grid back to a file, returns the
 * window to its start panel and shows the company-information, about and help dialogs. Each open,
 * import and export handler sets the shared FilterName field before it calls ImportFunc or
 * ExportFunc, which read that field for their file dialog. After a load, dataGridtoList parses the
 * unit-suffixed grid cells into numbers for chart1 and chart3. SaveFilePath and SaveFiles hold the
 * current file and the tab caption. The company, author and comment fields edited in the
 * information dialog are written into every export and save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Diagnostics;
using System.Data.OleDb;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Printing;
using USB_Library;

namespace AnemometerApplication
{
    public partial class Form1 : Form
    {  
        /// <summary>
        /// 公司信息
        /// </summary>        
        private void btConfig_Click(object sender, EventArgs e)
        {
            // The dialog is built once and kept in ImformationForm. A form shown with ShowDialog
            // is hidden, not disposed, when it closes, so later clicks normally take the else
            // branch and reuse the same instance.
            if (ImformationForm == null || ImformationForm.IsDisposed)
            {
                ImformationForm = new IMForm();
                // Only these three language codes are handled. Any other DefaultLanguage value
                // leaves the dialog's designer text in place.
                if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    ImformationForm.Text = "Company's Imformation";
                    ImformationForm.labelCompany.Text = "Company's Name:";
                    ImformationForm.labelAuthor.Text = "Author:";
                    ImformationForm.labelFileComments.Text = "File Comments:";
                    ImformationForm.buttonClear.Text = "Clear";
                    ImformationForm.buttonConfirm.Text = "Confirm";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    ImformationForm.Text = "公司信息";
                    ImformationForm.labelCompany.Text = "      公司名称：";
                    ImformationForm.labelAuthor.Text = "  作者：";
                    ImformationForm.labelFileComments.Text = "         备注：";
                    ImformationForm.buttonClear.Text = "清除";
                    ImformationForm.buttonConfirm.Text = "确认";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    ImformationForm.Text = "公司信息";
                    ImformationForm.labelCompany.Text = "      公司名稱：";
                    ImformationForm.labelAuthor.Text = "  作者：";
                    ImformationForm.labelFileComments.Text = "         備註：";
                    ImformationForm.buttonClear.Text = "清除";
                    ImformationForm.buttonConfirm.Text = "確認";
                }
                ImformationForm.StartPosition = FormStartPosition.CenterScreen;
                ImformationForm.MaximizeBox = false;
                ImformationForm.MinimizeBox = false;
                ImformationForm.ShowIcon = false;
                // The boxes are filled from the saved fields. ImformationForm_FormClosing writes
                // them back when the dialog closes, so the fields and the boxes stay in step
                // between showings.
                ImformationForm.textCompany.Text = bCompanyName;
                ImformationForm.textAuthor.Text = bAuthor;
                ImformationForm.textFileComments.Text = bFileComments;
                // The handler is subscribed only when a new dialog is built, so each instance
                // calls it once per closing. Subscribing again in the reuse branch would stack the
                // handler on every click.
                ImformationForm.FormClosing += new FormClosingEventHandler(ImformationForm_FormClosing);
                // The dialog is modal, so this handler waits here until it closes. By then
                // FormClosing has already copied the edits back into the fields.
                ImformationForm.ShowDialog();
            }
            else
            {
                // When the dialog is reused, the boxes are not refilled, because they still hold
                // what was last written back to the fields. Only the captions are applied again,
                // so a language change made since the dialog was built still shows.
                ImformationForm.Activate();
                if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    ImformationForm.Text = "Company's Imformation";
                    ImformationForm.labelCompany.Text = "Company's Name:";
                    ImformationForm.labelAuthor.Text = "Author:";
                    ImformationForm.labelFileComments.Text = "File Comments:";
                    ImformationForm.buttonClear.Text = "Clear";
                    ImformationForm.buttonConfirm.Text = "Confirm";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    ImformationForm.Text = "公司信息";
                    ImformationForm.labelCompany.Text = "      公司名称：";
                    ImformationForm.labelAuthor.Text = "  作者：";
                    ImformationForm.labelFileComments.Text = "         备注：";
                    ImformationForm.buttonClear.Text = "清除";
                    ImformationForm.buttonConfirm.Text = "确认";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    ImformationForm.Text = "公司信息";
                    ImformationForm.labelCompany.Text = "      公司名稱：";
                    ImformationForm.labelAuthor.Text = "  作者：";
                    ImformationForm.labelFileComments.Text = "         備註：";
                    ImformationForm.buttonClear.Text = "清除";
                    ImformationForm.buttonConfirm.Text = "確認";
                }
                ImformationForm.ShowDialog();
            }
        }
        /// <summary>
        /// This runs on every closing of the dialog, whichever button or the window's close box
        /// ends it. Whatever the boxes hold at that moment becomes the company name, author and
        /// comments that ExportFunc and btSave_Click write into files.
        /// </summary>
        private void ImformationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bFileComments = ImformationForm.textFileComments.Text;
            bAuthor = ImformationForm.textAuthor.Text;
            bCompanyName = ImformationForm.textCompany.Text; 
        }  
        /// <summary>
        /// 导出
        /// </summary>
        private void btExport_Click(object sender, EventArgs e)
        {
            // FilterName must be set before the call, because ExportFunc reads it when it builds
            // its SaveFileDialog. This command offers only the Excel filter.
            FilterName = "Excel(*.xls)|*.xls";
            ExportFunc();
        }
        /// <summary>
        /// 导入
        /// </summary>
        private void btImport_Click(object sender, EventArgs e)
        {
            // Follows the same ordering rule: ImportFunc reads FilterName when it builds its
            // OpenFileDialog.
            FilterName = "Excel(*.xls)|*.xls";
            ImportFunc();
        }
        /// <summary>
        /// 导入文件
        /// </summary>
        private void ImportFunc()
        {
            // The same ExcelClass.Import call reads the chosen file whatever extension the filter
            // offered, including .ane from the open handlers.
            ExcelClass excel = new ExcelClass();
            DataTable table = new DataTable(); 
            // The filter is whatever the calling handler put in FilterName. RestoreDirectory puts
            // the process's current directory back after the dialog closes.
            OpenFileDialog sfdWord = new OpenFileDialog
            {
                Filter = FilterName,
                RestoreDirectory = true
            };            
            // Column and row resizing by the user is switched off before the dialog opens, so it
            // stays off even if the user cancels.
            dataGridView.AllowUserToResizeColumns = false;
            dataGridView.AllowUserToResizeRows = false;
            // Cancelling returns without touching the grid, the charts or the current file name.
            if (sfdWord.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The path and the tab caption are taken before anything is read. Both failure
                    // paths below set SaveFilePath back to null, so a later Save asks for a file
                    // instead of writing to one that did not load. The tab keeps the new name
                    // either way.
                    SaveFilePath = sfdWord.FileName;
                    labelMark.Enabled = true;
                    SaveFiles = Path.GetFileName(sfdWord.FileName);
                    tabControl1.TabPages[0].Text = SaveFiles;
                    // SaveFiles stays empty while the load runs. It is set again only near the end
                    // of the try block, after the rows and the charts are in place.
                    SaveFiles = null;
                    if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                        labelMark.Text = "Loading";
                    else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                        labelMark.Text = "加载中";
                    else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                        labelMark.Text = "加載中";
                    // The wait cursor and DoEvents let the loading text and the cursor appear
                    // before the Import call, which can take a while, blocks the UI thread.
                    this.UseWaitCursor = true;
                    Application.DoEvents();                   
                    // The table comes back from ExcelClass.Import. Its shape is checked only after
                    // the trimming below.
                    table = excel.Import(sfdWord.FileName);
                    // The first and the last row returned by Import are dropped, so neither
                    // reaches the grid. With fewer than two rows, one of these two calls throws
                    // and the catch block reports the error.
                    table.Rows.Remove(table.Rows[0]);
                    table.Rows.RemoveAt(table.Rows.Count - 1);
                    // A table with more than eight columns is rejected before the grid is cleared,
                    // so the grid and charts keep what they showed before. This message is in
                    // English whatever the language setting.
                    if (table.Columns.Count > 8)
                    {
                        MessageBox.Show("Files that is error format or have been modified.");
                        SaveFilePath = null;
                        progressBar1.Value = 0;
                        labelMark.Text = "";
                        sfdWord = null;
                        this.UseWaitCursor = false;
                        return;
                    }
                    progressBar1.Maximum = table.Columns.Count;
                    progressBar1.Value = 0;
                    // The old rows are removed before the new ones are added. The three chart
                    // series are cleared below so that dataGridtoList can rebuild them from the
                    // grid alone.
                    dataGridView.Rows.Clear();
                    // The bar counts rows, and each row adds one. With 120 rows, for example, the
                    // value reaches 120 exactly as the loop ends.
                    progressBar1.Maximum = table.Rows.Count;
                    progressBar1.Value = 0;
                    int i = 0;
                    chart1.Series[0].Points.Clear();
                    chart3.Series[0].Points.Clear();
                    chart3.Series[1].Points.Clear();
                    foreach (DataRow row in table.Rows)
                    {                        
                        progressBar1.Value += 1;
                        // ItemArray yields the row's values in column order, so table column N
                        // lands in grid column N. dataGridtoList depends on this: it reads
                        // velocity from cell 0, temperature from 2, humidity from 3 and time from
                        // 6.
                        dataGridView.Rows.Add(row.ItemArray);                       
                        // Row headers are numbered from 1, so grid row i shows i + 1.
                        dataGridView.Rows[i].HeaderCell.Value = (i + 1).ToString();
                        // Calling DoEvents on each row keeps the progress bar and the grid
                        // repainting during a large load. It also lets other queued input be
                        // handled before the load finishes.
                        Application.DoEvents();
                        i++;
                    }
                    // After a load, RowsIndex is left one below the grid's RowCount. ClearBuffer
                    // resets it to 0.
                    RowsIndex = dataGridView.RowCount - 1;
                    // The charts are rebuilt from the grid, not from the table. A cell that fails
                    // to parse throws into the catch below after the grid has already been filled.
                    dataGridtoList(dataGridView);
                    dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
                    // The columns are sized once to fit every cell. After that they follow the
                    // displayed cells, as set on the line above.
                    dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);                    
                    dataGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                        labelMark.Text = "Successfully";
                    else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                        labelMark.Text = "加载成功";
                    else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                        labelMark.Text = "加載成功";
                    this.UseWaitCursor = false;
                    // Both charts get the same view: zoomed to 0 through ZoomWidth, cursor at 150
                    // and scroll position 1. This way the velocity chart and the temperature and
                    // humidity chart start out aligned.
                    chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                    chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                    chart1.ChartAreas[0].CursorX.Position = 150;
                    chart3.ChartAreas[0].CursorX.Position = 150;
                    chart1.ChartAreas[0].AxisX.ScaleView.Position = 1;
                    chart3.ChartAreas[0].AxisX.ScaleView.Position = 1;
                    labelMark.Text = "";
                    progressBar1.Value = 0;
                    // The file name goes back into SaveFiles only here, once the grid, the charts
                    // and the view settings have all succeeded. btSave_Click later shows it as the
                    // tab caption.
                    SaveFiles = Path.GetFileName(sfdWord.FileName);
                    MessageBox.Show(sfdWord.FileName + " Import Successfully");
                    sfdWord = null;
                }
                catch (Exception ex)
                {
                    // Any failure in reading, checking or filling lands here; the grid may already
                    // hold part of the new file. The save target is dropped, so Save asks for a file.
                    MessageBox.Show(ex.Message);
                    SaveFilePath = null;
                    progressBar1.Value = 0;
                    labelMark.Text = "";
                    sfdWord = null;
                    this.UseWaitCursor = false;
                }
            }
        } 
        /// <summary>
        /// 导出文件
        /// </summary>
        private void ExportFunc()
        {
            // The author and the comments go into the ExcelClass constructor, and the company name
            // goes into Export. All three current fields are therefore written along with the
            // data.
            ExcelClass excel = new ExcelClass(bAuthor, bFileComments);
            // The table is taken from the grid before the dialog opens, so it reflects the grid as
            // it was when the command ran.
            DataTable table = excel.GetDgvToTable(dataGridView);
            SaveFileDialog sfdWord = new SaveFileDialog
            {
                Filter = FilterName,
                RestoreDirectory = true
            };
            // Cancelling changes nothing: the current file name and path are kept.
            if (sfdWord.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // ExcelClass.Export writes the file whatever extension was chosen, so the .ane
                    // and .xls commands differ only in the filter they show.
                    excel.Export(table, bCompanyName, sfdWord.FileName);
                    SaveFiles = Path.GetFileName(sfdWord.FileName);
                    tabControl1.TabPages[0].Text = SaveFiles; 
                    // Remembering the path lets the next Save write straight to this file without
                    // a dialog.
                    SaveFilePath = sfdWord.FileName;
                    MessageBox.Show("Export Successfully " + sfdWord.FileName);
                    sfdWord = null;
                }
                catch (Exception ex)
                {
                    // On failure, SaveFilePath, SaveFiles and the tab caption keep their previous
                    // values.
                    MessageBox.Show(ex.Message);
                }
            }
        }           
        /// <summary>
        /// 内容示波器相对应
        /// </summary>
        /// <param name="dgv"></param>
        public void dataGridtoList(DataGridView dgv)
        {
            String strTime;
            String strVelocity;
            int velocity = 0;
            Double velocityValue;
            String strTemp;
            int temp = 0;
            Double tempValue;
            String strHumidity;
            Double humidityValue;
            // The loop walks the grid rows in order and adds at most one point per row to each of
            // three series: velocity in chart1, and temperature and humidity in chart3's first and
            // second series. Each point is keyed by the time text in cell 6.
            foreach (DataGridViewRow dgr in dgv.Rows)
            {
                // The loop stops at the first row whose velocity cell is null, such as a blank
                // trailing row. Rows after that one are not charted.
                if (dgr.Cells[0].Value == null) break;
                // On a row that passed the check above, a null time, temperature or humidity cell
                // makes ToString throw NullReferenceException. When this method is called from
                // ImportFunc, that exception lands in ImportFunc's catch.
                strTime = dgr.Cells[6].Value.ToString();
                strVelocity = dgr.Cells[0].Value.ToString();
                // The first UnitVel entry found anywhere in the text decides the unit. If one unit
                // string contains another, the earlier array entry wins. The matched index is what
                // fanUnitsConverToMS switches on.
                for (velocity = 0; velocity < UnitVel.Length; velocity++)
                {
                    if (strVelocity.Contains(UnitVel[velocity]))
                    {
                        // Removing the unit text leaves only the number. If any other text
                        // remains, double.Parse throws.
                        strVelocity = strVelocity.Replace(UnitVel[velocity], "");
                        velocityValue = fanUnitsConverToMS(strVelocity, velocity);
                        chart1.Series[0].Points.AddXY(strTime, velocityValue);
                        break;
                    }
                }
                // If no velocity unit matched above, the row adds no velocity point and moves on
                // to temperature. The three series can therefore end up with different numbers of
                // points.
                strTemp = dgr.Cells[2].Value.ToString();
                // Temperature uses the same first-match rule with UnitTemp. The matched index
                // selects the conversion in wenUnitsConverToC.
                for (temp = 0; temp < UnitTemp.Length; temp++)
                {
                    if (strTemp.Contains(UnitTemp[temp]))
                    {
                        strTemp = strTemp.Replace(UnitTemp[temp], "");
                        tempValue = wenUnitsConverToC(strTemp, temp);
                        chart3.Series[0].Points.AddXY(strTime, tempValue);
                        break;
                    }
                }
                strHumidity = dgr.Cells[3].Value.ToString();
                // Humidity needs the literal "%RH" suffix and is plotted without conversion. A
                // cell without that suffix adds no humidity point.
                if (strHumidity.Contains("%RH"))
                {
                    strHumidity = strHumidity.Replace("%RH", "");
                    // double.Parse uses the current culture. A file whose decimal separator
                    // differs from the machine's may parse to a different number or throw.
                    humidityValue = double.Parse(strHumidity);
                    chart3.Series[1].Points.AddXY(strTime, humidityValue);
                }
            }
        }           
        /// <summary>
        /// 风速单位换算成（m/s）
        /// </summary>
        /// <param name="v"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        private double fanUnitsConverToMS(String v, int units)
        {
            // Each constant is a divisor: a value in the unit at index n is divided by CHANGEn.
            // For example, "36" with index 1 gives 36 / 3.6 = 10, and "393.7" with index 2 gives
            // 393.7 / 196.85 = 2.
            const double CHANGE1 = 3.6;
            const double CHANGE2 = 196.85;
            const double CHANGE3 = 1.9438;
            const double CHANGE4 = 2.2369;
            double changed = 1;
            // Parsing happens before the switch, so a non-numeric string throws FormatException
            // for every index, including 0.
            double doubleV = double.Parse(v);
            switch (units)
            {
                // Index 0 is already the target unit and is returned unchanged. Indexes outside 0
                // to 4 reach the default case and are also returned unchanged.
                case 0:
                    return doubleV;
                case 1:
                    changed = CHANGE1;
                    break;
                case 2:
                    changed = CHANGE2;
                    break;
                case 3:
                    changed = CHANGE3;
                    break;
                case 4:
                    changed = CHANGE4;
                    break;
                default:
                    units = 0;
                    return doubleV; 
            }
            // Only indexes 1 to 4 get here. For example, index 3 with "19.438" gives 19.438 /
            // 1.9438 = 10, and index 4 with "22.369" gives 10.
            return doubleV/changed;
        }
        private double liangUnitsConverToCMM(String v, int units)
        {
            // This follows the same pattern as fanUnitsConverToMS with a single divisor. Index 1
            // divides by 35.3147, so "353.147" gives 10. Index 0 and any other index return the
            // parsed value unchanged.
            const double CHANGE1 = 35.3147;
            double changed = 1;
            double doubleV = double.Parse(v);
            switch (units)
            {
                case 0:
                    return doubleV;
                case 1:
                    changed = CHANGE1;
                    break;
                default:
                    units = 0;
                    return doubleV;
            }
            return doubleV/changed;
        } 
        /// <summary>
        /// 风温单位换算成（摄氏度）
        /// </summary>
        /// <param name="v"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        private double wenUnitsConverToC(String v, int units)
        {
            // Parsing comes first, so a non-numeric string throws FormatException whatever the
            // index.
            double doubleV = double.Parse(v);
            switch (units)
            {
                case 0:
                    return doubleV;
                case 1:
                    // Index 1 applies the Fahrenheit-to-Celsius formula: "212" gives (212 - 32) /
                    // 1.8 = 100, and "32" gives 0. Index 0 and any other index return the parsed
                    // value unchanged.
                    doubleV = (doubleV - 32)/1.8;
                    break;
                default:
                    units = 0;
                    return doubleV;
            }
            return doubleV;
        }        
        public static void ExploreFile(string filePath)
        {
            // Starts Explorer with the /select switch, which opens the folder that holds the file
            // and highlights the file.
            Process pr = new Process();
            pr.StartInfo.FileName = "explorer";
            pr.StartInfo.Arguments = "/select," + filePath;
            pr.Start();
        }
        public static void ExplorePath()
        {
            // Opens an Explorer window on the shell location named by this fixed class identifier,
            // not on a file path.
            Process.Start("explorer.exe", "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
        }
        private void btOpen_Click(object sender, EventArgs e)
        {
            // Offers .ane first and .xls second. Both go through the same ExcelClass.Import call
            // in ImportFunc.
            FilterName = "Anemometer(*.ane)|*.ane|Excel(*.xls)|*.xls";
            ImportFunc(); 
        }        
        private void btClear_Click(object sender, EventArgs e)
        {
            // ClearBuffer empties the grid and the charts. The lines that follow reset the readout
            // labels and forget the current file.
            ClearBuffer();
            labelWing.Text = "0.00";
            labelArea.Text = "0.0";
            labelAreaUnit.Text = "0.0";
            labelAngle.Text = "0";
            tabControl1.TabPages[0].Text = "*.*";
            // With no path, the next Save opens a dialog instead of writing.
            SaveFilePath = null;
            SaveFiles = null;
        }        
        private void btSave_Click(object sender, EventArgs e)
        {
            ExcelClass excel = new ExcelClass(bAuthor, bFileComments);
            // The table is built from the grid once, before the branch, and both branches export
            // that same table.
            DataTable table = excel.GetDgvToTable(dataGridView);
            // File.Exists is false for a null or empty path and for a file deleted since it was
            // loaded or saved. In each of those cases, Save falls through to the dialog below.
            if (File.Exists(SaveFilePath))
            {
                // Setting the wait cursor and calling DoEvents lets the cursor show before the
                // export blocks the UI thread.
                this.UseWaitCursor = true;
                Application.DoEvents();
                try
                {
                    // The existing file is overwritten without asking.
                    excel.Export(table, bCompanyName, SaveFilePath);
                    // SaveFiles holds the name set by the last successful load, export or save,
                    // and it goes back onto the tab here.
                    tabControl1.TabPages[0].Text = SaveFiles;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                // This runs after the catch as well, so the cursor is restored whether or not the
                // export worked.
                this.UseWaitCursor = false;
            }
            else
            {
                // Unlike ExportFunc, this dialog ignores FilterName and always offers both file
                // types.
                SaveFileDialog sfdWord = new SaveFileDialog
                {
                    Filter = "Anemometer(*.ane)|*.ane|Excel(*.xls)|*.xls",
                    RestoreDirectory = true
                };
                if (sfdWord.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        excel.Export(table, bCompanyName, sfdWord.FileName);
                        SaveFiles = Path.GetFileName(sfdWord.FileName);
                        tabControl1.TabPages[0].Text = SaveFiles;
                        SaveFilePath = sfdWord.FileName;
                        sfdWord = null;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    // Cancelling forgets the current file: the tab goes back to "*.*" and the path
                    // is cleared, so Save keeps asking until a file is chosen.
                    SaveFiles = null;
                    tabControl1.TabPages[0].Text = "*.*";
                    SaveFilePath = null;
                    sfdWord = null;
                }
            }
        } 
        /// <summary>
        /// Empties the three chart series and the grid. It resets both charts' zoom to 0 through
        /// ZoomWidth, the same span ImportFunc sets, so a load after a clear starts from the same
        /// view. RowsIndex goes back to 0.
        /// </summary>
        private void ClearBuffer()
        {
            chart1.Series[0].Points.Clear();
            chart3.Series[0].Points.Clear();
            chart3.Series[1].Points.Clear();           
            chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
            chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
            dataGridView.Rows.Clear();
            RowsIndex = 0;
        } 
        /// <summary>
        /// Returns the window to the start panel. It relocalizes the start-panel button texts,
        /// stops, disables and disposes timerSend, and restores and enables the toolbar buttons. It
        /// also disables the file and language menu items and hides the print buttons and the
        /// progress bar.
        /// </summary>
        private void btClose_Click(object sender, EventArgs e)
        {            
            if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                btMeasure.Text = "  Real Time Measure";
                // The "\n" inside the caption splits it over two lines on the button.
                btRecode.Text = " Device\n Storage";
                btErase.Text = "    Erase\n     Storage";
            }
            else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
            {
                btMeasure.Text = "  实时测量";
                btRecode.Text = "   读取仪表存储";
                btErase.Text = "    擦除仪表存儲";
            }
            else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
            {
                btMeasure.Text = "  實時測量";
                btRecode.Text = "   讀取儀表存儲";
                btErase.Text = "    擦除儀表存儲";
            }
            labelMark.Text = "";
            panelStart.Show();
            panelStart.Enabled = true;
            // The timer is stopped, disabled and then disposed here. The start-page menu item only
            // stops it.
            timerSend.Stop();
            timerSend.Enabled = false;
            timerSend.Dispose();
            // The stop button gets its gray image and is disabled. The other toolbar buttons get
            // their normal images and are enabled.
            btStop.BackgroundImage = global::AnemometerApplication.Properties.Resources.stop_gray;//stop
            btStop.BackgroundImageLayout = ImageLayout.Zoom;
            btStop.Enabled = false;
            btConfig.BackgroundImage = global::AnemometerApplication.Properties.Resources.config;//company
            btConfig.BackgroundImageLayout = ImageLayout.Zoom;
            btConfig.Enabled = true;
            btImport.BackgroundImage = global::AnemometerApplication.Properties.Resources.import;//import
            btImport.BackgroundImageLayout = ImageLayout.Zoom;
            btImport.Enabled = true;
            btOpen.BackgroundImage = global::AnemometerApplication.Properties.Resources.open;//open
            btOpen.BackgroundImageLayout = ImageLayout.Zoom;
            btOpen.Enabled = true;
            btSave.BackgroundImage = global::AnemometerApplication.Properties.Resources.save;//save
            btSave.BackgroundImageLayout = ImageLayout.Zoom;
            btSave.Enabled = true;
            btExport.BackgroundImage = global::AnemometerApplication.Properties.Resources.export;//export
            btExport.BackgroundImageLayout = ImageLayout.Zoom;
            btExport.Enabled = true;
            toolStripMenuItem2.Enabled = true; 
            settingtToolStripMenuItem.Enabled = true;
            checkBoxZoom1.Enabled = true;
            checkBoxZoom3.Enabled = true;
            // This is the same set of menu items that startPageToolStripMenuItem_Click disables,
            // so both ways back to the start panel leave the menus in the same state.
            saveasToolStripMenuItem.Enabled = false;
            AneToolStripMenuItem.Enabled = false;
            xlsToolStripMenuItem.Enabled = false;
            openToolStripMenuItem.Enabled = false;
            importToolStripMenuItem.Enabled = false;
            exportToolStripMenuItem.Enabled = false;
            startPageToolStripMenuItem.Enabled = false;
            toolStripMenuItemEnglish.Enabled = false;
            toolStripMenuItemChinese.Enabled = false;
            toolStripMenuItemFChinese.Enabled = false;
            langToolStripMenuItem.Enabled = false; 
            langToolStripMenuItem.DropDown.AllowDrop = false;
            btprintview.Hide();
            btprint.Hide();
            progressBar1.Hide();
        }      
        /// <summary>
        /// 打开
        /// </summary>        
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FilterName = "Anemometer(*.ane)|*.ane|Excel(*.xls)|*.xls";
            ImportFunc(); 
        }
        /// <summary>
        /// 导入
        /// </summary>        
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FilterName = "Excel(*.xls)|*.xls";
            ImportFunc(); 
        }
        /// <summary>
        /// 导出
        /// </summary>        
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FilterName = "Excel(*.xls)|*.xls";
            ExportFunc();
        } 
        /// <summary>
        /// 首页
        /// </summary>
        private void startPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This sets the same start-panel texts and menu state as btClose_Click, with three
            // differences. The timer is only stopped, not disabled or disposed. The toolbar
            // buttons and the zoom check boxes are left as they are. The menu items that
            // btClose_Click enables are not touched.
            if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                btMeasure.Text = "  Real Time Measure";
                btRecode.Text = " Device\n Storage";
                btErase.Text = "    Erase\n     Storage";
            }
            else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
            {
                btMeasure.Text = "  实时测量";
                btRecode.Text = "   读取仪表存储";
                btErase.Text = "    擦除仪表存儲";
            }
            else if(AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
            {
                btMeasure.Text = "  實時測量";
                btRecode.Text = "   讀取儀表存儲";
                btErase.Text = "    擦除儀表存儲";
            }
            timerSend.Stop();
            
            labelMark.Text = "";
            panelStart.Show();
            panelStart.Enabled = true;
            importToolStripMenuItem.Enabled = false;
            exportToolStripMenuItem.Enabled = false;
            startPageToolStripMenuItem.Enabled = false;
            toolStripMenuItemEnglish.Enabled = false;
            toolStripMenuItemChinese.Enabled = false;
            toolStripMenuItemFChinese.Enabled = false;
            langToolStripMenuItem.Enabled = false; 
            langToolStripMenuItem.DropDown.AllowDrop = false;
            saveasToolStripMenuItem.Enabled = false;
            AneToolStripMenuItem.Enabled = false;
            xlsToolStripMenuItem.Enabled = false;
            openToolStripMenuItem.Enabled = false;
            
            btprintview.Hide();
            btprint.Hide();
            progressBar1.Hide();
        }
        /// <summary>
        /// 退出
        /// </summary>        
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises the main form's closing events instead of ending the process directly.
            this.Close();
        }
        /// <summary>
        /// 关于
        /// </summary>        
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The about dialog uses the same build-once, reuse-later pattern as the information
            // dialog. Nothing is read back from it when it closes.
            if (Formabout == null || Formabout.IsDisposed)
            {
                Formabout = new FormAbout();               
                if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    Formabout.Text = "About";
                    Formabout.label1.Text = "Anemometer";
                    Formabout.label2.Text = "Copyright 2017-2019";
                    Formabout.label3.Text = "Version: 2.0（Built 2017-08-01）";
                    Formabout.buttonCloseAbout.Text = "Close";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    Formabout.Text = "关于";
                    Formabout.label1.Text = "风速计";
                    Formabout.label2.Text = "所有权 2017-2019";
                    Formabout.label3.Text = "版本: 2.0（建于 2017-08-01）";
                    Formabout.buttonCloseAbout.Text = "关闭";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    Formabout.Text = "關於";
                    Formabout.label1.Text = "風速計";
                    Formabout.label2.Text = "所有權 2017-2019";
                    Formabout.label3.Text = "版本: 2.0（建於 2017-08-01）";
                    Formabout.buttonCloseAbout.Text = "關閉";
                }
                // The dialog is modal, so this handler waits here until the user closes About.
                Formabout.ShowDialog();
            }
            else
            {
                // When the dialog is reused, the captions are applied again so a language change
                // since the first showing still takes effect.
                Formabout.Activate();
                if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    Formabout.Text = "About";
                    Formabout.label1.Text = "Anemometer";
                    Formabout.label2.Text = "Copyright 2017-2019";
                    Formabout.label3.Text = "Version: 2.0（Built 2017-08-01）";
                    Formabout.buttonCloseAbout.Text = "Close";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    Formabout.Text = "关于";
                    Formabout.label1.Text = "风速计";
                    Formabout.label2.Text = "所有权 2017-2019";
                    Formabout.label3.Text = "版本: 2.0（建于 2017-08-01）";
                    Formabout.buttonCloseAbout.Text = "关闭";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    Formabout.Text = "關於";
                    Formabout.label1.Text = "風速計";
                    Formabout.label2.Text = "所有權 2017-2019";
                    Formabout.label3.Text = "版本: 2.0（建於 2017-08-01）";
                    Formabout.buttonCloseAbout.Text = "關閉";
                }
                Formabout.ShowDialog();
            }
        }
        /// <summary>
        /// 公司link
        /// </summary>        
        private void linkLabel1_Click(object sender, EventArgs e)
        {
            // Process.Start with a web address hands it to the shell. On .NET Framework, where
            // shell execution is the default, this opens the default browser.
            Process.Start("http://www.company.example/");
        }
        /// <summary>
        /// 帮助
        /// </summary>        
        private void checkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help dialog keeps a single FormHelp instance like the other dialogs, and its
            // language text is set again on each showing.
            if (Formhelp == null || Formhelp.IsDisposed)
            {
                Formhelp = new FormHelp();                
                if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    Formhelp.Text = "Help";
                    Formhelp.labelHelp.Text = "Any problems occured during the use of this software, please contact our after-sales.";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    Formhelp.Text = "帮助";
                    Formhelp.labelHelp.Text = "在使用过程中如有异常，请联系我们的售后。";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    Formhelp.Text = "幫助";
                    Formhelp.labelHelp.Text = "在使用過程中如有異常，請聯繫我們的售後。";
                }
                Formhelp.ShowDialog();
            }
            else
            {
                if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    Formhelp.Text = "Help";
                    Formhelp.labelHelp.Text = "Any problems occured during the use of this softwear, please contact our after-sales.";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    Formhelp.Text = "帮助";
                    Formhelp.labelHelp.Text = "在使用过程中如有异常，请联系我们的售后。";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    Formhelp.Text = "幫助";
                    Formhelp.labelHelp.Text = "在使用過程中如有異常，請聯繫我們的售後。";
                }
                // The dialog is activated and then shown modally. The text set just above is
                // therefore already in place when it appears.
                Formhelp.Activate();
                Formhelp.ShowDialog();
            }
        }
        /// <summary>
        /// 公司信息
        /// </summary>        
        private void settingtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same steps as btConfig_Click, sharing ImformationForm and its single
            // FormClosing subscription. A change to one must be made in the other.
            if (ImformationForm == null || ImformationForm.IsDisposed)
            {
                ImformationForm = new IMForm();
                if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    ImformationForm.Text = "Company's Imformation";
                    ImformationForm.labelCompany.Text = "Company's Name:";
                    ImformationForm.labelAuthor.Text = "Author:";
                    ImformationForm.labelFileComments.Text = "File Comments:";
                    ImformationForm.buttonClear.Text = "Clear";
                    ImformationForm.buttonConfirm.Text = "Confirm";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    ImformationForm.Text = "公司信息";
                    ImformationForm.labelCompany.Text = "      公司名称：";
                    ImformationForm.labelAuthor.Text = "  作者：";
                    ImformationForm.labelFileComments.Text = "         备注：";
                    ImformationForm.buttonClear.Text = "清除";
                    ImformationForm.buttonConfirm.Text = "确认";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    ImformationForm.Text = "公司信息";
                    ImformationForm.labelCompany.Text = "      公司名稱：";
                    ImformationForm.labelAuthor.Text = "  作者：";
                    ImformationForm.labelFileComments.Text = "         備註：";
                    ImformationForm.buttonClear.Text = "清除";
                    ImformationForm.buttonConfirm.Text = "確認";
                }
                ImformationForm.StartPosition = FormStartPosition.CenterScreen;
                ImformationForm.MaximizeBox = false;
                ImformationForm.MinimizeBox = false;
                ImformationForm.ShowIcon = false;
                ImformationForm.textCompany.Text = bCompanyName;
                ImformationForm.textAuthor.Text = bAuthor;
                ImformationForm.textFileComments.Text = bFileComments;
                ImformationForm.FormClosing += new FormClosingEventHandler(ImformationForm_FormClosing);
                ImformationForm.ShowDialog();
            }
            else
            {
                ImformationForm.Activate();
                if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    ImformationForm.Text = "Company's Imformation";
                    ImformationForm.labelCompany.Text = "Company's Name:";
                    ImformationForm.labelAuthor.Text = "Author:";
                    ImformationForm.labelFileComments.Text = "File Comments:";
                    ImformationForm.buttonClear.Text = "Clear";
                    ImformationForm.buttonConfirm.Text = "Confirm";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    ImformationForm.Text = "公司信息";
                    ImformationForm.labelCompany.Text = "      公司名称：";
                    ImformationForm.labelAuthor.Text = "  作者：";
                    ImformationForm.labelFileComments.Text = "         备注：";
                    ImformationForm.buttonClear.Text = "清除";
                    ImformationForm.buttonConfirm.Text = "确认";
                }
                else if (AnemometerApplication.Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    ImformationForm.Text = "公司信息";
                    ImformationForm.labelCompany.Text = "      公司名稱：";
                    ImformationForm.labelAuthor.Text = "  作者：";
                    ImformationForm.labelFileComments.Text = "         備註：";
                    ImformationForm.buttonClear.Text = "清除";
                    ImformationForm.buttonConfirm.Text = "確認";
                }
                ImformationForm.ShowDialog();
            }
        }
        /// <summary>
        /// 导出执行
        /// </summary>        
        private void xlsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The export runs with the Excel filter only, the same as btExport_Click and
            // exportToolStripMenuItem_Click.
            FilterName = "Excel(*.xls)|*.xls";
            ExportFunc(); 
        }
        /// <summary>
        /// 导出执行
        /// </summary>        
        private void AneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the dialog filter differs from the Excel command: the file is still written by
            // ExcelClass.Export.
            FilterName = "Anemometer(*.ane)|*.ane";
            ExportFunc();
        }          
        /// <summary>
        /// 中文简体
        /// </summary>        
        private void toolStripMenuItemChinese_Click(object sender, EventArgs e)
        {
            // The code passed here is one of the three values that the handlers in this file
            // compare DefaultLanguage with.
            SetDefaultLanguage("zh-CN");
        }
        /// <summary>
        /// 英语
        /// </summary>        
        private void toolStripMenuItemEnglish_Click(object sender, EventArgs e)
        {
            // This is the "en-US" value that the English branches in this file test for.
            SetDefaultLanguage("en-US");
        }
        /// <summary>
        /// 中文繁体
        /// </summary>        
        private void toolStripMenuItemFChinese_Click(object sender, EventArgs e)
        {
            // This is the "zh-HK" value that the Traditional Chinese branches in this file test
            // for.
            SetDefaultLanguage("zh-HK");
        }
    }
}
