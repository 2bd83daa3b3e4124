/*
 * Runs the main window of a USB HID reader. The constructor wires the UsbHidPort events.
 * InitialFunction then sets the device IDs, the readout font, the localized captions, the button
 * images and the one-second send timer, reads three text fields from Config.ini, and covers the
 * measurement view with a start panel holding three buttons. Those buttons send an erase command,
 * read the device record, or enter live measurement. The last two first ask, through the modal
 * fmCheck dialog, whether existing chart data may be dropped, and MeasureFlag tells the dialog's
 * Continue button which of the two to run. A separate interval form sets the timer period in
 * seconds, and setControlLocation stacks the menu, panels and two charts vertically with the grid
 * column on the right.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using UsbLibrary;
using System.Drawing;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.Streaming;
using System.Drawing.Text;
using System.Drawing.Printing;
using NPOI.XSSF.UserModel;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.Generic;
using System.Globalization;

namespace AnemometerApplication
{
    ///<summary>
    /// 앱의 메인 폼
    /// UsbHidPort를 이용한 장치 인식 및 데이터 처리
    /// </summary>

    public partial class Form1 : Form
    {
        /// <summary>
        /// Its events are wired in the constructor, and its ProductId and VendorId are set in
        /// InitialFunction before the presence check runs.
        /// </summary>
        private UsbHidPort usb;
        private bool OpenEn;
        private byte Unitv4;
        private byte Unitv6;
        private byte Unitv22;
        private byte Unitv38;
        private byte Unitv52;
        private IMForm ImformationForm;
        private FormAbout Formabout;
        private FormHelp Formhelp;
        private Panel panelStart;
        private Button btMeasure;
        private Button btRecode;
        private Button btErase;
        private string[] UnitVel = new string[5] { "m/s", "km/h", "ft/min", "knots", "mph" };   //풍속 단위
        private string[] UnitFlow = new string[2] { "CMM", "CFM" };     //풍량 단위
        private string[] UnitArea = new string[2] { "M²", "FT²" };     //면적 단위
        private string[] UnitTemp = new string[2] { "℃", "℉" };       // 온습도 단위
        /// <summary>
        /// Eight compass labels listed clockwise from north, each ending in a space.
        /// </summary>
        private string[] Direction = new string[8] { "N ", "E N ", "E ", "E S ", "S ", "W S ", "W ", "W N " };      //방향 단위
        /// <summary>
        /// btMeasure_Click sets this to true and btRecode_Click sets it to false, each before the
        /// confirmation dialog can open; btcontinue_Click reads it to choose between ReadRecode and
        /// starting measurement.
        /// </summary>
        private bool MeasureFlag = true;
        private bool Firsttemp = true;
        private int CountNum = 0;
        private List<byte> AllList = new List<byte>();
        /// <summary>
        /// Starts true; btMeasure_Click asks for confirmation only when this is false and chart1
        /// already holds points.
        /// </summary>
        private bool RecodeFlag = true;
        private bool First = true;
        private int TotalNumber = 0;                      // 전체 싸이클
        private int ZoomWidth = 300;                        //차트의 앵글 폭
        private string bCompanyName;
        private string bAuthor;
        private string bFileComments;

        // 표의 인덱스
        private int RowsIndex;
        /// <summary>
        /// Interval dialog: toolStripMenuItem2_Click recreates it whenever it is null or disposed,
        /// and fmInterval_FormClosed disposes it.
        /// </summary>
        private fmInterval fIn;
        /// <summary>
        /// Timer period in seconds as last confirmed; it starts at 0, so the dialog first shows
        /// "0", and btConf_Click turns 0 into 1.
        /// </summary>
        private int interval;
        /// <summary>
        /// Confirmation dialog built once by fmCheck and reused while it is not disposed.
        /// </summary>
        private Form fm;
        private int CountNumber;
        private byte Savei;
        /// <summary>
        /// btcontinue_Click resets this to "*.*" and SaveFilePath to null when new data replaces
        /// the old, and the first tab shows this text as its caption.
        /// </summary>
        private string SaveFiles;
        private string FilterName;
        private string SaveFilePath;
        private Label labelState;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem optionToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Timer timerSend;
        private Chart chart1;
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Label labelHold;
        private Label labelMax;
        private Panel panelDisplay;
        private DataGridView dataGridView;
        private Chart chart3;
        private Label labelx100;
        private Label labelUnit;
        private Label label3max;
        private Label labelWing;
        private Label labelfeng;
        private SplitContainer splitContainer1;
        private Label labelAreaTemp;
        private Label labelArea;
        private Label labelT;
        private Label labelAreaUnit;
        private Label labelRH;
        private Label labelAngleTitle;
        private Label labelAngle;
        private ToolStripMenuItem settingtToolStripMenuItem;
        private ProgressBar progressBar1;
        private ToolStripMenuItem langToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemChinese;
        private ToolStripMenuItem toolStripMenuItemFChinese;
        private ToolStripMenuItem toolStripMenuItemEnglish;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem startPageToolStripMenuItem;
        private ToolStripMenuItem quitToolStripMenuItem;
        private ToolStripMenuItem checkToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Button btprintview;
        private Button btprint;
        private CheckBox checkBoxZoom1;
        private CheckBox checkBoxZoom3;
        private ToolTip toolTip1;
        private ToolTip toolTip2;
        private Label labelLoad1;
        private Label labelLoad3;
        private Label labelMark;
        private Button btStartTimer;
        private Button btStop;
        private Button btImport;
        private Button btExport;
        private Button btConfig;
        private Button btClear;
        private Button btOpen;
        private Button btQuit;
        private Button btSave;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private ToolStripMenuItem saveasToolStripMenuItem;
        private ToolStripMenuItem AneToolStripMenuItem;
        private ToolStripMenuItem xlsToolStripMenuItem;
        private ContextMenuStrip dataContextMenuStrip;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private Button btClose;

        /// <summary>
        /// 생성자: USB 장치 이벤트 연결 및 초기화
        /// </summary>

        public Form1()
        {
            // The controls this constructor and InitialFunction touch, including the menu items
            // whose Click events are wired below, must exist before they are used.
            InitializeComponent();
            usb = new UsbHidPort();
            // Handlers are attached before InitialFunction, which calls usb.CheckDevicePresent, so
            // any device event raised by that call already reaches this form.
            usb.OnDataRecieved += usb_OnDataRecieved;
            usb.OnDataSend += usb_OnDataSend;
            usb.OnDeviceArrived += usb_OnDeviceArrived;
            usb.OnDeviceRemoved += usb_OnDeviceRemoved;
            usb.OnSpecifiedDeviceArrived += usb_OnSpecifiedDeviceArrived;
            usb.OnSpecifiedDeviceRemoved += usb_OnSpecifiedDeviceRemoved;
            FormClosing += Form1_FormClosing;
            AneToolStripMenuItem.Click += AneToolStripMenuItem_Click;
            xlsToolStripMenuItem.Click += xlsToolStripMenuItem_Click;
            // This runs in the constructor, before Form1_Load maximizes the window, so the sizes
            // InitialFunction reads from Width and Height are the form's size before maximizing.
            InitialFunction();
        }

        /// <summary>
        /// 폼 로드 후 호출되는 함수
        /// 배경색과 아이콘 위치 등 설정
        /// </summary>

        private void Form1_Load(object sender, EventArgs e)
        {
            BackColor = Color.White;
            Icon = Properties.Resources._8907;
            StartPosition = FormStartPosition.CenterScreen;
            WindowState = FormWindowState.Maximized;
            // Receives the same saved setting that InitialFunction compared against to choose
            // captions.
            SetDefaultLanguage(Properties.Settings.Default.DefaultLanguage);
        }

        /// <summary>
        /// UI를 구성하는 컨트롤의 위치 설정
        /// </summary>

        private void setControlLocation()
        {
            //Menu
            panel4.Width = this.Width;
            // Menu band across the top; menuStrip1 takes panel4's size so the menu fills the band.
            panel4.Location = new Point(0, 0);
            menuStrip1.Width = panel4.Width;
            menuStrip1.Height = panel4.Height;

            //Panel
            int bottomMargin = 40;
            // panel3 is the bottom bar, spanning the full width.
            panel3.Width = this.Width;
            // bottomMargin is subtracted in each height below so panel3, panel2 and panelStart all
            // stop at the same line above the bottom edge.
            panel3.Location = new Point(0, this.Height - panel3.Height - bottomMargin);
            
            //Panel1
            panel1.Width = this.Width;
            // panel1 sits directly below the menu band.
            panel1.Location = new Point(0, panel4.Height);

            //display
            panelDisplay.Location = new Point(0, panel4.Height + panel1.Height);
            //chart
            chart1.Height = (this.Height - panel4.Height - panel1.Height - panelDisplay.Height - panel3.Height - bottomMargin) / 2;
            // Both charts take panelDisplay's width, so panel2 begins at the x where the display
            // and charts end.
            chart1.Width = panelDisplay.Width;
            chart1.Location = new Point(0, panelDisplay.Location.Y + panelDisplay.Height);
            // The zoom checkbox is overlaid on the chart's top-left corner, 5 pixels down, with
            // its load label 10 pixels to its right.
            checkBoxZoom1.Location = new Point(10, chart1.Location.Y + 5);
            labelLoad1.Location = new Point(checkBoxZoom1.Location.X + checkBoxZoom1.Width + 10, checkBoxZoom1.Location.Y);
            //chart3
            chart3.Height = chart1.Height;
            chart3.Width = panelDisplay.Width;
            // chart3 sits directly below chart1, using the same height.
            chart3.Location = new Point(0, chart1.Location.Y + chart1.Height);
            checkBoxZoom3.Location = new Point(10, chart3.Location.Y + 5);
            labelLoad3.Location = new Point(checkBoxZoom3.Location.X + checkBoxZoom3.Width + 10, checkBoxZoom3.Location.Y);

            //panel2
            panel2.Width = this.Width - chart1.Width;
            // panel2's height runs from below panel1 down to the margin above panel3. Its bottom
            // therefore lines up with chart3's, and lands one pixel lower when the halving above
            // drops a remainder, e.g. 300 + 520 = 820 against 300 + 2 × 260.
            panel2.Height = this.Height - panel1.Height - panel4.Height - panel3.Height - bottomMargin;
            panel2.Location = new Point(panelDisplay.Width, panelDisplay.Location.Y);
            //dataGridView
            tabControl1.Width = panel2.Width - 50;
            // The tab control is 50 pixels narrower and 4 pixels shorter than panel2.
            tabControl1.Height = panel2.Height - 4;
            tabControl1.Location = new Point(0, 0);
            // "*.*" is the same placeholder caption btcontinue_Click uses for data not yet tied to
            // a file.
            tabControl1.TabPages[0].Text = "*.*";
            // The grid is sized to match the first tab page.
            dataGridView.Width = tabControl1.TabPages[0].Width;
            dataGridView.Height = tabControl1.TabPages[0].Height;
            dataGridView.Location = new Point(0, 0);
            
            //panelStart
            panelStart.Size = new Size(this.Width, this.Height - panel4.Height - panel3.Height - bottomMargin);
            panelStart.Location = new Point(0, panel4.Height);
        }


        /// <summary>
        /// 컨트롤 초기화 및 주요 항목들을 설정하는 함수
        /// </summary>

        private void InitialFunction()
        {
            // These run before the caption block below, which indexes chart1.Series[0] and
            // chart3.Series[0] and [1], so those series must exist by then.
            ChartInit();
            GridViewInit();
            #region

            dataGridView.BackgroundColor = Color.White;

            // 제조사 및 모델명
            // 그리고 디바이스 선언
            usb.ProductId = int.Parse("5020", System.Globalization.NumberStyles.HexNumber); //product id
            usb.VendorId = int.Parse("0416", System.Globalization.NumberStyles.HexNumber);  // vendor id

            // 레코드의 기능은 사용하지 않음으로 설정
            OpenEn = false;//record enable

            //字体
            PrivateFontCollection pfc = new PrivateFontCollection();
            // The font file is read from the executable's folder, while Config.ini below is read
            // from the current working directory; the two differ when the program is started from
            // another directory.
            pfc.AddFontFile(Application.StartupPath + "/digifaw.ttf");
            // The display uses the first family in the loaded file, at 75 points.
            // Mono's libgdiplus cannot measure or draw with a family from a private collection,
            // so there the same family is taken by name from the installed fonts.
            Font ft = Type.GetType("Mono.Runtime") == null ? new Font(pfc.Families[0], 75) : new Font(pfc.Families[0].Name, 75);
            // Only labelWing, whose text starts at "0.00" below, gets this 75-point font.
            labelWing.Font = ft;

            //语言
            if (Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                // Captions follow the saved language. A setting other than en-US, zh-CN or zh-HK
                // leaves the designer's text in place, and the same three-way choice repeats
                // throughout this form.
                labelState.Text = "Disconnected";
                labelAngleTitle.Text = "Direction/Angle";
                labelfeng.Text = "Wind Velocity";
                labelAreaTemp.Text = "Temperature / Humidity";
                // A series name is also its legend text, so this relabels the legend; any lookup
                // of these series by name has to use the localized names set here.
                chart1.Series[0].Name = "Wind Velocity";
                chart1.ChartAreas[0].AxisX.Title = "Time";
                chart3.ChartAreas[0].AxisX.Title = "Time";
                chart3.Series[0].Name = "Temperature";
                chart3.Series[1].Name = "Humidity";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
            {
                labelState.Text = "未连接设备";
                labelAngleTitle.Text = "风向角度";
                labelfeng.Text = "风速";
                labelAreaTemp.Text = "温度 / 湿度";
                chart1.Series[0].Name = "风速";
                chart1.ChartAreas[0].AxisX.Title = "时间";
                chart3.ChartAreas[0].AxisX.Title = "时间";
                chart3.Series[0].Name = "温度";
                chart3.Series[1].Name = "湿度";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
            {
                labelState.Text = "未連接設備";
                labelAngleTitle.Text = "風向角度";
                labelfeng.Text = "風速";
                labelAreaTemp.Text = "溫度 / 濕度";
                chart1.Series[0].Name = "風速";
                chart1.ChartAreas[0].AxisX.Title = "時間";
                chart3.ChartAreas[0].AxisX.Title = "時間";
                chart3.Series[0].Name = "溫度";
                chart3.Series[1].Name = "濕度";
            }
            

            // Raising labelState keeps it drawn above any control that overlaps it.
            labelState.BringToFront();

            // The readouts start at zero-like placeholders, while the unit, maximum, hold and
            // temperature/humidity labels start blank.
            labelWing.Text = "0.00";
            labelUnit.Text = "";
            label3max.Text = "";
            labelArea.Text = "0.0";
            labelAreaUnit.Text = "0.0";
            labelAngle.Text = "0";
            labelHold.Text = "";
            labelMax.Text = "";
            labelx100.Text = "";

            labelT.Text = "";
            labelRH.Text = "";    // Humidity

            //Button
            btStartTimer.BackgroundImage = Properties.Resources.start_gray;
            btStartTimer.BackgroundImageLayout = ImageLayout.Zoom;
            btStartTimer.TextAlign = ContentAlignment.MiddleCenter;
            // Start and stop begin disabled with gray images, export begins disabled, and import
            // and config begin enabled.
            btStartTimer.Enabled = false;
            btStop.BackgroundImage = Properties.Resources.stop_gray;
            btStop.BackgroundImageLayout = ImageLayout.Zoom;
            btStop.TextAlign = ContentAlignment.MiddleRight;
            btStop.Enabled = false;
            btImport.BackgroundImage = Properties.Resources.import;
            btImport.BackgroundImageLayout = ImageLayout.Zoom;
            btImport.TextAlign = ContentAlignment.MiddleCenter;
            btImport.Enabled = true;
            btExport.BackgroundImage = Properties.Resources.export_gray;
            btExport.BackgroundImageLayout = ImageLayout.Zoom;
            btExport.TextAlign = ContentAlignment.MiddleCenter;
            btExport.Enabled = false;
            btConfig.BackgroundImage = Properties.Resources.config;
            btConfig.BackgroundImageLayout = ImageLayout.Zoom;
            btConfig.TextAlign = ContentAlignment.MiddleCenter;
            btConfig.Enabled = true;
            btOpen.BackgroundImage = Properties.Resources.open;
            btOpen.BackgroundImageLayout = ImageLayout.Zoom;
            btOpen.TextAlign = ContentAlignment.MiddleRight;
            btQuit.BackgroundImage = Properties.Resources.quit;
            btQuit.BackgroundImageLayout = ImageLayout.Zoom;
            btQuit.TextAlign = ContentAlignment.MiddleRight;
            btQuit.Enabled = true;
            btClear.BackgroundImage = Properties.Resources.clear;
            btClear.BackgroundImageLayout = ImageLayout.Zoom;
            btClear.TextAlign = ContentAlignment.MiddleCenter;
            btClose.BackgroundImage = Properties.Resources.close;
            btClose.BackgroundImageLayout = ImageLayout.Zoom;
            btClose.TextAlign = ContentAlignment.MiddleCenter;
            btSave.BackgroundImage = Properties.Resources.save;
            btSave.BackgroundImageLayout = ImageLayout.Zoom;
            btSave.TextAlign = ContentAlignment.MiddleRight;





            // Called after the IDs are set and the handlers are attached.
            usb.CheckDevicePresent();
            timerSend.Tick += timerSend_Tick;
            // The timer is configured here but not started. It ticks every 1000 ms until
            // btConf_Click sets interval × 1000, e.g. 5 seconds becomes 5000 ms.
            timerSend.Interval = 1000;//1s

            //the unit of chart3
            chart3.ChartAreas[0].AxisY.Title = "℃ / %RH";

            #endregion

            //读取配置文件
            string StrFilePath = Environment.CurrentDirectory + "\\Config.ini";//路径加文件名.ini
            // The first three lines are taken in order as company name, author and comments. A
            // missing file gives three empty strings. A file with fewer lines leaves the missing
            // fields null, since ReadLine returns null at the end and Convert.ToString(string)
            // returns its argument unchanged.
            if (File.Exists(StrFilePath))
            {
                using (StreamReader sr = new StreamReader(StrFilePath))
                {
                    bCompanyName = Convert.ToString(sr.ReadLine());
                    bAuthor = Convert.ToString(sr.ReadLine());
                    bFileComments = Convert.ToString(sr.ReadLine());
                }
            }
            else
            {
                bCompanyName = "";
                bAuthor = "";
                bFileComments = "";
            }

            //创建主页面startPage
            panelStart = new Panel();
            this.Controls.Add(panelStart);
            panelStart.AutoSize = false;
            // The start panel is first sized from the pre-maximize Width and Height with a
            // 22-pixel bottom allowance; setControlLocation later resizes it using its own
            // 40-pixel margin.
            panelStart.Size = new Size(this.Width, this.Height - panel4.Height - panel3.Height-22);
            panelStart.Location = new Point(0, panel4.Height);
            panelStart.Show();
            panelStart.BackColor = Color.White;
            panelStart.BackgroundImage = Properties.Resources.Cover;
            panelStart.BackgroundImageLayout = ImageLayout.Stretch;
            // Raising it puts it above the measurement controls the designer already placed on the
            // form.
            panelStart.BringToFront();
            panelStart.Visible = true;
            //创建按钮btMeasure
            btMeasure = new Button();
            btMeasure.BackgroundImage = Properties.Resources.monitor;
            btMeasure.BackgroundImageLayout = ImageLayout.Zoom;
            btMeasure.TextAlign = ContentAlignment.MiddleCenter;
            //创建按钮btRecode
            btRecode = new Button();
            btRecode.BackgroundImage = Properties.Resources.download;
            btRecode.BackgroundImageLayout = ImageLayout.Zoom;
            btRecode.TextAlign = ContentAlignment.MiddleCenter;
            //创建按钮
            btErase = new Button();
            btErase.BackgroundImage = Properties.Resources.Erase;
            btErase.BackgroundImageLayout = ImageLayout.Zoom;
            btErase.TextAlign = ContentAlignment.MiddleCenter;

            //添加到panelStart
            panelStart.Controls.Add(btMeasure);
            panelStart.Controls.Add(btRecode);
            panelStart.Controls.Add(btErase);
            btMeasure.BringToFront();
            btRecode.BringToFront();
            btErase.BringToFront();

            //btnMeasure
            btMeasure.BackColor = Color.LightBlue;
            btRecode.BackColor = Color.LightBlue;
            btErase.BackColor = Color.LightBlue;
            btMeasure.Size = new Size(120, 50);
            btRecode.Size = new Size(120, 50);
            btErase.Size = new Size(120,50);
            // x positions of 50, 200 and 350 with a width of 120 leave 30-pixel gaps. The y of
            // menuStrip1.Height is measured from the panel's top.
            btMeasure.Location = new Point(50, menuStrip1.Height);
            btRecode.Location = new Point(200, menuStrip1.Height);
            btErase.Location = new Point(350, menuStrip1.Height);
            // The print buttons and progress bar are hidden on the start page; btRecode_Click and
            // btMeasure_Click show them.
            btprintview.Hide();
            btprint.Hide();
            progressBar1.Hide();


            //按钮上的文字
            if (Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                btMeasure.Text = "  Real Time Measure";
                btRecode.Text = " Device\n Storage";
                btErase.Text = "    Erase\n     Storage";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
            {
                btMeasure.Text = "  实时测量";
                btRecode.Text = "   读取仪表存储";
                btErase.Text = "    擦除仪表存儲";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
            {
                btMeasure.Text = "  實時測量";
                btRecode.Text = "   讀取儀表存儲";
                btErase.Text = "    擦除儀表存儲";
            }
            // The buttons are created once here, so each gets exactly one handler.
            btMeasure.Click += btMeasure_Click;
            btRecode.Click += btRecode_Click;
            btErase.Click += btErase_Click;

            //开始界面上的菜单
            openToolStripMenuItem.Enabled = false;
            importToolStripMenuItem.Enabled = false;
            exportToolStripMenuItem.Enabled= false;
            startPageToolStripMenuItem.Enabled = false;
            toolStripMenuItemEnglish.Enabled = false;
            toolStripMenuItemChinese.Enabled = false;
            toolStripMenuItemFChinese.Enabled = false;
            langToolStripMenuItem.Enabled = false;
            langToolStripMenuItem.DropDown.AllowDrop = false;
            toolStripMenuItem2.Enabled = true;
            settingtToolStripMenuItem.Enabled = true;
            saveasToolStripMenuItem.Enabled = false;
            AneToolStripMenuItem.Enabled = false;
            xlsToolStripMenuItem.Enabled = false;


            // The chart load labels start hidden.
            labelLoad1.Hide();
            labelLoad3.Hide();
            labelMark.Text = "";
            tabControl1.TabPages[0].Text = "*.*";

        }

        /// <summary>
        /// 인터벌 설정 메뉴버튼 클릭 시 이벤트처리 함수
        /// </summary>


        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // fmInterval_FormClosed disposes the form on close, so every reopen after a close
            // builds a new one; a form still open is simply raised.
            if (fIn == null || fIn.IsDisposed)
            {
                fIn = new fmInterval();
                fIn.BringToFront();
                fIn.Show();
                // Handlers are attached only to a newly built form, so a raised form never gets
                // them twice.
                fIn.textBoxInterval.TextChanged += textBoxInterval_TextChanged;
                fIn.btCanc.Click += btCanc_Click;
                fIn.btConf.Click += btConf_Click;
                fIn.FormClosed += fmInterval_FormClosed;
            }
            else { fIn.BringToFront(); fIn.Show(); fIn.Activate(); }
            // Assigning the text raises TextChanged, so the digit check runs on the stored value,
            // which is 0 before any confirm.
            fIn.textBoxInterval.Text = interval.ToString();
            if (Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                fIn.Text = "Interval";
                fIn.labelInterval.Text = "Interval(sec):";
                fIn.btConf.Text = "Confirm"; fIn.btCanc.Text = "Cancel";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
            {
                fIn.Text = "设置";
                fIn.labelInterval.Text = "设置(秒):";
                fIn.btConf.Text = "确认"; fIn.btCanc.Text = "取消";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
            {
                fIn.Text = "設置";
                fIn.labelInterval.Text = "設置(秒):";
                fIn.btConf.Text = "確認"; fIn.btCanc.Text = "取消";
            }

        }

        /// <summary>
        /// Interval 텍스트 박스에 입력된 값으로 타이머 변경
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btConf_Click(object sender, EventArgs e)
        {
            // The timer is left stopped after the new period is set; nothing in this method
            // restarts it.
            timerSend.Stop();
            // A failed parse, such as empty text or a number too large for int, leaves 0, which
            // becomes 1. For example, "" gives 1000 ms and "30" gives 30000 ms.
            int.TryParse(fIn.textBoxInterval.Text, out interval);
            if (interval == 0) { interval = 1; }
            timerSend.Interval = interval * 1000;
            // Closing raises FormClosed, which disposes fIn.
            fIn.Close();
        }

        /// <summary>
        /// 취소 버튼 클릭 시 폼 닫음
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCanc_Click(object sender, EventArgs e)
        {
            fIn.Close();
        }
        /// <summary>
        /// 텍스트 박스를 변경함 ---->  텍스트 박스를 검사함
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void textBoxInterval_TextChanged(object sender, EventArgs e)
        {
            // Char.IsNumber also accepts non-ASCII numeric characters, which pass this check but
            // may fail int.TryParse in btConf_Click and end at 1 second. After a replacement the
            // text is "1" and i has already passed index 0, so the loop ends after one message;
            // the reassignment also re-raises this handler, which passes.
            for (int i=0;i<fIn.textBoxInterval.TextLength;i++)
            {
                if (!Char.IsNumber(fIn.textBoxInterval.Text,i))
                {
                    fIn.textBoxInterval.Text = "1";
                    if (Properties.Settings.Default.DefaultLanguage == "en-US")
                        MessageBox.Show("Enter Numbers Only!");
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                        MessageBox.Show("只能输入数字!");
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                        MessageBox.Show("只能輸入數字!");
                }
            }
        }
        /// <summary>
        /// 인터벌 폼이 닫히면 폼을 해제함
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fmInterval_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposing makes IsDisposed true, so the next menu click builds a fresh form.
            fIn.Dispose();
        }
        /// <summary>
        /// 전송버퍼에 명령어 작성하고 전송
        /// 전송 후 상태 표시문을 출력
        /// </summary>

        private void btErase_Click(object sender, EventArgs e)
        {

            try
            {
                // The report is 65 bytes: index 0 stays zero, indices 1 and 2 carry the command,
                // and the rest stay zero.
                byte[] b = new byte[65];
                b[1] = 0x43;
                b[2] = 0x30;


                // Any exception thrown while sending lands in the catch below and is reported as a
                // disconnected device.
                usb.SpecifiedDevice.SendData(b);
                // This status text is shown after any send that raised no exception.
                if (Properties.Settings.Default.DefaultLanguage == "en-US")
                    labelMark.Text = "Receive Fail";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                    labelMark.Text = "接收失败";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                    labelMark.Text = "接收失敗";
            }
            catch (Exception)
            {
                // The default English text is used when the language matches none of the three
                // below.
                string strMsg = "Device is disconnected.";
                //语言
                if (Properties.Settings.Default.DefaultLanguage == "en-US")
                    strMsg = "Device is disconnected！";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                    strMsg = "设备未连接！";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                    strMsg = "設備未連接！";

                MessageBox.Show(strMsg);
            }
            // These menu entries are enabled whether or not the send succeeded.
            labelMark.Enabled = true;
            saveasToolStripMenuItem.Enabled = true;
            AneToolStripMenuItem.Enabled = true;
            xlsToolStripMenuItem.Enabled = true;
            openToolStripMenuItem.Enabled = true;

        }

        /// <summary>
        /// 장치 기록 읽기 버튼 클릭 시의 이벤트 처리 함수
        /// 차트에 데이터가 있는지에 따라 체크하고 읽음
        /// </summary>

        private void btRecode_Click(object sender, EventArgs e)
        {
            // This is set before fmCheck so that its Continue button calls ReadRecode.
            MeasureFlag = false;
            //有数据需读取，判断
            if (chart1.Series[0].Points.Count > 0)
            {           //表格内已有数据，提示是否要读取覆盖
                // fmCheck is modal, so the lines after this call run only once the dialog closes,
                // after any ReadRecode started by Continue, and also after Quit. Unlike
                // btMeasure_Click, this asks whenever chart1 has points, whatever RecodeFlag is.
                fmCheck();
            }
            else
                ReadRecode();    //清空，读取记录
            // The print buttons and progress bar are shown on every path, whether Continue or Quit
            // was chosen.
            btprintview.Show();
            btprint.Show();
            progressBar1.Show();
            saveasToolStripMenuItem.Enabled = true;
            AneToolStripMenuItem.Enabled = true;
            xlsToolStripMenuItem.Enabled = true;
            openToolStripMenuItem.Enabled = true;
            labelMark.Enabled = true;
        }

        /// <summary>
        /// 버튼 클릭 시의 이벤트 처리 함수
        /// 처리 후 기능 실행
        /// </summary>

        private void btMeasure_Click(object sender, EventArgs e)
        {
            MeasureFlag = true;
            // For example, RecodeFlag false with 10 points in chart1 asks first; RecodeFlag true
            // goes straight to measurement even when points exist.
            if ((!RecodeFlag) && chart1.Series[0].Points.Count > 0)    //判断
            {
                fmCheck();
            }
            else
            {
                intoMeature();
            }

            btprintview.Show();
            btprint.Show();
            progressBar1.Show();
            labelMark.Enabled = true;
            // This clears whatever status the erase or record path left behind.
            labelMark.Text = "";
            saveasToolStripMenuItem.Enabled = true;
            AneToolStripMenuItem.Enabled = true;
            xlsToolStripMenuItem.Enabled = true;
            openToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// 버튼 클릭 시의 이벤트 처리 함수
        /// </summary>

        private void btgivein_Click(object sender, EventArgs e)
        {
            // Only the dialog closes; chart data and MeasureFlag are left as they were.
            fm.Close();
        }

        /// <summary>
        /// 버튼 클릭 시의 이벤트 처리 함수
        /// 처리 후 기록 읽기 또는 측정 시작
        /// </summary>

        private void btcontinue_Click(object sender, EventArgs e)
        {
            // Closing first ends fmCheck's ShowDialog; the chosen action then runs from
            // MeasureFlag.
            fm.Close();
            if (!MeasureFlag)
            {
                ReadRecode();
            }
            else
            {
                // Measurement clears the buffer first, while the record path calls ReadRecode
                // alone.
                ClearBuffer();
                intoMeature();
            }
            //如果是新的，则清空保存的路径名，显示*.*
            SaveFilePath = null;
            SaveFiles = "*.*";
            tabControl1.TabPages[0].Text = SaveFiles;

        }

        /// <summary>
        /// 차트 데이터 삭제 여부를 묻는 확인 창 표시
        /// </summary>

        public void fmCheck()
        {
            // Close hides a form shown with ShowDialog without disposing it, so later calls
            // normally take the else branch and reuse this dialog with its first captions and
            // handlers.
            if (fm == null || fm.IsDisposed)
            {
                fm = new Form();
                fm.MaximizeBox = false;
                fm.MinimizeBox = false;
                fm.ShowIcon = false;
                fm.ShowInTaskbar = false;
                fm.FormBorderStyle=FormBorderStyle.FixedSingle;
                fm.Size = new Size(205, 170);
                fm.StartPosition = FormStartPosition.CenterScreen;
                fm.BringToFront();
                // ShowDialog throws if the form is already visible, so it is kept hidden until
                // shown modally.
                fm.Visible = false;

                Label label1 = new Label();
                label1.Size = new Size(180, 40);
                label1.Location = new Point(10, 20);
                fm.Controls.Add(label1);

                Button btcontinue = new Button();
                btcontinue.Size = new Size(80, 35);
                btcontinue.Location = new Point(10, 80);
                // The click handlers are attached only when the dialog is first built, so reuse
                // never doubles them.
                btcontinue.Click += btcontinue_Click;
                fm.Controls.Add(btcontinue);

                Button btgivein = new Button();
                btgivein.Size = new Size(80, 35);
                btgivein.Location = new Point(110, 80);
                btgivein.Click += btgivein_Click;

                // Captions are set only at creation, so a later language change does not reach a
                // reused dialog.
                if (Properties.Settings.Default.DefaultLanguage == "en-US")
                {
                    label1.Text = "This operation will clear all the data that has been recorded in the chart table";
                    btcontinue.Text = "Continue";
                    btgivein.Text = "Quit";
                }
                else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                {
                    label1.Text = "此操作会清除所有已记录在图表的数据";
                    btcontinue.Text = "继续";
                    btgivein.Text = "放弃";
                }
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                {
                    label1.Text = "此操作會清除所有已記錄在图表的數據";
                    btcontinue.Text = "繼續";
                    btgivein.Text = "放棄";
                }

                fm.Controls.Add(btgivein);
                // This blocks the calling button handler until Continue or Quit closes the dialog.
                fm.ShowDialog();
            }
            else { fm.Activate(); fm.ShowDialog(); }

        }
    }
}
