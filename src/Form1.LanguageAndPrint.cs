/*
 * Handles two jobs for the main window: switching the UI language, and printing or previewing a
 * snapshot of the window. SetDefaultLanguage sets the thread UI culture, saves the choice in
 * settings, reloads localized resources through ApplyResource, and then overwrites the text that
 * resources do not cover with strings chosen by culture code. For printing, each PrintPage handler
 * draws the form into a bitmap, rotates it a quarter turn, and rescales it with ZoomImage. The
 * result is drawn onto a single A4 page, or onto a preview of that page.
 */
namespace AnemometerApplication
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using AnemometerApplication.Properties;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Reapplies the localized resource values for the current UI culture to top-level
        /// controls, to two levels of menu items, to the form itself under the "$this" key, and to
        /// named controls that may sit inside containers. It ends with ResumeLayout(false) and
        /// PerformLayout so the form is laid out once after all the values change.
        /// </summary>
        private void ApplyResource()
        {
            // ComponentResourceManager looks up values by Thread.CurrentThread.CurrentUICulture,
            // so the caller must set that culture before calling this method.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            foreach (Control control in this.Controls)
            {
                resources.ApplyResources(control, control.Name);
            }
            foreach (ToolStripMenuItem item in this.menuStrip1.Items)
            {
                resources.ApplyResources(item, item.Name);
                // Only one level of DropDownItems is visited, so the text of deeper submenus is
                // not reloaded here.
                foreach (ToolStripMenuItem item2 in item.DropDownItems)
                {
                    resources.ApplyResources(item2, item2.Name);
                }
            }
            resources.ApplyResources(this.btprint, this.btprint.Name);
            resources.ApplyResources(this.btprintview, this.btprintview.Name);
            resources.ApplyResources(this.labelLoad1, this.labelLoad1.Name);
            resources.ApplyResources(this.labelLoad3, this.labelLoad3.Name);
            resources.ApplyResources(this, "$this");
            resources.ApplyResources(this.btStartTimer, this.btStartTimer.Name);
            resources.ApplyResources(this.btStop, this.btStop.Name);
            resources.ApplyResources(this.btImport, this.btImport.Name);
            resources.ApplyResources(this.btExport, this.btExport.Name);
            resources.ApplyResources(this.btConfig, this.btConfig.Name);
            resources.ApplyResources(this.btOpen, this.btOpen.Name);
            resources.ApplyResources(this.btClear, this.btClear.Name);
            resources.ApplyResources(this.btQuit, this.btQuit.Name);
            resources.ApplyResources(this.btSave, this.btSave.Name);
            resources.ApplyResources(this.deleteToolStripMenuItem, this.deleteToolStripMenuItem.Name);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Switches the whole UI to one of "en-US", "zh-CN" or "zh-HK". Any other valid culture
        /// name still reloads resources and is saved, but none of the hard-coded label, grid, chart
        /// and btClose text is set for it. An invalid name makes the CultureInfo constructor throw
        /// before anything is saved.
        /// </summary>
        public void SetDefaultLanguage(string lang)
        {
            // The first tab's caption is saved here and restored after ApplyResource, so that
            // reloading resources does not reset text set at run time.
            string text = this.tabControl1.TabPages[0].Text;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            // The setting is saved at once, so the chosen language is kept on the next start, and
            // the btClose checks below read the new value.
            Properties.Settings.Default.DefaultLanguage = lang;
            Properties.Settings.Default.Save();
            this.ApplyResource();
            // Control positions are recomputed because localized text can change control sizes.
            this.setControlLocation();
            this.tabControl1.TabPages[0].Text = text;
            if (lang == "en-US")
            {
                this.toolStripMenuItemChinese.Image = null;
                this.toolStripMenuItemFChinese.Image = null;
                // A checkmark image marks the active language, and the other two menu items are
                // cleared.
                this.toolStripMenuItemEnglish.Image = Resources.choose;
                this.toolStripMenuItemEnglish.BackgroundImageLayout = ImageLayout.Zoom;
                // OpenEn selects between the connected and disconnected wording of the status
                // label.
                if (this.OpenEn)
                {
                    this.labelState.Text = "Connected";
                }
                else
                {
                    this.labelState.Text = "Disconnected";
                }
                // This indexes columns 0 through 7, so when the grid has any columns it must have
                // at least eight.
                if (this.dataGridView.Columns.Count > 0)
                {
                    this.dataGridView.Columns[0].Name = "Wind Velocity";
                    this.dataGridView.Columns[1].Name = "Wind Flow";
                    this.dataGridView.Columns[2].Name = "Temperature";
                    this.dataGridView.Columns[3].Name = "Humidity";
                    this.dataGridView.Columns[4].Name = "Area";
                    this.dataGridView.Columns[5].Name = "Direction/Angle";
                    this.dataGridView.Columns[6].Name = "Time";
                    this.dataGridView.Columns[7].Name = "Date";
                }
                this.labelAngleTitle.Text = "Direction/Angle";
                this.labelfeng.Text = "Wind Velocity";
                this.labelAreaTemp.Text = "Temperature / Humidity";
                this.chart1.Series[0].Name = "Wind Velocity";
                this.chart1.ChartAreas[0].AxisX.Title = "Time";
                this.chart3.ChartAreas[0].AxisX.Title = "Time";
                this.chart3.Series[0].Name = "Temperature";
                this.chart3.Series[1].Name = "Humidity";
            }
            else if (lang == "zh-CN")
            {
                this.toolStripMenuItemEnglish.Image = null;
                this.toolStripMenuItemFChinese.Image = null;
                this.toolStripMenuItemChinese.Image = Resources.choose;
                this.toolStripMenuItemChinese.BackgroundImageLayout = ImageLayout.Zoom;
                if (this.OpenEn)
                {
                    this.labelState.Text = "已连接设备";
                }
                else
                {
                    this.labelState.Text = "未连接设备";
                }
                if (this.dataGridView.Columns.Count > 0)
                {
                    this.dataGridView.Columns[0].Name = "风速";
                    this.dataGridView.Columns[1].Name = "风量";
                    this.dataGridView.Columns[2].Name = "温度";
                    this.dataGridView.Columns[3].Name = "湿度";
                    this.dataGridView.Columns[4].Name = "面积";
                    this.dataGridView.Columns[5].Name = "风向角度";
                    this.dataGridView.Columns[6].Name = "时间";
                    this.dataGridView.Columns[7].Name = "日期";
                }
                this.labelAngleTitle.Text = "风向角度";
                this.labelfeng.Text = "风速";
                this.labelAreaTemp.Text = "温度 / 湿度";
                this.chart1.Series[0].Name = "风速";
                this.chart1.ChartAreas[0].AxisX.Title = "时间";
                this.chart3.ChartAreas[0].AxisX.Title = "时间";
                this.chart3.Series[0].Name = "温度";
                this.chart3.Series[1].Name = "湿度";
            }
            else if (lang == "zh-HK")
            {
                this.toolStripMenuItemEnglish.Image = null;
                this.toolStripMenuItemChinese.Image = null;
                this.toolStripMenuItemFChinese.Image = Resources.choose;
                this.toolStripMenuItemFChinese.BackgroundImageLayout = ImageLayout.Zoom;
                if (this.OpenEn)
                {
                    this.labelState.Text = "已連接設備";
                }
                else
                {
                    this.labelState.Text = "未連接設備";
                }
                if (this.dataGridView.Columns.Count > 0)
                {
                    this.dataGridView.Columns[0].Name = "風速";
                    this.dataGridView.Columns[1].Name = "風量";
                    this.dataGridView.Columns[2].Name = "溫度";
                    this.dataGridView.Columns[3].Name = "濕度";
                    this.dataGridView.Columns[4].Name = "面積";
                    this.dataGridView.Columns[5].Name = "風向角度";
                    this.dataGridView.Columns[6].Name = "時間";
                    this.dataGridView.Columns[7].Name = "日期";
                }
                this.labelAngleTitle.Text = "風向角度";
                this.labelfeng.Text = "風速";
                this.labelAreaTemp.Text = "溫度 / 濕度";
                this.chart1.Series[0].Name = "風速";
                this.chart1.ChartAreas[0].AxisX.Title = "時間";
                this.chart3.ChartAreas[0].AxisX.Title = "時間";
                this.chart3.Series[0].Name = "溫度";
                this.chart3.Series[1].Name = "濕度";
            }
            this.labelMark.Text = "";
            // MeasureFlag picks the btClose caption, real-time measurement or device storage. The
            // leading spaces in each caption are part of the text.
            if (this.MeasureFlag)
            {
                if (Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    this.btClose.Text = "   Close RT-Measure";
                }
                else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    this.btClose.Text = "  关闭-实时测量";
                }
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    this.btClose.Text = "  關閉-實時測量";
                }
            }
            else
            {
                if (Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    this.btClose.Text = "  Close Dev-Storage";
                }
                else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    this.btClose.Text = "  关闭-仪表存储";
                }
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    this.btClose.Text = "  關閉-儀表存儲";
                }
            }
        }

        /// <summary>
        /// Builds a PrintDocument and shows it in a modal PrintPreviewDialog. The dialog renders
        /// the page through printview_PrintPage. Both objects are disposed once the dialog closes.
        /// </summary>
        private void printview_Click(object sender, EventArgs e)
        {
            PrintDocument document = new PrintDocument();
            document.PrintPage += new PrintPageEventHandler(this.printview_PrintPage);
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            // The first A4 size the printer reports becomes the page size. If none is A4, the
            // printer's default size is kept.
            foreach (PaperSize size in document.PrinterSettings.PaperSizes)
            {
                if (size.Kind == PaperKind.A4)
                {
                    document.DefaultPageSettings.PaperSize = size;
                    break;
                }
            }
            dialog.Document = document;
            dialog.ShowDialog();
            dialog.Dispose();
            document.Dispose();
        }

        /// <summary>
        /// Sends one page straight to the default printer, using the same A4 selection as the
        /// preview, with no print dialog. Errors, such as having no printer available, are shown in
        /// a message box.
        /// </summary>
        private void btprint_Click(object sender, EventArgs e)
        {
            try
            {
                PrintDocument document = new PrintDocument();
                document.PrintPage += new PrintPageEventHandler(this.document_PrintPage);
                foreach (PaperSize size in document.PrinterSettings.PaperSizes)
                {
                    if (size.Kind == PaperKind.A4)
                    {
                        document.DefaultPageSettings.PaperSize = size;
                        break;
                    }
                }
                document.Print();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Renders the page for a real print. Because HasMorePages is never set, printing stops
        /// after this one page. The message box appears after the page has been drawn and before
        /// the spooler finishes.
        /// </summary>
        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                int width = base.Size.Width;
                int height = base.Size.Height;
                Bitmap bitmap = new Bitmap(width, height);
                this.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, width, height));
                // After the rotation the bitmap is height by width. For a 1000x700 form it becomes
                // 700 wide and 1000 tall.
                bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                // For a 1000x700 form the target canvas is 892 wide and 1598 tall. The rotated
                // 700x1000 image fits inside it, so ZoomImage keeps its size and offsets it by 10
                // pixels. ZoomImage disposes the old bitmap on success, and the variable now holds
                // the new one.
                bitmap = this.ZoomImage(bitmap, (int) (2.283 * height), (int) (0.892 * width));
                // The canvas is stretched into a page rectangle that is 0.851 times the form width
                // wide and twice the form height tall, in the page's graphics units. For a
                // 1000x700 form that is 851 by 1400.
                e.Graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, (int) (0.851 * width), 2 * height));
                bitmap.Dispose();
                MessageBox.Show("Print Successfully.");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Renders the preview page in the same way as document_PrintPage, but with a taller canvas
        /// (2.583 times the form height), a canvas width equal to the form width, and no success
        /// message. For a 1000x700 form the canvas is 1000 by 1808.
        /// </summary>
        private void printview_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                int width = base.Size.Width;
                int height = base.Size.Height;
                Bitmap bitmap = new Bitmap(width, height);
                this.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, width, height));
                bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                bitmap = this.ZoomImage(bitmap, (int) (2.583 * height), width);
                e.Graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, (int) (0.851 * width), 2 * height));
                bitmap.Dispose();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Returns a new destWidth x destHeight bitmap with a transparent background. The source is
        /// drawn at offset (10,10). If the source is larger than the target in either dimension, it
        /// is scaled to destHeight with its aspect ratio kept. Otherwise it is drawn at its own
        /// size. On success the input bitmap is disposed and the caller must use only the returned
        /// one. On an exception the input is returned as it is.
        /// </summary>
        private Bitmap ZoomImage(Bitmap bitmap, int destHeight, int destWidth)
        {
            try
            {
                int width = 0;
                int height = 0;
                int sourceWidth = bitmap.Width;
                int sourceHeight = bitmap.Height;
                if ((sourceHeight > destHeight) || (sourceWidth > destWidth))
                {
                    // Example: source 700x1000 with destHeight 800 gives height 800 and width
                    // 700*800/1000 = 560. The integer division drops any fraction.
                    height = destHeight;
                    width = (sourceWidth * destHeight) / sourceHeight;
                }
                else
                {
                    width = sourceWidth;
                    height = sourceHeight;
                }
                Bitmap result = new Bitmap(destWidth, destHeight);
                Graphics graphics = Graphics.FromImage(result);
                graphics.Clear(Color.Transparent);
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // The 10-pixel offset is not subtracted from the drawn size, so the right and
                // bottom of the image can extend past the canvas edge.
                graphics.DrawImage(bitmap, new System.Drawing.Rectangle(10, 10, width, height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
                graphics.Dispose();
                bitmap.Dispose();
                return result;
            }
            catch
            {
                return bitmap;
            }
        }

        /// <summary>
        /// Designer-pattern disposal: when called from Dispose(), the components container disposes
        /// the components registered in it, and then the base Form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
