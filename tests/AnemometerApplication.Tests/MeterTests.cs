/*
 * Checks the jobs that talk to the meter. These are the start page without a device, live readings
 * through the send timer, flow and held readings, reading and erasing the stored records, and
 * following the device as it is plugged and unplugged. Run gets a device file path, or null for no
 * meter, and the tests change that file during a run to make reports fail or the device vanish.
 * Results arrive asynchronously, so assertions wait through Pump until a label or the grid shows
 * the expected state.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using static AnemometerApplication.Tests.Ui;

namespace AnemometerApplication.Tests
{
    /// <summary>The jobs that talk to the meter: start, live readings, stored records, erase, plug and unplug.</summary>
    public class MeterTests
    {
        /// <summary>
        /// These shortcuts read a label's text and the point count of one chart series.
        /// </summary>
        private static string Text(Form1 form, string label) => Get<Label>(form, label).Text;
        private static int Points(Form1 form, string chart, int series = 0) => Get<Chart>(form, chart).Series[series].Points.Count;

        [Fact]
        public void StartShowsTheStartPageDisconnected()
        {
            Run(null, form =>
            {
                Panel start = Get<Panel>(form, "panelStart");
                Assert.True(start.Visible);
                Assert.Equal("  Real Time Measure", Get<Button>(form, "btMeasure").Text);
                Assert.Same(start, Get<Button>(form, "btRecode").Parent);
                // The storage and erase buttons sit on the start panel itself, not on the measure
                // page.
                Assert.Same(start, Get<Button>(form, "btErase").Parent);
                Assert.Equal("Disconnected", Text(form, "labelState"));
                Assert.Equal("Anemometer", form.Text);
                Assert.Equal("File", Get<ToolStripMenuItem>(form, "fileToolStripMenuItem").Text);
                // Without a meter the start button of live measuring is disabled.
                Assert.False(Get<Button>(form, "btStartTimer").Enabled);
            });
        }

        [Fact]
        public void RealTimeMeasureFillsLabelsChartsAndGrid()
        {
            Run(Meter(), form =>
            {
                Assert.Equal("Connected", Text(form, "labelState"));
                Click(form, "btMeasure");
                Click(form, "btStartTimer");
                DataGridView grid = Get<DataGridView>(form, "dataGridView");
                // Readings arrive on the send timer, so the test waits until the grid has at least
                // one record row beyond its extra row.
                Assert.True(Pump(() => grid.RowCount > 1));
                Click(form, "btStop");
                Assert.False(Get<Timer>(form, "timerSend").Enabled);

                Assert.Equal("2.50", Text(form, "labelWing"));
                Assert.Equal("m/s", Text(form, "labelUnit"));
                Assert.Equal("25.3℃", Text(form, "labelArea"));
                Assert.Equal("48.2%RH", Text(form, "labelAreaUnit"));
                // The direction label and the grid cell use the same text, with compass letters
                // and degrees.
                Assert.Equal("E 100°", Text(form, "labelAngle"));
                Assert.Equal(1, Points(form, "chart1"));
                Assert.Equal(1, Points(form, "chart3", 0));
                Assert.Equal(1, Points(form, "chart3", 1));
                DataGridViewRow row = grid.Rows[0];
                Assert.Equal("2.50m/s", row.Cells[0].Value);
                Assert.Equal("E 100°", row.Cells[5].Value);
                // Each live row is stamped with a two-digit time and a date ending in a four-digit
                // year.
                Assert.Matches(@"^\d\d:\d\d:\d\d$", (string)row.Cells[6].Value);
                Assert.Matches(@"^\d\d-\d\d-\d{4}$", (string)row.Cells[7].Value);
            });
        }

        [Fact]
        public void FlowAndHeldReadings()
        {
            Run(Meter(), form =>
            {
                Click(form, "btMeasure");
                Click(form, "btStartTimer");
                DataGridView grid = Get<DataGridView>(form, "dataGridView");
                // The meter's later reports take longer, so the wait is extended to 8000.
                Assert.True(Pump(() => grid.RowCount > 2, 8000));
                Assert.Equal("Wind Flow", Text(form, "labelfeng"));
                Assert.Equal("7.5", Text(form, "labelWing"));
                Assert.Equal("CMM", Text(form, "labelUnit"));
                Assert.Equal("X10", Text(form, "labelx100"));
                Assert.Equal("Max", Text(form, "labelMax"));
                Assert.Equal("2/3V", Text(form, "label3max"));
                Assert.Equal("0.5M²", Text(form, "labelArea"));
                // The display shows 7.5 with an X10 multiplier, while the grid stores the full
                // flow, 7.5 × 10 = 75.00 CMM.
                Assert.Equal("75.00CMM", grid.Rows[1].Cells[1].Value);

                // A held reading shows Hold and adds nothing.
                Assert.True(Pump(() => Text(form, "labelHold") == "Hold", 8000));
                Click(form, "btStop");
                // Three grid rows hold two records plus the extra row. This matches two chart
                // points, because the held reading added neither.
                Assert.Equal(3, grid.RowCount);
                Assert.Equal(2, Points(form, "chart1"));
            });
        }

        [Fact]
        public void PastFortyThousandPointsTheZoomStaysAtOneHundred()
        {
            Run(null, form =>
            {
                Chart chart1 = Get<Chart>(form, "chart1");
                for (int i = 0; i < 40000; i++) chart1.Series[0].Points.AddXY(i.ToString(), 1.0);
                Call(form, "UpdateChart", 1.0, 1.0, 20.0, 50.0, "a");
                Call(form, "UpdateChart", 1.0, 1.0, 20.0, 50.0, "b");
                Assert.Equal(100, Get<int>(form, "ZoomWidth"));
            });
        }

        [Fact]
        public void AFailingSendStopsMeasuringAfterOneMessage()
        {
            string meter = Meter();
            Run(meter, form =>
            {
                Click(form, "btMeasure");
                Click(form, "btStartTimer");
                // Replacing the device file's contents makes the next report unreadable.
                File.WriteAllText(meter, "not a report");
                using (Dialogs dialogs = new Dialogs())
                {
                    Pump(() => false, 2500);
                    // The timer keeps ticking during the wait, yet only one error message is
                    // shown.
                    Assert.Single(dialogs.Texts);
                }
                Assert.False(Get<Timer>(form, "timerSend").Enabled);
                // After the failure the timer is stopped and measuring can be started again.
                Assert.True(Get<Button>(form, "btStartTimer").Enabled);
            });
        }

        [Fact]
        public void DeviceStorageFillsNumberedRowsAndAsksBeforeReplacingThem()
        {
            Run(Meter(), form =>
            {
                DataGridView grid = Get<DataGridView>(form, "dataGridView");
                Click(form, "btRecode");
                Assert.True(Pump(() => Text(form, "labelMark") == "Receive Successfully"));
                Assert.Equal(6, grid.RowCount);
                // Stored records get 1-based row headers, so row index 4 is headed "5".
                Assert.Equal("5", grid.Rows[4].HeaderCell.Value);
                Assert.Equal("2.20m/s", grid.Rows[4].Cells[0].Value);
                Assert.Equal("20.0℃", grid.Rows[4].Cells[2].Value);
                Assert.Equal("E N 45°", grid.Rows[4].Cells[5].Value);
                Assert.Equal(5, Points(form, "chart1"));
                Assert.Equal(5, Points(form, "chart3", 1));

                Click(form, "btClose");
                // The grid already holds records, so a second storage read asks first, and
                // Continue lets it replace them.
                using (Dialogs dialogs = new Dialogs(Dialogs.Press("Continue")))
                {
                    Click(form, "btRecode");
                    Assert.Single(dialogs.Texts);
                }
                Assert.True(Pump(() => Text(form, "labelMark") == "Receive Successfully"));
                // The records are replaced, not appended, so the count stays at 6.
                Assert.Equal(6, grid.RowCount);
            });
        }

        [Fact]
        public void AStoredRecordInSquareFeetGetsItsFlowFromTheSquareMetres()
        {
            // hidpackets storage 2.5,0.5,1,25.3,48.2,100: 2.5 m/s over 0.5 m² is 75 m³/min, 2648.60 ft³/min.
            string meter = TempFile("feet.txt");
            File.WriteAllText(meter, "52 31 01 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 FA 00 32 00 00 00 01 02 FD 00 E2 01 64 00"
                + string.Concat(Enumerable.Repeat(" 00", 32)));
            Run(meter, form =>
            {
                ReadStorage(form);
                DataGridViewRow row = Get<DataGridView>(form, "dataGridView").Rows[0];
                // StartsWith is used because the flow cell also ends in its unit. The area cell
                // shows 0.5 m² as 0.5 × 10.7639 = 5.38195 ft².
                Assert.StartsWith("2648.60", (string)row.Cells[1].Value);
                Assert.Equal("5.38195FT²", row.Cells[4].Value);
            });
        }

        [Fact]
        public void EraseStorage()
        {
            Run(Meter(), form =>
            {
                Click(form, "btErase");
                // Erasing reports success in the labelMark text, which arrives asynchronously.
                Assert.True(Pump(() => Text(form, "labelMark") == "Erase Successfully"));
            });
        }

        [Fact]
        public void WithoutTheMeterStorageAndEraseSayDisconnected()
        {
            Run(null, form =>
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(form, "btErase");
                    Click(form, "btRecode");
                    // Without a meter, both storage jobs show the same disconnected message and do
                    // nothing else.
                    Assert.Equal(new[] { "Device is disconnected！", "Device is disconnected！" }, dialogs.Texts);
                }
                Click(form, "btClose");
                Click(form, "btMeasure");
                // Even after returning to the measure page, starting remains disabled without a
                // device.
                Assert.False(Get<Button>(form, "btStartTimer").Enabled);
            });
        }

        [Fact]
        public void PlugAndUnplugFollowTheDeviceFile()
        {
            string meter = Meter();
            string away = meter + ".away";
            // Moving the device file away stands for an unplugged meter. Any leftover file from an
            // earlier run is removed first so the move can't fail.
            File.Delete(away);
            File.Move(meter, away);
            Run(meter, form =>
            {
                Click(form, "btMeasure");
                Button start = Get<Button>(form, "btStartTimer");
                Assert.False(start.Enabled);
                File.Move(away, meter);
                // Putting the file back is noticed without a click: the state turns to Connected
                // and starting becomes possible.
                Assert.True(Pump(() => Text(form, "labelState") == "Connected"));
                Assert.True(start.Enabled);

                Click(form, "btStartTimer");
                Assert.True(Get<Button>(form, "btStop").Enabled);
                File.Move(meter, away);
                Assert.True(Pump(() => Text(form, "labelState") == "Disconnected"));
                Assert.False(start.Enabled);
                // Unplugging during a measurement shows Disconnected and disables both start and
                // stop.
                Assert.False(Get<Button>(form, "btStop").Enabled);
            });
        }
    }
}
