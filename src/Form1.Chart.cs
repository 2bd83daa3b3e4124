/*
 * Keeps two charts in step with the measurements: chart1 plots one series that switches between
 * velocity and flow, and chart3 plots temperature and humidity. ChartInit builds the chart areas,
 * the series, the zoom window and the cursors, and attaches the click handlers, so it must run
 * before the other methods touch Series[0] or Series[1]. UpdateChart appends one live sample at a
 * time and scrolls to the newest point. The label TextChanged handlers clear a series and rebuild
 * it from the rows in dataGridView, converting each stored value to the unit now selected. The
 * click and double-click handlers read the X cursor as a 1-based point index and use the shared
 * ZoomWidth.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace AnemometerApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Appends one sample to both charts and narrows the visible window as the history grows.
        /// Errors are shown in a MessageBox and are not rethrown.
        /// </summary>
        private void UpdateChart(double Vel, double Flow, double T, double RH, string X)
        {
            try
            {
                // The point count of chart1 drives the zoom for both charts, so their windows keep
                // the same width. The ZoomWidth check means Zoom runs only when a threshold is
                // crossed, not on every sample. For example, at 20000 points the window shrinks to
                // 200, and at 40000 it shrinks to 100. Below 20000 the window set by ChartInit is
                // kept.
                if (chart1.Series[0].Points.Count >= 40000 && ZoomWidth != 100)
                {
                    ZoomWidth = 100;
                    chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                    chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                }
                else if (chart1.Series[0].Points.Count >= 20000 && chart1.Series[0].Points.Count < 40000 && ZoomWidth != 200)
                {
                    ZoomWidth = 200;
                    chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                    chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
                }

                // When Unitv6 is 0, chart1 plots velocity, and any other value plots flow.
                // labelUnit_TextChanged makes the same choice, so live points and rebuilt points
                // share one quantity.
                double XX;
                if (Unitv6 == 0) XX = Vel; else XX = Flow;

                //更新X轴（滚动）
                this.chart1.Series[0].Points.AddXY(X, XX);
                // Temperature and humidity go into series 0 and 1 of chart3 with the same X label,
                // so the two series always stay the same length during live updates.
                this.chart3.Series[0].Points.AddXY(X, T);
                this.chart3.Series[1].Points.AddXY(X, RH);
                // Scrolling to the last point after each add keeps the newest sample inside the
                // zoom window.
                this.chart1.ChartAreas[0].AxisX.ScaleView.Scroll(ScrollType.Last);
                this.chart3.ChartAreas[0].AxisX.ScaleView.Scroll(ScrollType.Last);
            }
            catch (Exception xe) { MessageBox.Show(xe.Message); }
        }

        /// <summary>
        /// Rebuilds the chart1 series from the grid after the unit label changes. Column 0 holds
        /// velocity text and column 1 holds flow text, and Unitv6 picks which one is read.
        /// </summary>
        private void labelUnit_TextChanged(object sender, EventArgs e)
        {
            try
            {

                // The series is cleared first, so the whole series is rebuilt and no old-unit
                // points stay mixed with new ones.
                this.chart1.Series[0].Points.Clear();
                string T;
                if (Unitv6 == 0)
                {
                    foreach (DataGridViewRow row in this.dataGridView.Rows)
                    {
                        // Reading stops at the first row whose value cell is empty, which covers
                        // the blank new-row line at the end of the grid. Any later rows are not
                        // plotted.
                        if (row.Cells[0].Value == null) break;
                        // Column 6 holds the time label when it has one; otherwise the row header
                        // text becomes the X label.
                        if (row.Cells[6].Value == null)
                        {
                            T = row.HeaderCell.Value.ToString();
                        }
                        else
                        {
                            T = row.Cells[6].Value.ToString();
                        }
                        string L = row.Cells[0].Value.ToString();
                        // The first unit string in UnitVel that the cell contains is used, so the
                        // order of the array decides which unit matches when one unit string is
                        // contained in another.
                        for (int i = 0; i < UnitVel.Length; i++)
                        {
                            if (L.Contains(UnitVel[i]))
                            {
                                // Removing the unit text leaves only the number. For example, a
                                // cell holding "3.2" followed by UnitVel[i] becomes "3.2", which
                                // is then passed with its unit index i to be converted.
                                L = L.Replace(UnitVel[i], "");
                                double X = fanUnitsConverToMS(L, i);
                                // While timerSend is running, the target unit comes from Unitv4;
                                // otherwise it comes from Savei. The flow branch makes the same
                                // choice between Unitv38 and Savei.
                                if (!timerSend.Enabled)
                                {
                                    X = fanUnitsConver(X, Savei);
                                }
                                else
                                {
                                    X = fanUnitsConver(X, Unitv4);
                                }
                                this.chart1.Series[0].Points.AddXY(T, X);
                                // After the first matching unit the loop stops, so each row adds
                                // at most one point. A row whose text contains no known unit adds
                                // nothing.
                                break;
                            }
                        }//for
                    }//foreach
                }
                else
                {
                    foreach (DataGridViewRow row in this.dataGridView.Rows)
                    {
                        // This is the flow branch. It follows the same steps as the velocity
                        // branch, but it reads column 1, matches against UnitFlow and uses the
                        // flow conversion functions.
                        if (row.Cells[1].Value == null) break;
                        if (row.Cells[6].Value == null)
                        {
                            T = row.HeaderCell.Value.ToString();
                        }
                        else
                        {
                            T = row.Cells[6].Value.ToString();
                        }
                        string L = row.Cells[1].Value.ToString();
                        for (int i = 0; i < UnitFlow.Length; i++)
                        {
                            if (L.Contains(UnitFlow[i]))
                            {
                                L = L.Replace(UnitFlow[i], "");
                                double X = liangUnitsConverToCMM(L, i);
                                if (!timerSend.Enabled)
                                {
                                    X = liangUnitsConver(X, Savei, 0);
                                }
                                else
                                {
                                    X = liangUnitsConver(X, Unitv38, 0);
                                }
                                this.chart1.Series[0].Points.AddXY(T, X);
                                break;
                            }
                        }//for
                    }//foreach
                }
            }
            catch (Exception xe) { MessageBox.Show(xe.Message); }
        }

        /// <summary>
        /// Rebuilds only the temperature series (chart3 series 0) from grid column 2 after the
        /// temperature unit changes, using the same row, time-label and unit-matching rules as
        /// labelUnit_TextChanged. The humidity series is left as it is.
        /// </summary>
        private void labelT_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.chart3.Series[0].Points.Clear();
                //判断单位
                foreach (DataGridViewRow row in this.dataGridView.Rows)
                {
                    if (row.Cells[2].Value == null) break;

                    string T;
                    if (row.Cells[6].Value == null)
                    {
                        T = row.HeaderCell.Value.ToString();
                    }
                    else
                    {
                        T = row.Cells[6].Value.ToString();
                    }
                    string L = row.Cells[2].Value.ToString();
                    for (int i = 0; i < UnitTemp.Length; i++)
                    {
                        if (L.Contains(UnitTemp[i]))
                        {
                            L = L.Replace(UnitTemp[i], "");
                            // The stripped number and its unit index go to wenUnitsConverToC. The
                            // result is then re-expressed in the unit selected by Unitv52 before
                            // it is plotted.
                            double X = wenUnitsConverToC(L, i);
                            X = wenUnitsConver(X, Unitv52);
                            this.chart3.Series[0].Points.AddXY(T, X);
                            break;
                        }
                    }//for
                }//foreach
            }
            catch (Exception xe) { MessageBox.Show(xe.Message); }
        }

        /// <summary>
        /// Replaces every chart area and series, so any points already plotted are lost. It must
        /// run before UpdateChart or the click handlers, because they index Series[0], Series[1]
        /// and ChartAreas[0].
        /// </summary>
        public void ChartInit()
        {
            //设置属性
            chart1.ChartAreas.Clear();
            ChartArea chartArea1 = new ChartArea("C1");
            chart1.ChartAreas.Add(chartArea1);
            chart1.Series.Clear();
            Series series1 = new Series("Wind Velocity");
            chart1.Series.Add(series1);

            // Setting the Y-axis limits to NaN turns on automatic scaling, so the axis follows
            // whatever values are plotted.
            this.chart1.ChartAreas[0].AxisY.Maximum = Double.NaN;
            this.chart1.ChartAreas[0].AxisY.Minimum = Double.NaN;
            this.chart1.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Silver;
            this.chart1.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Silver;
            this.chart1.ChartAreas[0].BorderDashStyle = ChartDashStyle.Solid;
            this.chart1.ChartAreas[0].AxisX.LabelStyle.Angle = 20;
            this.chart1.ChartAreas[0].BackColor = Color.LightGray;
            this.chart1.ChartAreas[0].AxisX.Title = "Time";
            this.chart1.ChartAreas[0].AxisY.Title = "m/s";

            this.chart1.Titles.Clear();
            // #VAL and #AXISLABEL are chart keywords that the control replaces with the point's Y
            // value and X label when the tooltip is shown.
            this.chart1.Series[0].ToolTip = @"VEL：#VAL " + "\r\n" + "Time:#AXISLABEL";
            this.chart1.Series[0].Color = Color.Red;
            this.chart1.Series[0].ChartType = SeriesChartType.Line;
            this.chart1.Series[0].MarkerStyle = MarkerStyle.Circle;
            this.chart1.Series[0].MarkerSize = 2;
            this.chart1.Series[0].Points.Clear();

            chart3.ChartAreas.Clear();
            ChartArea chartArea3 = new ChartArea("C3");
            chart3.ChartAreas.Add(chartArea3);
            chart3.Series.Clear();
            Series series3 = new Series("Temperature");
            Series series4 = new Series("Humidity");
            chart3.Series.Add(series3);
            chart3.Series.Add(series4);

            this.chart3.ChartAreas[0].AxisY.Maximum = Double.NaN;
            this.chart3.ChartAreas[0].AxisY.Minimum = Double.NaN;
            this.chart3.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Silver;
            this.chart3.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Silver;
            this.chart3.ChartAreas[0].BorderDashStyle = ChartDashStyle.Solid;
            this.chart3.ChartAreas[0].AxisX.LabelStyle.Angle = 20;
            this.chart3.ChartAreas[0].AxisX.Title = "Time";
            this.chart3.ChartAreas[0].AxisY.Title = "℃ / %RH";

            this.chart3.Titles.Clear();
            this.chart3.Series[0].ToolTip = @"Tem: #VAL " + "\r\n" + "Time:#AXISLABEL";
            this.chart3.Series[1].ToolTip = @"Hum: #VAL " + "\r\n" + "Time:#AXISLABEL";
            this.chart3.Series[0].Color = Color.Red;
            this.chart3.Series[0].ChartType = SeriesChartType.Line;
            this.chart3.Series[0].MarkerStyle = MarkerStyle.Circle;
            this.chart3.Series[0].MarkerSize = 2;
            this.chart3.Series[1].Color = Color.Blue;
            this.chart3.Series[1].ChartType = SeriesChartType.Line;
            this.chart3.Series[1].MarkerStyle = MarkerStyle.Circle;
            this.chart3.Series[1].MarkerSize = 2;
            this.chart3.ChartAreas[0].BackColor = Color.LightGray;

            //配置放大缩小并添加滚动条
            this.chart1.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
            // Turning on the X cursor and selection lets a click set CursorX.Position, which
            // chart1_MouseClick reads. CursorX.Position starts at 150 before the first click.
            this.chart1.ChartAreas[0].CursorX.IsUserEnabled = true;
            this.chart1.ChartAreas[0].CursorX.SelectionColor = Color.LightBlue;
            this.chart1.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            this.chart1.ChartAreas[0].CursorX.AutoScroll = true;
            this.chart1.ChartAreas[0].CursorX.Position = 150;
            this.chart1.ChartAreas[0].CursorX.LineColor = Color.HotPink;
            this.chart1.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            this.chart1.ChartAreas[0].AxisX.ScaleView.Position = 0;
            this.chart1.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = false;
            this.chart1.ChartAreas[0].AxisX.ScrollBar.Size = 13;    //尺寸
            this.chart1.ChartAreas[0].AxisX.ScrollBar.BackColor = Color.White;
            this.chart1.ChartAreas[0].AxisX.ScrollBar.ButtonColor = Color.LightGray;
            this.chart1.ChartAreas[0].AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
            this.chart1.ChartAreas[0].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
            this.chart1.ChartAreas[0].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
            // The click handlers are attached here rather than in the designer, so they take
            // effect only after ChartInit has run.
            chart1.MouseClick += new MouseEventHandler(chart1_MouseClick);

            //配置放大缩小并添加滚动条
            this.chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, ZoomWidth);
            this.chart3.ChartAreas[0].CursorX.IsUserEnabled = true;
            this.chart3.ChartAreas[0].CursorX.SelectionColor = Color.LightGray;
            this.chart3.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            this.chart3.ChartAreas[0].CursorX.AutoScroll = true;
            this.chart3.ChartAreas[0].CursorX.Position = 150;
            this.chart3.ChartAreas[0].CursorX.LineColor = Color.HotPink;
            this.chart3.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            this.chart3.ChartAreas[0].AxisX.ScaleView.Position = 0;
            this.chart3.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = false;
            this.chart3.ChartAreas[0].AxisX.ScrollBar.Size = 13;    //尺寸
            this.chart3.ChartAreas[0].AxisX.ScrollBar.BackColor = Color.White;
            this.chart3.ChartAreas[0].AxisX.ScrollBar.ButtonColor = Color.LightGray;
            this.chart3.ChartAreas[0].AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
            this.chart3.ChartAreas[0].AxisX.ArrowStyle = AxisArrowStyle.Triangle;
            this.chart3.ChartAreas[0].AxisY.ArrowStyle = AxisArrowStyle.Triangle;
            chart3.MouseClick += new MouseEventHandler(chart3_MouseClick);
            chart3.Series[0].Points.Clear();
            chart3.Series[1].Points.Clear();
        }

        /// <summary>
        /// Shows the temperature and humidity at the clicked cursor position in a tooltip for 1000
        /// ms. The tooltip text matches the DefaultLanguage setting; any other language value shows
        /// nothing.
        /// </summary>
        private void chart3_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The cursor position counts points from 1, so it must lie between 1 and the point
                // count. For example, 37.6 passes when there are at least 38 points, becomes index
                // 37 and reads Points[36].
                if (chart3.ChartAreas[0].CursorX.Position < 1 || chart3.ChartAreas[0].CursorX.Position > chart3.Series[0].Points.Count) return;
                int index = (int)this.chart3.ChartAreas[0].CursorX.Position;
                // Hiding the tooltip first restarts its timer, so a new click replaces the old
                // tooltip instead of waiting for it to close.
                toolTip2.Hide(this.chart3);
                toolTip2.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
                if (index <= this.chart3.Series[0].Points.Count)
                {
                    string strIndex = index.ToString();
                    string strTem = string.Format("{0:F2}", this.chart3.Series[0].Points[index - 1].YValues[0]);
                    // The humidity point is read at the same index as temperature, because the two
                    // series are filled side by side.
                    string strHum = string.Format("{0:F2}", this.chart3.Series[1].Points[index - 1].YValues[0]);
                    if (Properties.Settings.Default.DefaultLanguage == "en-US")
                    {
                        toolTip2.Show("Tem: " + strTem + "\r\n" + "Hum: " + strHum + "\r\n" + "Index: " + strIndex, this.chart3, 1000);
                    }
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                    {
                        toolTip2.Show("温度: " + strTem + "\r\n" + "湿度: " + strHum + "\r\n" + "序号: " + strIndex, this.chart3, 1000);
                    }
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                    {
                        toolTip2.Show("溫度: " + strTem + "\r\n" + "濕度: " + strHum + "\r\n" + "序號: " + strIndex, this.chart3, 1000);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Does the same as chart3_MouseClick for the single chart1 series. It labels the value
        /// only as Y, because the series may hold either velocity or flow.
        /// </summary>
        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (chart1.ChartAreas[0].CursorX.Position < 1 || chart1.ChartAreas[0].CursorX.Position > chart1.Series[0].Points.Count) return;
                int index = (int)this.chart1.ChartAreas[0].CursorX.Position;
                toolTip1.Hide(this.chart1);
                toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
                if (index <= this.chart1.Series[0].Points.Count)
                {
                    string strIndex = index.ToString();
                    string strY = string.Format("{0:F2}", this.chart1.Series[0].Points[index - 1].YValues[0]);
                    if (Properties.Settings.Default.DefaultLanguage == "en-US") toolTip1.Show("Y: " + strY + "\r\n" + "Index: " + strIndex, this.chart1, 1000);
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-CN") toolTip1.Show("Y: " + strY + "\r\n" + "序号: " + strIndex, this.chart1, 1000);
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") toolTip1.Show("Y: " + strY + "\r\n" + "序號: " + strIndex, this.chart1, 1000);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A double-click either shows every point (when checkBoxZoom3 is checked) or selects a
        /// window of ZoomWidth points that ends at the cursor.
        /// </summary>
        private void chart3_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The chart is disabled and the wait cursor is shown, and DoEvents paints that
                // state before the zoom work starts.
                UseWaitCursor = true;
                chart3.Enabled = false;
                Application.DoEvents();

                if (checkBoxZoom3.Checked)
                {
                    this.chart3.ChartAreas[0].AxisX.ScaleView.Zoom(0, chart3.Series[0].Points.Count);
                }
                else
                {
                    // When the window would start before 0, it is pinned to the range 0 to
                    // ZoomWidth. For example, with ZoomWidth 200, a cursor at 350 selects 150 to
                    // 350, while a cursor at 120 selects 0 to 200.
                    if (chart3.ChartAreas[0].CursorX.Position - ZoomWidth > 0)
                    {
                        this.chart3.ChartAreas[0].CursorX.SelectionStart = this.chart3.ChartAreas[0].CursorX.Position - ZoomWidth;
                        this.chart3.ChartAreas[0].CursorX.SelectionEnd = this.chart3.ChartAreas[0].CursorX.Position;
                    }
                    else
                    {
                        this.chart3.ChartAreas[0].CursorX.SelectionStart = 0;
                        this.chart3.ChartAreas[0].CursorX.SelectionEnd = ZoomWidth;
                    }
                }
                Refresh();
            }
            finally
            {
                // This runs in finally, so the chart is enabled again and the wait cursor is
                // cleared even when an exception escapes. There is no catch, so that exception
                // still reaches the caller.
                chart3.Enabled = true;
                UseWaitCursor = false;
            }
        }
    }
}
