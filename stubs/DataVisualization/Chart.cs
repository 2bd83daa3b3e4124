// Stand-in for the chart control (System.Windows.Forms.DataVisualization.Charting), whose Mono
// assembly throws NotImplementedException. It holds only the members Form1 calls and paints each
// series as a plain line over the visible window of the X axis; it is no full renderer.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Solid }
    public enum SeriesChartType { Line }
    public enum MarkerStyle { None, Circle }
    public enum AxisArrowStyle { None, Triangle }
    public enum ScrollBarButtonStyles { None, SmallScroll }
    public enum ScrollType { Last }

    /// <summary>A collection that repaints its chart whenever it changes.</summary>
    public class ChartCollection<T> : Collection<T>
    {
        internal Chart Chart;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Changed(item);
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Changed(item);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Chart?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Chart?.Invalidate();
        }

        private void Changed(T item)
        {
            if (item is Series series) series.Points.Chart = Chart;
            if (item is ChartArea area)
                area.AxisX.Chart = area.AxisY.Chart = area.AxisX.ScaleView.Chart = area.CursorX.Chart = Chart;
            Chart?.Invalidate();
        }
    }

    /// <summary>
    /// Title has no members, and Chart never paints its Titles collection, whereas the library
    /// draws each title's text on the chart.
    /// </summary>
    public class Title
    {
    }

    /// <summary>A part of the chart that repaints it when a drawn property changes.</summary>
    public class ChartElement
    {
        internal Chart Chart;

        protected void Changed()
        {
            Chart?.Invalidate();
        }
    }

    public class Chart : Control
    {
        /// <summary>
        /// The plot area keeps these fixed pixel margins, whereas the library's chart area by
        /// default sizes itself around its axis labels and titles.
        /// </summary>
        private const int MarginLeft = 60, MarginRight = 20, MarginTop = 30, MarginBottom = 55;

        public Chart()
        {
            ChartAreas = new ChartCollection<ChartArea> { Chart = this };
            Series = new ChartCollection<Series> { Chart = this };
            Titles = new Collection<Title>();
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public ChartCollection<ChartArea> ChartAreas { get; }
        public ChartCollection<Series> Series { get; }
        public Collection<Title> Titles { get; }

        private Rectangle PlotArea => new Rectangle(MarginLeft, MarginTop, Math.Max(1, Width - MarginLeft - MarginRight), Math.Max(1, Height - MarginTop - MarginBottom));

        internal int PointCount()
        {
            int count = 0;
            foreach (Series series in Series) count = Math.Max(count, series.Points.Count);
            return count;
        }

        // Points sit at X positions 1..n; the view is the scale view's window, or all points.
        private void View(ChartArea area, out double start, out double end)
        {
            AxisScaleView view = area.AxisX.ScaleView;
            start = double.IsNaN(view.Position) ? 0 : view.Position;
            end = double.IsNaN(view.Size) ? PointCount() + 1 : start + view.Size;
            if (end <= start) end = start + 1;
        }

        private double PositionAt(ChartArea area, int x)
        {
            View(area, out double start, out double end);
            Rectangle plot = PlotArea;
            double position = start + (x - plot.Left) * (end - start) / plot.Width;
            return Math.Round(Math.Max(start, Math.Min(end, position)));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The cursor moves before MouseClick is raised, as Form1's click handlers read it.
            if (ChartAreas.Count > 0 && e.Button == MouseButtons.Left && PlotArea.Contains(e.Location))
            {
                Cursor cursor = ChartAreas[0].CursorX;
                double position = PositionAt(ChartAreas[0], e.X);
                if (cursor.IsUserEnabled) cursor.Position = position;
                if (cursor.IsUserSelectionEnabled) cursor.SelectionStart = cursor.SelectionEnd = position;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (ChartAreas.Count > 0 && e.Button == MouseButtons.Left && ChartAreas[0].CursorX.IsUserSelectionEnabled)
            {
                ChartAreas[0].CursorX.SelectionEnd = PositionAt(ChartAreas[0], e.X);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Mono puts a tooltip shown on a click right under the pointer; the pointer has not
            // left the chart then, and the tooltip stays.
            if (ClientRectangle.Contains(PointToClient(MousePosition))) return;
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0) return;
            Graphics g = e.Graphics;
            ChartArea area = ChartAreas[0];
            Rectangle plot = PlotArea;
            View(area, out double start, out double end);

            // Y fits the visible points unless Minimum and Maximum are set.
            double min = double.MaxValue, max = double.MinValue;
            foreach (Series series in Series)
                for (int i = Math.Max(0, (int)start - 1); i < Math.Min(series.Points.Count, (int)end); i++)
                {
                    min = Math.Min(min, series.Points[i].YValues[0]);
                    max = Math.Max(max, series.Points[i].YValues[0]);
                }
            if (min > max) { min = 0; max = 1; }
            if (!double.IsNaN(area.AxisY.Minimum)) min = area.AxisY.Minimum;
            if (!double.IsNaN(area.AxisY.Maximum)) max = area.AxisY.Maximum;
            if (max - min < 1e-9) { min -= 1; max += 1; }
            double pad = (max - min) * 0.05;
            min -= pad;
            max += pad;

            Func<double, float> X = p => (float)(plot.Left + (p - start) * plot.Width / (end - start));
            Func<double, float> Y = v => (float)(plot.Bottom - (v - min) * plot.Height / (max - min));

            using (Brush back = new SolidBrush(area.BackColor)) g.FillRectangle(back, plot);
            Cursor cursor = area.CursorX;
            if (!double.IsNaN(cursor.SelectionStart) && !double.IsNaN(cursor.SelectionEnd) && cursor.SelectionStart != cursor.SelectionEnd)
            {
                float a = Math.Max(plot.Left, Math.Min(X(cursor.SelectionStart), X(cursor.SelectionEnd)));
                float b = Math.Min(plot.Right, Math.Max(X(cursor.SelectionStart), X(cursor.SelectionEnd)));
                using (Brush band = new SolidBrush(Color.FromArgb(120, cursor.SelectionColor)))
                    if (b > a) g.FillRectangle(band, a, plot.Top, b - a, plot.Height);
            }

            using (Pen grid = new Pen(area.AxisY.MajorGrid.LineColor))
            using (Brush text = new SolidBrush(ForeColor))
            {
                for (int i = 0; i <= 5; i++)
                {
                    double v = min + (max - min) * i / 5;
                    g.DrawLine(grid, plot.Left, Y(v), plot.Right, Y(v));
                    g.DrawString(v.ToString("G4"), Font, text, 2, Y(v) - Font.Height / 2);
                }
                Series first = Series.Count > 0 ? Series[0] : null;
                int step = Math.Max(1, (int)Math.Ceiling((end - start) / 8));
                for (int p = (int)Math.Ceiling(start); p <= end; p += step)
                {
                    g.DrawLine(grid, X(p), plot.Top, X(p), plot.Bottom);
                    if (first != null && p >= 1 && p <= first.Points.Count)
                        g.DrawString(first.Points[p - 1].Label, Font, text, X(p) - 10, plot.Bottom + 2);
                }
                g.DrawString(area.AxisX.Title, Font, text, plot.Left + plot.Width / 2, plot.Bottom + 20);
                g.DrawString(area.AxisY.Title, Font, text, plot.Left, 8);
            }

            g.SetClip(plot);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Each series is drawn only as a plain line: ChartType, MarkerStyle, MarkerSize and
            // ToolTip are never read, whereas the library draws markers and shows a series'
            // tooltip on hover.
            foreach (Series series in Series)
            {
                int from = Math.Max(0, (int)start - 1), to = Math.Min(series.Points.Count, (int)end + 1);
                using (Pen line = new Pen(series.Color, 1.5f))
                    for (int i = from + 1; i < to; i++)
                        g.DrawLine(line, X(i), Y(series.Points[i - 1].YValues[0]), X(i + 1), Y(series.Points[i].YValues[0]));
            }
            if (!double.IsNaN(cursor.Position))
                using (Pen line = new Pen(cursor.LineColor))
                    g.DrawLine(line, X(cursor.Position), plot.Top, X(cursor.Position), plot.Bottom);
            g.ResetClip();
            g.DrawRectangle(Pens.Gray, plot);
        }
    }

    public class ChartArea
    {
        public ChartArea(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Cursor CursorX { get; } = new Cursor();
        public Color BackColor { get; set; } = Color.White;
        public ChartDashStyle BorderDashStyle { get; set; }
    }

    public class Axis : ChartElement
    {
        private string title = "";

        public double Maximum { get; set; } = double.NaN;
        public double Minimum { get; set; } = double.NaN;
        public string Title { get => title; set { title = value; Changed(); } }
        public Grid MajorGrid { get; } = new Grid();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public AxisArrowStyle ArrowStyle { get; set; }
        public AxisScaleView ScaleView { get; } = new AxisScaleView();
        /// <summary>
        /// ScrollBar, ArrowStyle, LabelStyle.Angle and ScaleView.Zoomable are only stored, so a
        /// zoomed view shows no scroll bar, axes get no arrows and labels are never rotated, unlike
        /// in the library.
        /// </summary>
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
    }

    public class Grid
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class LabelStyle
    {
        public int Angle { get; set; }
    }

    public class AxisScaleView : ChartElement
    {
        private double position = double.NaN;
        /// <summary>
        /// Size is an internal field here and is set only through Zoom, whereas the library exposes
        /// it as a public property.
        /// </summary>
        internal double Size = double.NaN;

        public double Position { get => position; set { position = value; Changed(); } }
        public bool Zoomable { get; set; }

        /// <summary>Shows X positions start..end.</summary>
        public void Zoom(double start, double end)
        {
            Size = end - start;
            Position = start;
        }

        /// <summary>Moves the window so that the last point of the chart is in view.</summary>
        public void Scroll(ScrollType type)
        {
            if (double.IsNaN(Size) || Chart == null) return;
            Position = Math.Max(0, Chart.PointCount() + 1 - Size);
        }
    }

    public class AxisScrollBar
    {
        public bool IsPositionedInside { get; set; }
        public double Size { get; set; }
        public Color BackColor { get; set; }
        public Color ButtonColor { get; set; }
        public ScrollBarButtonStyles ButtonStyle { get; set; }
    }

    public class Cursor : ChartElement
    {
        private double position = double.NaN, selectionStart = double.NaN, selectionEnd = double.NaN;

        public double Position { get => position; set { position = value; Changed(); } }
        public double SelectionStart { get => selectionStart; set { selectionStart = value; Changed(); } }
        public double SelectionEnd { get => selectionEnd; set { selectionEnd = value; Changed(); } }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public bool AutoScroll { get; set; }
        public Color LineColor { get; set; } = Color.Red;
        public Color SelectionColor { get; set; } = Color.LightGray;
    }

    public class Series
    {
        public Series(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public Color Color { get; set; } = Color.Blue;
        public SeriesChartType ChartType { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
        public string ToolTip { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPointCollection : ChartCollection<DataPoint>
    {
        /// <summary>Adds a point whose X value is a label, so it sits at the next X position.</summary>
        public void AddXY(object xValue, double yValue)
        {
            // Every X value, a number too, becomes a text label at the next position, whereas the
            // library plots a numeric X value at that value.
            Add(new DataPoint { Label = Convert.ToString(xValue), YValues = new[] { yValue } });
        }
    }

    public class DataPoint
    {
        /// <summary>
        /// This stub draws Label under the X axis, whereas the library draws a point's Label beside
        /// the point and uses AxisLabel for axis text.
        /// </summary>
        internal string Label;

        public double[] YValues { get; set; }
    }
}
