/*
 * Exercises the main form's jobs that don't need a file on disk. These are the send interval
 * dialog, the company details read from Config.ini, clearing, closing back to the start page,
 * switching languages, print and preview, chart and grid clicks, quitting, and the help and about
 * windows. Most tests first load the meter's stored records, so the grid and both charts hold the
 * same five points. Clicks on charts and grid are made by calling the controls' protected On…
 * handlers by name, and the visible tool tip text is read back through reflection.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using static AnemometerApplication.Tests.Ui;

namespace AnemometerApplication.Tests
{
    /// <summary>The jobs of the menus, the tool buttons, the charts and the grid.</summary>
    public class JobTests
    {
        private static string ToolTipText(ToolTip tip)
        {
            // Reads the ToolTip's private tooltip_window control by reflection. It returns null
            // while the tip is hidden, so a tip that never appeared fails the equality assertions
            // instead of matching stale text.
            Control window = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tip);
            return window.Visible ? window.Text : null;
        }

        [Fact]
        public void SendIntervalTakesDigitsOnly()
        {
            Run(null, form =>
            {
                Click(form, "toolStripMenuItem2");
                fmInterval dialog = Get<fmInterval>(form, "fIn");
                // The interval box shows the current interval in seconds, and the timer starts at
                // 0.
                Assert.Equal("0", dialog.textBoxInterval.Text);
                using (Dialogs dialogs = new Dialogs())
                {
                    dialog.textBoxInterval.Text = "5s";
                    // The message is raised by the text change itself, so the test pumps messages
                    // until it has appeared.
                    Assert.True(Pump(() => dialogs.Texts.Count == 1));
                    Assert.Equal("Enter Numbers Only!", dialogs.Texts[0]);
                }
                // After the refusal the box is reset to 1, not to what was typed.
                Assert.Equal("1", dialog.textBoxInterval.Text);
                dialog.textBoxInterval.Text = "5";
                dialog.btConf.PerformClick();
                // Seconds become milliseconds: 5 entered gives a timer interval of 5 × 1000 =
                // 5000.
                Assert.Equal(5000, Get<Timer>(form, "timerSend").Interval);

                Click(form, "toolStripMenuItem2");
                dialog = Get<fmInterval>(form, "fIn");
                // Reopening the dialog shows the interval chosen last.
                Assert.Equal("5", dialog.textBoxInterval.Text);
                dialog.textBoxInterval.Text = "";
                dialog.btConf.PerformClick();
                // An empty box falls back to 1 second, which is 1000 ms.
                Assert.Equal(1000, Get<Timer>(form, "timerSend").Interval);
            });
        }

        [Fact]
        public void CompanyInformationComesFromConfigIniAndTheDialog()
        {
            // TempFile's folder is reused as the working directory that holds Config.ini.
            string folder = Path.GetDirectoryName(TempFile("Config.ini"));
            string directory = Environment.CurrentDirectory;
            File.WriteAllLines(Path.Combine(folder, "Config.ini"), new[] { "Wind Co", "Ann", "duct 3" });
            // Config.ini is found through the current directory, so the form must be created after
            // this change.
            Environment.CurrentDirectory = folder;
            try
            {
                Run(null, form =>
                {
                    string[] shown = null;
                    // This handler plays the company dialog. It records what the dialog opened
                    // with, then empties all three boxes, types only an author and confirms.
                    Action<Form> clear = dialog =>
                    {
                        IMForm information = (IMForm)dialog;
                        shown = new[] { information.textCompany.Text, information.textAuthor.Text, information.textFileComments.Text };
                        information.buttonClear.PerformClick();
                        information.textAuthor.Text = "Bo";
                        information.buttonConfirm.PerformClick();
                    };
                    using (new Dialogs(clear))
                        Click(form, "btConfig");
                    // The three lines of Config.ini fill company, author and comments in that
                    // order.
                    Assert.Equal(new[] { "Wind Co", "Ann", "duct 3" }, shown);
                    // Confirm copies the boxes into the form's fields, so the cleared ones become
                    // empty strings rather than keeping the file's values.
                    Assert.Equal("", Get<string>(form, "bCompanyName"));
                    Assert.Equal("Bo", Get<string>(form, "bAuthor"));
                    Assert.Equal("", Get<string>(form, "bFileComments"));
                });
            }
            finally
            {
                // Restored in finally so a failing assertion can't leave later tests in the
                // temporary folder.
                Environment.CurrentDirectory = directory;
                File.Delete(Path.Combine(folder, "Config.ini"));
            }
        }

        [Fact]
        public void ClearEmptiesChartsGridAndReadings()
        {
            Run(Meter(), form =>
            {
                ReadStorage(form);
                Click(form, "btClear");
                // Clear leaves only the extra grid row, empties every chart series and resets the
                // speed reading.
                Assert.Equal(1, Get<DataGridView>(form, "dataGridView").RowCount);
                Assert.Equal(0, Get<Chart>(form, "chart1").Series[0].Points.Count);
                Assert.Equal(0, Get<Chart>(form, "chart3").Series[1].Points.Count);
                Assert.Equal("0.00", Get<Label>(form, "labelWing").Text);
                // The tab title goes back to "*.*" and SaveFilePath to null, so the next save has
                // to ask for a file.
                Assert.Equal("*.*", Get<TabControl>(form, "tabControl1").TabPages[0].Text);
                Assert.Null(Get<string>(form, "SaveFilePath"));
            });
        }

        [Fact]
        public void CloseAndStartPageGoBackToTheStartPage()
        {
            Run(Meter(), form =>
            {
                Click(form, "btMeasure");
                Click(form, "btStartTimer");
                // Closing the measure page stops the send timer and disables the language and
                // import menus while the start page shows.
                Click(form, "btClose");
                Assert.True(Get<Panel>(form, "panelStart").Visible);
                Assert.False(Get<Timer>(form, "timerSend").Enabled);
                Assert.False(Get<ToolStripMenuItem>(form, "langToolStripMenuItem").Enabled);
                Assert.False(Get<ToolStripMenuItem>(form, "importToolStripMenuItem").Enabled);

                Click(form, "btMeasure");
                Assert.False(Get<Panel>(form, "panelStart").Visible);
                Click(form, "startPageToolStripMenuItem");
                Assert.True(Get<Panel>(form, "panelStart").Visible);
                // The start page menu item is disabled while the start page is already showing.
                Assert.False(Get<ToolStripMenuItem>(form, "startPageToolStripMenuItem").Enabled);
            });
        }

        [Fact]
        public void LanguageSwitchesEveryTextAndIsKept()
        {
            Run(Meter(), form =>
            {
                ReadStorage(form);
                Click(form, "toolStripMenuItemChinese");
                Assert.Equal("文件", Get<ToolStripMenuItem>(form, "fileToolStripMenuItem").Text);
                Assert.Equal("导出", Get<Button>(form, "btExport").Text);
                Assert.Equal("打印", Get<Button>(form, "btprint").Text);
                // The language switch also retranslates state texts that are set at run time, the
                // chart series names and the grid column headers.
                Assert.Equal("已连接设备", Get<Label>(form, "labelState").Text);
                Assert.Equal("  关闭-仪表存储", Get<Button>(form, "btClose").Text);
                Assert.Equal("湿度", Get<Chart>(form, "chart3").Series[1].Name);
                DataGridView grid = Get<DataGridView>(form, "dataGridView");
                Assert.Equal("风速", grid.Columns[0].HeaderText);
                // Only the item of the selected language carries an image, so it moves to
                // Traditional Chinese at the next switch.
                Assert.NotNull(Get<ToolStripMenuItem>(form, "toolStripMenuItemChinese").Image);

                Click(form, "toolStripMenuItemFChinese");
                Assert.Equal("檔案", Get<ToolStripMenuItem>(form, "fileToolStripMenuItem").Text);
                Assert.Equal("風速計", form.Text);
                Assert.Null(Get<ToolStripMenuItem>(form, "toolStripMenuItemChinese").Image);

                // Reload reads the saved settings back, which shows the choice was persisted and
                // not only applied to this window.
                Properties.Settings.Default.Reload();
                Assert.Equal("zh-HK", Properties.Settings.Default.DefaultLanguage);
                // A newly opened form starts in the persisted language.
                using (Form1 next = Open())
                {
                    Assert.Equal("選項", Get<ToolStripMenuItem>(next, "optionToolStripMenuItem").Text);
                    Assert.Equal("  實時測量", Get<Button>(next, "btMeasure").Text);
                }
                Click(form, "toolStripMenuItemEnglish");
                // Switching back to English restores the grid headers used by the file tests.
                Assert.Equal("Wind Velocity", grid.Columns[0].HeaderText);
            });
        }

        [Fact]
        public void PrintPreviewShowsTheWindowAndPrintSendsIt()
        {
            Run(Meter(), form =>
            {
                ReadStorage(form);
                Bitmap page = null;
                Action<Form> render = dialog =>
                {
                    // This handler renders the preview's document into a PreviewPrintController,
                    // copies its first page as a bitmap and closes the dialog.
                    PrintDocument document = ((PrintPreviewDialog)dialog).Document;
                    PreviewPrintController controller = new PreviewPrintController();
                    document.PrintController = controller;
                    document.Print();
                    page = new Bitmap(controller.GetPreviewPageInfo()[0].Image);
                    dialog.Close();
                };
                using (new Dialogs(render))
                    Click(form, "btprintview");
                // The snapshot carries the window's controls, not only its white background.
                int colours = Enumerable.Range(0, 50).SelectMany(x => Enumerable.Range(0, 50).Select(y => page.GetPixel(x * page.Width / 50, y * page.Height / 50).ToArgb())).Distinct().Count();
                // The page is sampled on a 50 × 50 grid, 2500 pixels in all. More than three
                // distinct colours means more than a blank page was drawn.
                Assert.True(colours > 3);

                using (Dialogs dialogs = new Dialogs())
                {
                    Click(form, "btprint");
                    // Print reports success with a message box among the collected texts.
                    Assert.Contains("Print Successfully.", dialogs.Texts);
                }
            });
        }

        [Fact]
        public void ChartClicksShowTheValueAndTheAllBoxesShowEveryPoint()
        {
            Run(Meter(), form =>
            {
                ReadStorage(form);
                Chart chart1 = Get<Chart>(form, "chart1");
                // The cursor position is 1-based: position 3 selects the third point, whose speed
                // is 4.00.
                chart1.ChartAreas[0].CursorX.Position = 3;
                Call(chart1, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal("Y: 4.00\r\nIndex: 3", ToolTipText(Get<ToolTip>(form, "toolTip1")));
                Chart chart3 = Get<Chart>(form, "chart3");
                chart3.ChartAreas[0].CursorX.Position = 2;
                Call(chart3, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Position 2 on the climate chart shows the second point's temperature and
                // humidity, with Index as the same 1-based number.
                Assert.Equal("Tem: 24.00\r\nHum: 50.00\r\nIndex: 2", ToolTipText(Get<ToolTip>(form, "toolTip2")));

                Call(chart1, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.Equal(0, chart1.ChartAreas[0].CursorX.SelectionStart);
                // Double-clicking selects the full range from 0 to 300.
                Assert.Equal(300, chart1.ChartAreas[0].CursorX.SelectionEnd);

                CheckBox all = Get<CheckBox>(form, "checkBoxZoom1");
                all.Checked = true;
                // Checking the all box scrolls the view back to the start, and the box stays
                // enabled.
                Assert.Equal(0, chart1.ChartAreas[0].AxisX.ScaleView.Position);
                Assert.True(all.Enabled);
                all.Checked = false;
                // Unchecking it restores the selection from the cursor position set earlier, 3.
                Assert.Equal(3, chart1.ChartAreas[0].CursorX.SelectionStart);
                Get<CheckBox>(form, "checkBoxZoom3").Checked = true;
                Assert.Equal(0, chart3.ChartAreas[0].AxisX.ScaleView.Position);
            });
        }

        [Fact]
        public void GridRowClickMovesTheCursorsAndDeleteRemovesThePoints()
        {
            Run(Meter(), form =>
            {
                ReadStorage(form);
                DataGridView grid = Get<DataGridView>(form, "dataGridView");
                Chart chart1 = Get<Chart>(form, "chart1");
                Chart chart3 = Get<Chart>(form, "chart3");
                Call(grid, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(0, 3, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                // Grid rows are 0-based and cursors 1-based, so clicking row 3 places both cursors
                // at 4 and shows point 4's values in both tool tips.
                Assert.Equal(4, chart1.ChartAreas[0].CursorX.Position);
                Assert.Equal(4, chart3.ChartAreas[0].CursorX.Position);
                Assert.Equal("Y: 1.20\r\nIndex: 4", ToolTipText(Get<ToolTip>(form, "toolTip1")));
                Assert.Equal("Tem: 21.00\r\nHum: 41.00\r\nIndex: 4", ToolTipText(Get<ToolTip>(form, "toolTip2")));

                // The row's unit becomes the chart's, and chart1 is redrawn in it.
                grid.Rows[1].Cells[0].Value = "11.16km/h";
                Call(grid, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(0, 1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Assert.Equal("km/h", Get<Label>(form, "labelUnit").Text);
                // Converting from m/s to km/h multiplies by 3.6 (11.16 km/h is 3.1 m/s). Points
                // are therefore redrawn in km/h, so the first speed point reads 9.0 here.
                Assert.Equal(9.0, chart1.Series[0].Points[0].YValues[0], 3);

                Call(grid, "OnCellMouseUp", new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
                ContextMenuStrip menu = Get<ContextMenuStrip>(form, "dataContextMenuStrip");
                // A right-button up on row 0 opens the context menu, and this click on its delete
                // item removes that row.
                Call(menu, "OnItemClicked", new ToolStripItemClickedEventArgs(Get<ToolStripMenuItem>(form, "deleteToolStripMenuItem")));
                menu.Close();
                Assert.Equal(5, grid.RowCount);
                Assert.Equal(4, chart1.Series[0].Points.Count);
                Assert.Equal(4, chart3.Series[0].Points.Count);
                // Deleting row 0 also drops the first point of every series. Point 0 is now the
                // former second point, whose humidity of 50 appeared earlier in the climate
                // chart's tool tip.
                Assert.Equal(50.0, chart3.Series[1].Points[0].YValues[0], 3);
            });
        }

        [Fact]
        public void QuitAsksFirstOnlyWithUnsavedRows()
        {
            Run(Meter(), form =>
            {
                ReadStorage(form);
                using (Dialogs dialogs = new Dialogs(Dialogs.Cancel))
                {
                    Click(form, "btQuit");
                    // With stored rows that are not saved, quitting asks first. Cancel keeps the
                    // window open.
                    Assert.Equal(new[] { "Files have not been saved, really shut down?" }, dialogs.Texts);
                }
                Assert.True(form.Visible);

                Click(form, "btClear");
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(form, "quitToolStripMenuItem");
                    // After a clear there is nothing unsaved, so quitting closes without any
                    // dialog.
                    Assert.Empty(dialogs.Texts);
                }
                Assert.True(form.IsDisposed || !form.Visible);
            });
        }

        [Fact]
        public void HelpAndAboutOpenWithTheirTexts()
        {
            Run(null, form =>
            {
                string[] about = null;
                string help = null;
                // The two handlers answer the about window and then the help window, in the order
                // the clicks open them. Each copies the texts it needs before closing.
                using (new Dialogs(dialog => { FormAbout f = (FormAbout)dialog; about = new[] { f.Text, f.label1.Text, f.label3.Text }; f.buttonCloseAbout.PerformClick(); },
                                   dialog => { help = ((FormHelp)dialog).labelHelp.Text; dialog.Close(); }))
                {
                    Click(form, "aboutToolStripMenuItem");
                    Click(form, "checkToolStripMenuItem");
                }
                Assert.Equal(new[] { "About", "Anemometer", "Version: 2.0（Built 2017-08-01）" }, about);
                // Only the start of the help text is checked.
                Assert.StartsWith("Any problems occured", help);
            });
        }
    }
}
