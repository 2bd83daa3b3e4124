/*
 * Runs the main window's data grid, its two linked charts and the timer that polls the USB device.
 * GridViewInit builds the eight fixed grid columns, and UpdateGridView appends one row per reading
 * with a 1-based number in the row header. Clicking a row parses that number back into the chart
 * cursor and scrolls both charts to it, and removing a row removes the point at the same index
 * from each chart series. btStartTimer_Click and btStop_Click switch the window between recording
 * and idle, and the zoom handlers change how much of each chart is visible.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Runtime.CompilerServices;

using UsbLibrary;
using Excel = NPOI.SS.UserModel;
using HSSF = NPOI.HSSF.UserModel;
using POIFS = NPOI.POIFS.FileSystem;
using System.Drawing.Drawing2D;
using System.Resources;

namespace AnemometerApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Double-clicking resets the view: in full-view mode it zooms chart1 back to every point,
        /// otherwise it selects a window of ZoomWidth points that ends at the cursor. For example,
        /// with ZoomWidth 50 a cursor at 80 selects 30..80, while a cursor at 30 would give a
        /// negative start, so the selection is clamped to 0..50.
        /// </summary>
        private void chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try {
                // The chart is disabled and DoEvents runs so the wait cursor is painted before the
                // zoom work blocks the UI thread; the finally block undoes both even if the zoom
                // throws.
                UseWaitCursor = true; chart1.Enabled = false; Application.DoEvents();
                if (checkBoxZoom1.Checked) chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, chart1.Series[0].Points.Count);
                else
                {
                    if (chart1.ChartAreas[0].CursorX.Position - ZoomWidth > 0)
                    {
                        chart1.ChartAreas[0].CursorX.SelectionStart = chart1.ChartAreas[0].CursorX.Position - ZoomWidth;
                        chart1.ChartAreas[0].CursorX.SelectionEnd = chart1.ChartAreas[0].CursorX.Position;
                    }
                    else
                    {
                        chart1.ChartAreas[0].CursorX.SelectionStart = 0;
                        chart1.ChartAreas[0].CursorX.SelectionEnd = ZoomWidth;
                    }
                }
                Refresh();
            }
            finally { chart1.Enabled = true; UseWaitCursor = false; }
        }

        private void checkBoxZoom1_CheckedChanged(object sender, EventArgs e)
        {
            try {
                // Checked means show the whole series and unchecked means show a ZoomWidth-wide
                // window, with the cursor selection starting at the current cursor position.
                labelLoad1.Show(); checkBoxZoom1.Enabled = false; this.UseWaitCursor = true; Application.DoEvents();
                if (checkBoxZoom1.Checked) chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, chart1.Series[0].Points.Count);
                else
                {
                    chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                    chart1.ChartAreas[0].CursorX.SelectionStart = chart1.ChartAreas[0].CursorX.Position;
                    chart1.ChartAreas[0].CursorX.SelectionEnd = chart1.ChartAreas[0].CursorX.Position + ZoomWidth;
                }
                this.Refresh();
            }
            finally { if (!timerSend.Enabled) checkBoxZoom1.Enabled = true; labelLoad1.Hide(); this.UseWaitCursor = false; }
        }

        private void checkBoxZoom3_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                labelLoad3.Show(); checkBoxZoom3.Enabled = false; this.UseWaitCursor = true; Application.DoEvents();
                // The full-view range for chart3 is taken from the point count of chart1's first
                // series, so it relies on both charts holding the same number of points.
                if (checkBoxZoom3.Checked) chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, chart1.Series[0].Points.Count);
                else
                {
                    chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                    chart3.ChartAreas[0].CursorX.SelectionStart = chart3.ChartAreas[0].CursorX.Position;
                    chart3.ChartAreas[0].CursorX.SelectionEnd = chart3.ChartAreas[0].CursorX.Position + ZoomWidth;
                }
                this.Refresh();
            }
            finally { if (!timerSend.Enabled) checkBoxZoom3.Enabled = true; labelLoad3.Hide(); this.UseWaitCursor = false; }
        }


        /// <summary>
        /// The grid is sized from the form width minus chart1's width and a 200-pixel margin. The
        /// column order set here (velocity, flow, temperature, humidity, area, direction, time,
        /// date) is what UpdateGridView fills by index and what the click handler reads cells 0 and
        /// 1 from.
        /// </summary>
        private void GridViewInit()
        {
            dataGridView.Width = this.Width - chart1.Width - 200;
            dataGridView.Columns.Clear(); dataGridView.RowHeadersWidth = 80;
            dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            dataGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewTextBoxColumn Wind_Velocity = new DataGridViewTextBoxColumn();
            Wind_Velocity.DataPropertyName = "Wind Velocity";
            Wind_Velocity.Name = "Wind Velocity";
            dataGridView.Columns.Insert(0, Wind_Velocity);
            Wind_Velocity.Selected = false;
            DataGridViewTextBoxColumn Wind_Flow = new DataGridViewTextBoxColumn();
            Wind_Flow.DataPropertyName = "Wind Flow";
            Wind_Flow.Name = "Wind Flow";
            dataGridView.Columns.Insert(1, Wind_Flow);
            Wind_Flow.Selected = false;
            DataGridViewTextBoxColumn Temperature = new DataGridViewTextBoxColumn();
            Temperature.DataPropertyName = "Temperature";
            Temperature.Name = "Temperature";
            dataGridView.Columns.Insert(2, Temperature);
            Temperature.Selected = false;
            DataGridViewTextBoxColumn Humidity = new DataGridViewTextBoxColumn();
            Humidity.DataPropertyName = "Humidity";
            Humidity.Name = "Humidity";
            dataGridView.Columns.Insert(3, Humidity);
            Humidity.Selected = false;
            DataGridViewTextBoxColumn Area = new DataGridViewTextBoxColumn();
            Area.DataPropertyName = "Area";
            Area.Name = "Area";
            dataGridView.Columns.Insert(4, Area);
            Area.Selected = false;
            DataGridViewTextBoxColumn Direction = new DataGridViewTextBoxColumn();
            Direction.DataPropertyName = "Direction/Angle";
            Direction.Name = "Direction/Angle";
            dataGridView.Columns.Insert(5, Direction);
            Direction.Selected = false;
            DataGridViewTextBoxColumn Time = new DataGridViewTextBoxColumn();
            Time.DataPropertyName = "Time";
            Time.Name = "Time";
            dataGridView.Columns.Insert(6, Time);
            Time.Selected = false;
            DataGridViewTextBoxColumn Date = new DataGridViewTextBoxColumn();
            Date.DataPropertyName = "Date";
            Date.Name = "Date";
            dataGridView.Columns.Insert(7, Date);
            Date.Selected = false;
            // Mono refuses Selected on a column outside a grid, and its auto-size mode fails while
            // columns are inserted, so both follow the inserts.
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            // The handlers are attached with +=, so each further call to this method subscribes
            // them again and each event then runs them once per call made.
            dataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(dataGridView_CellMouseClick);
            dataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(dataGridView_RowsAdded);
            dataGridView.CellMouseUp += new DataGridViewCellMouseEventHandler(dataGridView_CellMouseUp);
        }

        /// <summary>
        /// A right-click on a data row selects it and makes its first cell current before the menu
        /// opens; the menu's item handler removes the row named by CurrentCell, so that cell must
        /// be set first.
        /// </summary>
        private void dataGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                dataGridView.Rows[e.RowIndex].Selected = true;
                dataGridView.CurrentCell = dataGridView.Rows[e.RowIndex].Cells[0];
                dataGridView.ContextMenuStrip = this.dataContextMenuStrip;
                dataContextMenuStrip.Show(MousePosition);
            }
        }

        private void dataContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Any item of the menu removes the current row, except the grid's new-row placeholder,
            // which cannot be removed. Removing a row raises RowsRemoved, which also drops the
            // matching chart points.
            if (!dataGridView.Rows[dataGridView.CurrentCell.RowIndex].IsNewRow) dataGridView.Rows.RemoveAt(dataGridView.CurrentCell.RowIndex);
        }

        /// <summary>
        /// Appending a row marks the first tab title with "*" as unsaved; Form1_FormClosing
        /// compares the title against SaveFiles plus "*" to decide whether to ask before closing.
        /// Any exception here is swallowed so adding rows never fails on the title update.
        /// </summary>
        private void dataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                if (SaveFiles != null) tabControl1.TabPages[0].Text = SaveFiles + "*";
                else if (SaveFiles == "*.*") tabControl1.TabPages[0].Text = SaveFiles;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Chart points are kept aligned with grid rows by index: the removed row's index is
        /// removed from chart1 and from both chart3 series. The range check uses only chart1's
        /// count, so the chart3 series must hold at least as many points.
        /// </summary>
        private void dataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < chart1.Series[0].Points.Count)
            {
                chart1.Series[0].Points.RemoveAt(e.RowIndex);
                chart3.Series[0].Points.RemoveAt(e.RowIndex);
                chart3.Series[1].Points.RemoveAt(e.RowIndex);
            }
            if (SaveFiles != null) tabControl1.TabPages[0].Text = SaveFiles + "*";
            else if (SaveFiles == "*.*") tabControl1.TabPages[0].Text = SaveFiles;
        }

        private void dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Header clicks (negative index) and the last grid row are ignored before any cell
                // value is read.
                if (e.RowIndex < 0 || e.RowIndex >= dataGridView.RowCount - 1) return;
                // While idle, both charts are narrowed to ZoomWidth points and the chart1 axis
                // unit is taken from the clicked row. Unitv6 of 0 reads the velocity cell against
                // UnitVel, otherwise the flow cell against UnitFlow; the first unit string found
                // inside the cell text wins and its index is stored in Savei.
                if (timerSend.Enabled == false)
                {
                    chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                    chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                    if (Unitv6 == 0)
                    {
                        string SelectCellValue = dataGridView.Rows[e.RowIndex].Cells[0].Value.ToString();
                        for (int I = 0; I < UnitVel.Length; I++)
                        {
                            if (SelectCellValue.Contains(UnitVel[I]))
                            {
                                chart1.ChartAreas[0].AxisY.Title = UnitVel[I];
                                Savei = (byte)I;
                                labelUnit.Text = UnitVel[I];
                                break;
                            }
                        }
                    }
                    else
                    {
                        string SelectCellValue = dataGridView.Rows[e.RowIndex].Cells[1].Value.ToString();
                        for (int I = 0; I < UnitFlow.Length; I++)
                        {
                            if (SelectCellValue.Contains(UnitFlow[I]))
                            {
                                chart1.ChartAreas[0].AxisY.Title = UnitFlow[I];
                                Savei = (byte)I;
                                labelUnit.Text = UnitFlow[I];
                                break;
                            }
                        }
                    }
                }
                // The row header holds the 1-based row number written by UpdateGridView, so the
                // cursor lands on the point for that row.
                chart1.ChartAreas[0].CursorX.Position = double.Parse(dataGridView.Rows[e.RowIndex].HeaderCell.Value.ToString());
                Double Position1 = chart1.ChartAreas[0].AxisX.ScaleView.Position;
                int Position2 = (int)chart1.ChartAreas[0].CursorX.Position;
                // The view is moved in whole ZoomWidth steps until it contains the cursor. For
                // example, with ZoomWidth 50, view at 0 and cursor at 120, the loop reaches 50,
                // 100 and 150, then the view is set to 100 so it shows 100..150. With the view at
                // 200 and the cursor at 120, it steps down to 150 and 100 and the view is set to
                // 100.
                if (Position1 + ZoomWidth < Position2)
                {
                    do { Position1 = Position1 + ZoomWidth; } while (Position1 < Position2);
                    chart1.ChartAreas[0].AxisX.ScaleView.Position = Position1 - ZoomWidth;
                }
                else if (Position1 > Position2)
                {
                    do { Position1 = Position1 - ZoomWidth; } while (Position1 > Position2);
                    chart1.ChartAreas[0].AxisX.ScaleView.Position = Position1;
                }
                toolTip1.Hide(chart1);
                toolTip1.ToolTipIcon = ToolTipIcon.Info;
                // Point numbers are 1-based, so row n reads Points[n - 1]; the tooltip text
                // follows the language setting, and any other setting shows no tooltip.
                if (Position2 <= chart1.Series[0].Points.Count)
                {
                    string Index = Position2.ToString();
                    string YValue = string.Format("{0:F2}", chart1.Series[0].Points[Position2 - 1].YValues[0]);
                    if(Properties.Settings.Default.DefaultLanguage == "zh-CN") toolTip1.Show("Y: " + YValue + "\r\n序号: " + Index, chart1, 1000);
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") toolTip1.Show("Y: " + YValue + "\r\n序號: " + Index, chart1, 1000);
                    else if (Properties.Settings.Default.DefaultLanguage == "en-US") toolTip1.Show("Y: " + YValue + "\r\nIndex: " + Index, chart1, 1000);
                }
                chart3.ChartAreas[0].CursorX.Position = double.Parse(dataGridView.Rows[e.RowIndex].HeaderCell.Value.ToString());
                // chart3 gets the same step-wise scroll as chart1, so both charts show the clicked
                // row.
                Double Position3 = chart3.ChartAreas[0].AxisX.ScaleView.Position;
                int Position4 = (int)chart3.ChartAreas[0].CursorX.Position;
                if (Position3 + ZoomWidth < Position4)
                {
                    do { Position3 = Position3 + ZoomWidth; } while (Position3 < Position4);
                    chart3.ChartAreas[0].AxisX.ScaleView.Position = Position3 - ZoomWidth;
                }
                else if (Position3 > Position4)
                {
                    do { Position3 = Position3 - ZoomWidth; } while (Position3 > Position4);
                    chart3.ChartAreas[0].AxisX.ScaleView.Position = Position3;
                }
                toolTip2.Hide(chart3);
                toolTip2.ToolTipIcon = ToolTipIcon.Info;
                // The bound is checked against chart3's first series, but the index comes from
                // chart1's cursor, which is the same row number parsed from the header.
                if (Position2 <= chart3.Series[0].Points.Count)
                {
                    string Index = Position2.ToString();
                    string TValue = string.Format("{0:F2}", chart3.Series[0].Points[Position2 - 1].YValues[0]);
                    string RHValue = string.Format("{0:F2}", chart3.Series[1].Points[Position2 - 1].YValues[0]);
                    if (Properties.Settings.Default.DefaultLanguage == "zh-CN") toolTip2.Show("温度: " + TValue + "\r\n湿度: " + RHValue + "\r\n序号: " + Index, chart3, 1000);
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") toolTip2.Show("溫度: " + TValue + "\r\n濕度: " + RHValue + "\r\n序號: " + Index, chart3, 1000);
                    else if (Properties.Settings.Default.DefaultLanguage == "en-US") toolTip2.Show("Tem: " + TValue + "\r\nHum: " + RHValue + "\r\nIndex: " + Index, chart3, 1000);
                }
            }
            catch (Exception EX)
            {
                // A failed parse or lookup in any of the steps above is reported in a message box
                // instead of propagating out of the event.
                MessageBox.Show(EX.Message);
            }
        }

        /// <summary>
        /// Appends one reading as a formatted row, with each value followed by the unit chosen by
        /// its own unit index. Angle picks one of eight 45-degree sectors centred on multiples of
        /// 45: 30 falls in 23..68 and gives index 1, while 350 or any value below 23, including
        /// negatives, gives 0.
        /// </summary>
        private void UpdateGridView(double Velocity, double Flow, double T,double RH, string X, double Area, double Angle)
        {
            int DAngle = 0;
            if (Angle >= 338 || Angle < 23) DAngle = 0;
            else if (Angle >= 23 && Angle < 68) DAngle = 1;
            else if (Angle >= 68 && Angle < 113) DAngle = 2;
            else if (Angle >= 113 && Angle < 158) DAngle = 3;
            else if (Angle >= 158 && Angle < 203) DAngle = 4;
            else if (Angle >= 203 && Angle < 248) DAngle = 5;
            else if (Angle >= 248 && Angle < 293) DAngle = 6;
            else if (Angle >= 293 && Angle < 338) DAngle = 7;

            // RowsIndex is counted separately from the grid's own row index.
            int RowIndex = dataGridView.Rows.Add();
            RowsIndex++;
            // The header holds RowIndex + 1 as text, which dataGridView_CellMouseClick parses back
            // into the chart cursor position.
            dataGridView.Rows[RowIndex].HeaderCell.Value = (RowIndex + 1).ToString();
            dataGridView.Rows[RowIndex].Cells[0].Value = Velocity.ToString("F2") + UnitVel[Unitv4];
            dataGridView.Rows[RowIndex].Cells[1].Value = Flow.ToString("F2") + UnitFlow[Unitv38];
            dataGridView.Rows[RowIndex].Cells[2].Value = T.ToString("F1") + UnitTemp[Unitv52];
            dataGridView.Rows[RowIndex].Cells[3].Value = RH.ToString("F1") + "%RH";
            dataGridView.Rows[RowIndex].Cells[4].Value = Area.ToString() + UnitArea[Unitv22];
            dataGridView.Rows[RowIndex].Cells[5].Value = Direction[DAngle] + Angle.ToString() + "°";
            // Time and date are filled only once recording has started, that is, after
            // btStartTimer_Click sets RecodeFlag.
            if (RecodeFlag)
            {
                dataGridView.Rows[RowIndex].Cells[6].Value = X;
                dataGridView.Rows[RowIndex].Cells[7].Value = System.DateTime.Now.ToString("MM-dd-yyyy");
            }
            // Scrolling to the new row keeps the latest reading visible while rows arrive.
            dataGridView.FirstDisplayedScrollingRowIndex = RowIndex;
        }
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only when the tab title carries the unsaved "*" marker and the
            // grid has rows; otherwise the form closes without asking.
            if (tabControl1.TabPages[0].Text == SaveFiles + "*" && dataGridView.Rows.Count > 0)
            {
                string S = ""; string T = "";
                if (Properties.Settings.Default.DefaultLanguage == "zh-CN") { S = "文件尚未保存，是否关闭？"; T = "提示"; }
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") { S = "文件尚未保存，是否關閉？"; T = "提示"; }
                else if (Properties.Settings.Default.DefaultLanguage == "en-US") { S = "Files have not been saved, really shut down?"; T = "Tip"; }
                // On OK the USB object and the timer are released and Environment.Exit ends the
                // process at once; on Cancel e.Cancel keeps the window open.
                if (MessageBox.Show(S, T, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    e.Cancel = false;
                    usb.Dispose();
                    timerSend.Enabled = false;
                    timerSend.Dispose();
                    this.Dispose();
                    Application.Exit();
                    Environment.Exit(Environment.ExitCode);
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Recording starts only when OpenEn is set. RecodeFlag is set even if the timer is already
        /// running, and from then on UpdateGridView fills the time and date columns.
        /// </summary>
        private void btStartTimer_Click(object sender, EventArgs e)
        {
            try
            {
                if (OpenEn)
                {
                    RecodeFlag = true;
                    if (timerSend.Enabled == false)
                    {
                        // While recording, the buttons and menu items that change settings, files
                        // or data are disabled and shown with gray images; btStop_Click restores
                        // every one of them.
                        timerSend.Enabled = true;
                        timerSend.Start();
                        btStartTimer.BackgroundImage = global::AnemometerApplication.Properties.Resources.start_gray;
                        btStartTimer.BackgroundImageLayout = ImageLayout.Zoom;
                        btStartTimer.Enabled = false;
                        btStop.BackgroundImage = global::AnemometerApplication.Properties.Resources.stop;
                        btStop.BackgroundImageLayout = ImageLayout.Zoom;
                        btStop.Enabled = true;
                        btQuit.BackgroundImage = global::AnemometerApplication.Properties.Resources.quit;
                        btQuit.BackgroundImageLayout = ImageLayout.Zoom;
                        btQuit.Enabled = true;
                        btConfig.BackgroundImage = global::AnemometerApplication.Properties.Resources.config_gary;
                        btConfig.BackgroundImageLayout = ImageLayout.Zoom;
                        btConfig.Enabled = false;
                        btExport.BackgroundImage = global::AnemometerApplication.Properties.Resources.export_gray;
                        btExport.BackgroundImageLayout = ImageLayout.Zoom;
                        btExport.Enabled = false;
                        btImport.BackgroundImage = global::AnemometerApplication.Properties.Resources.import_gray;
                        btImport.BackgroundImageLayout = ImageLayout.Zoom;
                        btImport.Enabled = false;
                        btOpen.BackgroundImage = global::AnemometerApplication.Properties.Resources.open_gray;
                        btOpen.BackgroundImageLayout = ImageLayout.Zoom;
                        btOpen.Enabled = false;
                        btSave.BackgroundImage = global::AnemometerApplication.Properties.Resources.save_gray;
                        btSave.BackgroundImageLayout = ImageLayout.Zoom;
                        btSave.Enabled = false;
                        importToolStripMenuItem.Enabled = false;
                        exportToolStripMenuItem.Enabled = false;
                        startPageToolStripMenuItem.Enabled = false;
                        toolStripMenuItem2.Enabled = false;
                        settingtToolStripMenuItem.Enabled = false;
                        saveasToolStripMenuItem.Enabled = false;
                        AneToolStripMenuItem.Enabled = false;
                        xlsToolStripMenuItem.Enabled = false;
                        openToolStripMenuItem.Enabled = false;
                    }
                    // Unchecking a zoom checkbox raises its CheckedChanged handler, which switches
                    // that chart to the ZoomWidth window; the timer is already enabled here, so
                    // that handler leaves the checkbox disabled.
                    if (checkBoxZoom1.Checked) checkBoxZoom1.Checked = false;
                    if (checkBoxZoom3.Checked) checkBoxZoom3.Checked = false;
                    // The zoom checkboxes stay disabled for the whole recording and are re-enabled
                    // only in btStop_Click.
                    checkBoxZoom1.Enabled = false;
                    checkBoxZoom3.Enabled = false;
                }
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message);
            }
        }

        /// <summary>
        /// Each tick sends one 65-byte output report to the selected USB device; byte 0 is left at
        /// zero.
        /// </summary>
        private void timerSend_Tick(object sender, EventArgs e)
        {
            try
            {
                byte[] Table = new byte[65];
                Table[1] = 0x52;//第一字节为 0x00，第二字节为  0x52，KEY第三字节，故设      
                Table[2] = 0x30;
                usb.SpecifiedDevice.SendData(Table);

                
                // The state label is set to the disconnected text in the current language after
                // each send.
                if(Properties.Settings.Default.DefaultLanguage == "zh-CN") labelState.Text = "未连接设备";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") labelState.Text = "未連接設備";
                else if (Properties.Settings.Default.DefaultLanguage == "en-US") labelState.Text = "Disconnected";

            }
            catch (Exception EX)
            {
                // Measuring stops as Stop does, so a failing send shows one message, not one a tick.
                btStop_Click(sender, e);
                MessageBox.Show(EX.Message);
            }
        }


        /// <summary>
        /// Returns the window to the idle state: the timer is stopped and disposed, and every
        /// control disabled by btStartTimer_Click is enabled again with its normal image.
        /// RecodeFlag is left set, so later rows still get time and date.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            timerSend.Stop();
            timerSend.Enabled = false;
            timerSend.Dispose();            
            btStop.BackgroundImage = global::AnemometerApplication.Properties.Resources.stop_gray;
            btStop.BackgroundImageLayout = ImageLayout.Zoom;
            btStop.Enabled = false;
            btStartTimer.BackgroundImage = global::AnemometerApplication.Properties.Resources.start;
            btStartTimer.BackgroundImageLayout = ImageLayout.Zoom;
            btStartTimer.Enabled = true;
            btConfig.BackgroundImage = global::AnemometerApplication.Properties.Resources.config;
            btConfig.BackgroundImageLayout = ImageLayout.Zoom;
            btConfig.Enabled = true;
            btImport.BackgroundImage = global::AnemometerApplication.Properties.Resources.import;
            btImport.BackgroundImageLayout = ImageLayout.Zoom;
            btImport.Enabled = true;
            btOpen.BackgroundImage = global::AnemometerApplication.Properties.Resources.open;
            btOpen.BackgroundImageLayout = ImageLayout.Zoom;
            btOpen.Enabled = true;
            btSave.BackgroundImage = global::AnemometerApplication.Properties.Resources.save;
            btSave.BackgroundImageLayout = ImageLayout.Zoom;
            btSave.Enabled = true;
            btExport.BackgroundImage = global::AnemometerApplication.Properties.Resources.export;
            btExport.BackgroundImageLayout = ImageLayout.Zoom;
            btExport.Enabled = true;
            toolStripMenuItem2.Enabled = true;
            settingtToolStripMenuItem.Enabled = true;
            checkBoxZoom1.Enabled = true;
            checkBoxZoom3.Enabled = true;
            saveasToolStripMenuItem.Enabled = true;
            AneToolStripMenuItem.Enabled = true;
            xlsToolStripMenuItem.Enabled = true;
            openToolStripMenuItem.Enabled = true;
            exportToolStripMenuItem.Enabled = true;
            importToolStripMenuItem.Enabled = true;
            startPageToolStripMenuItem.Enabled = true;
        }

        private void btQuit_Click(object sender, EventArgs e)
        {
            // Close raises Form1_FormClosing, so quitting with unsaved rows still asks first.
            Close();
        }
    }
}
