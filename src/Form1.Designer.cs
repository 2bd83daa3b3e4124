using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace AnemometerApplication
{
    public partial class Form1
    {
        /// <summary>
        /// Creates the designer controls. Sizes are for a maximized window; setControlLocation
        /// lays the panels out again on each language change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel4 = new Panel();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.importToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.saveasToolStripMenuItem = new ToolStripMenuItem();
            this.AneToolStripMenuItem = new ToolStripMenuItem();
            this.xlsToolStripMenuItem = new ToolStripMenuItem();
            this.startPageToolStripMenuItem = new ToolStripMenuItem();
            this.quitToolStripMenuItem = new ToolStripMenuItem();
            this.optionToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.settingtToolStripMenuItem = new ToolStripMenuItem();
            this.langToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItemEnglish = new ToolStripMenuItem();
            this.toolStripMenuItemChinese = new ToolStripMenuItem();
            this.toolStripMenuItemFChinese = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.checkToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.panel1 = new Panel();
            this.btStartTimer = new Button();
            this.btStop = new Button();
            this.btOpen = new Button();
            this.btSave = new Button();
            this.btImport = new Button();
            this.btExport = new Button();
            this.btConfig = new Button();
            this.btClear = new Button();
            this.btClose = new Button();
            this.btQuit = new Button();
            this.labelState = new Label();
            this.panelDisplay = new Panel();
            this.labelfeng = new Label();
            this.labelWing = new Label();
            this.labelUnit = new Label();
            this.labelHold = new Label();
            this.labelMax = new Label();
            this.labelx100 = new Label();
            this.label3max = new Label();
            this.labelAreaTemp = new Label();
            this.labelArea = new Label();
            this.labelAreaUnit = new Label();
            this.labelT = new Label();
            this.labelRH = new Label();
            this.labelAngleTitle = new Label();
            this.labelAngle = new Label();
            this.checkBoxZoom1 = new CheckBox();
            this.labelLoad1 = new Label();
            this.checkBoxZoom3 = new CheckBox();
            this.labelLoad3 = new Label();
            this.chart1 = new Chart();
            this.chart3 = new Chart();
            this.panel2 = new Panel();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.dataGridView = new DataGridView();
            this.dataContextMenuStrip = new ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.panel3 = new Panel();
            this.progressBar1 = new ProgressBar();
            this.labelMark = new Label();
            this.btprintview = new Button();
            this.btprint = new Button();
            this.splitContainer1 = new SplitContainer();
            this.timerSend = new Timer(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.toolTip2 = new ToolTip(this.components);
            this.panel4.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelDisplay.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.dataContextMenuStrip.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            //
            // panel4
            //
            this.panel4.Controls.Add(this.menuStrip1);
            this.panel4.Controls.Add(this.labelState);
            this.panel4.Location = new Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1280, 26);
            this.labelState.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelState.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.labelState.Location = new Point(1060, 1);
            this.labelState.Name = "labelState";
            this.labelState.Size = new Size(200, 24);
            this.labelState.TextAlign = ContentAlignment.MiddleRight;
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.optionToolStripMenuItem,
                this.helpToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1280, 26);
            this.menuStrip1.Text = "menuStrip1";
            //
            // fileToolStripMenuItem
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.openToolStripMenuItem,
                this.importToolStripMenuItem,
                this.exportToolStripMenuItem,
                this.saveasToolStripMenuItem,
                this.startPageToolStripMenuItem,
                this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "File";
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripMenuItem_Click);
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
            this.saveasToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.AneToolStripMenuItem,
                this.xlsToolStripMenuItem});
            this.saveasToolStripMenuItem.Name = "saveasToolStripMenuItem";
            this.saveasToolStripMenuItem.Text = "Save As";
            this.AneToolStripMenuItem.Name = "AneToolStripMenuItem";
            this.AneToolStripMenuItem.Text = "*.ane";
            this.xlsToolStripMenuItem.Name = "xlsToolStripMenuItem";
            this.xlsToolStripMenuItem.Text = "*.xls";
            this.startPageToolStripMenuItem.Name = "startPageToolStripMenuItem";
            this.startPageToolStripMenuItem.Text = "Start Page";
            this.startPageToolStripMenuItem.Click += new EventHandler(this.startPageToolStripMenuItem_Click);
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Text = "Quit";
            this.quitToolStripMenuItem.Click += new EventHandler(this.quitToolStripMenuItem_Click);
            //
            // optionToolStripMenuItem
            //
            this.optionToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem2,
                this.settingtToolStripMenuItem,
                this.langToolStripMenuItem});
            this.optionToolStripMenuItem.Name = "optionToolStripMenuItem";
            this.optionToolStripMenuItem.Text = "Option";
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "Interval";
            this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
            this.settingtToolStripMenuItem.Name = "settingtToolStripMenuItem";
            this.settingtToolStripMenuItem.Text = "Company's Information";
            this.settingtToolStripMenuItem.Click += new EventHandler(this.settingtToolStripMenuItem_Click);
            this.langToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripMenuItemEnglish,
                this.toolStripMenuItemChinese,
                this.toolStripMenuItemFChinese});
            this.langToolStripMenuItem.Name = "langToolStripMenuItem";
            this.langToolStripMenuItem.Text = "Language";
            this.toolStripMenuItemEnglish.Name = "toolStripMenuItemEnglish";
            this.toolStripMenuItemEnglish.Text = "English";
            this.toolStripMenuItemEnglish.Click += new EventHandler(this.toolStripMenuItemEnglish_Click);
            this.toolStripMenuItemChinese.Name = "toolStripMenuItemChinese";
            this.toolStripMenuItemChinese.Text = "简体中文";
            this.toolStripMenuItemChinese.Click += new EventHandler(this.toolStripMenuItemChinese_Click);
            this.toolStripMenuItemFChinese.Name = "toolStripMenuItemFChinese";
            this.toolStripMenuItemFChinese.Text = "繁體中文";
            this.toolStripMenuItemFChinese.Click += new EventHandler(this.toolStripMenuItemFChinese_Click);
            //
            // helpToolStripMenuItem
            //
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.checkToolStripMenuItem,
                this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            this.checkToolStripMenuItem.Name = "checkToolStripMenuItem";
            this.checkToolStripMenuItem.Text = "Help";
            this.checkToolStripMenuItem.Click += new EventHandler(this.checkToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            //
            // panel1: the tool buttons
            //
            this.panel1.Controls.Add(this.btStartTimer);
            this.panel1.Controls.Add(this.btStop);
            this.panel1.Controls.Add(this.btOpen);
            this.panel1.Controls.Add(this.btSave);
            this.panel1.Controls.Add(this.btImport);
            this.panel1.Controls.Add(this.btExport);
            this.panel1.Controls.Add(this.btConfig);
            this.panel1.Controls.Add(this.btClear);
            this.panel1.Controls.Add(this.btClose);
            this.panel1.Controls.Add(this.btQuit);
            this.panel1.Location = new Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1280, 60);
            this.btStartTimer.Location = new Point(5, 4);
            this.btStartTimer.Name = "btStartTimer";
            this.btStartTimer.Size = new Size(80, 52);
            this.btStartTimer.Text = "Start";
            this.btStartTimer.Click += new EventHandler(this.btStartTimer_Click);
            this.btStop.Location = new Point(90, 4);
            this.btStop.Name = "btStop";
            this.btStop.Size = new Size(80, 52);
            this.btStop.Text = "Stop";
            this.btStop.Click += new EventHandler(this.btStop_Click);
            this.btOpen.Location = new Point(175, 4);
            this.btOpen.Name = "btOpen";
            this.btOpen.Size = new Size(80, 52);
            this.btOpen.Text = "Open";
            this.btOpen.Click += new EventHandler(this.btOpen_Click);
            this.btSave.Location = new Point(260, 4);
            this.btSave.Name = "btSave";
            this.btSave.Size = new Size(80, 52);
            this.btSave.Text = "Save";
            this.btSave.Click += new EventHandler(this.btSave_Click);
            this.btImport.Location = new Point(345, 4);
            this.btImport.Name = "btImport";
            this.btImport.Size = new Size(80, 52);
            this.btImport.Text = "Import";
            this.btImport.Click += new EventHandler(this.btImport_Click);
            this.btExport.Location = new Point(430, 4);
            this.btExport.Name = "btExport";
            this.btExport.Size = new Size(80, 52);
            this.btExport.Text = "Export";
            this.btExport.Click += new EventHandler(this.btExport_Click);
            this.btConfig.Location = new Point(515, 4);
            this.btConfig.Name = "btConfig";
            this.btConfig.Size = new Size(80, 52);
            this.btConfig.Text = "Config";
            this.btConfig.Click += new EventHandler(this.btConfig_Click);
            this.btClear.Location = new Point(600, 4);
            this.btClear.Name = "btClear";
            this.btClear.Size = new Size(80, 52);
            this.btClear.Text = "Clear";
            this.btClear.Click += new EventHandler(this.btClear_Click);
            this.btClose.Location = new Point(685, 4);
            this.btClose.Name = "btClose";
            this.btClose.Size = new Size(160, 52);
            this.btClose.Click += new EventHandler(this.btClose_Click);
            this.btQuit.Location = new Point(850, 4);
            this.btQuit.Name = "btQuit";
            this.btQuit.Size = new Size(80, 52);
            this.btQuit.Text = "Quit";
            this.btQuit.Click += new EventHandler(this.btQuit_Click);
            //
            // panelDisplay: the big readings
            //
            this.panelDisplay.BorderStyle = BorderStyle.FixedSingle;
            this.panelDisplay.Controls.Add(this.labelfeng);
            this.panelDisplay.Controls.Add(this.labelWing);
            this.panelDisplay.Controls.Add(this.labelUnit);
            this.panelDisplay.Controls.Add(this.labelHold);
            this.panelDisplay.Controls.Add(this.labelMax);
            this.panelDisplay.Controls.Add(this.labelx100);
            this.panelDisplay.Controls.Add(this.label3max);
            this.panelDisplay.Controls.Add(this.labelAreaTemp);
            this.panelDisplay.Controls.Add(this.labelArea);
            this.panelDisplay.Controls.Add(this.labelAreaUnit);
            this.panelDisplay.Controls.Add(this.labelT);
            this.panelDisplay.Controls.Add(this.labelRH);
            this.panelDisplay.Controls.Add(this.labelAngleTitle);
            this.panelDisplay.Controls.Add(this.labelAngle);
            this.panelDisplay.Location = new Point(0, 86);
            this.panelDisplay.Name = "panelDisplay";
            this.panelDisplay.Size = new Size(760, 190);
            this.labelfeng.AutoSize = true;
            this.labelfeng.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.labelfeng.Location = new Point(10, 8);
            this.labelfeng.Name = "labelfeng";
            this.labelWing.AutoSize = true;
            this.labelWing.ForeColor = Color.DarkBlue;
            this.labelWing.Location = new Point(10, 35);
            this.labelWing.Name = "labelWing";
            this.labelUnit.AutoSize = true;
            this.labelUnit.Font = new Font(this.Font.FontFamily, 16F, FontStyle.Bold);
            this.labelUnit.Location = new Point(390, 110);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.TextChanged += new EventHandler(this.labelUnit_TextChanged);
            this.labelHold.AutoSize = true;
            this.labelHold.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.labelHold.ForeColor = Color.Red;
            this.labelHold.Location = new Point(390, 10);
            this.labelHold.Name = "labelHold";
            this.labelMax.AutoSize = true;
            this.labelMax.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.labelMax.ForeColor = Color.Red;
            this.labelMax.Location = new Point(390, 35);
            this.labelMax.Name = "labelMax";
            this.labelx100.AutoSize = true;
            this.labelx100.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.labelx100.ForeColor = Color.Red;
            this.labelx100.Location = new Point(390, 60);
            this.labelx100.Name = "labelx100";
            this.label3max.AutoSize = true;
            this.label3max.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.label3max.ForeColor = Color.Red;
            this.label3max.Location = new Point(390, 85);
            this.label3max.Name = "label3max";
            this.labelAreaTemp.AutoSize = true;
            this.labelAreaTemp.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.labelAreaTemp.Location = new Point(480, 8);
            this.labelAreaTemp.Name = "labelAreaTemp";
            this.labelArea.AutoSize = true;
            this.labelArea.Font = new Font(this.Font.FontFamily, 18F, FontStyle.Bold);
            this.labelArea.Location = new Point(480, 35);
            this.labelArea.Name = "labelArea";
            this.labelAreaUnit.AutoSize = true;
            this.labelAreaUnit.Font = new Font(this.Font.FontFamily, 18F, FontStyle.Bold);
            this.labelAreaUnit.Location = new Point(620, 35);
            this.labelAreaUnit.Name = "labelAreaUnit";
            this.labelT.AutoSize = true;
            this.labelT.Location = new Point(480, 70);
            this.labelT.Name = "labelT";
            this.labelT.TextChanged += new EventHandler(this.labelT_TextChanged);
            this.labelRH.AutoSize = true;
            this.labelRH.Location = new Point(620, 70);
            this.labelRH.Name = "labelRH";
            this.labelAngleTitle.AutoSize = true;
            this.labelAngleTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.labelAngleTitle.Location = new Point(480, 100);
            this.labelAngleTitle.Name = "labelAngleTitle";
            this.labelAngle.AutoSize = true;
            this.labelAngle.Font = new Font(this.Font.FontFamily, 18F, FontStyle.Bold);
            this.labelAngle.Location = new Point(480, 130);
            this.labelAngle.Name = "labelAngle";
            //
            // the zoom check boxes and load labels lie over the charts
            //
            this.checkBoxZoom1.AutoSize = true;
            this.checkBoxZoom1.Location = new Point(10, 281);
            this.checkBoxZoom1.Name = "checkBoxZoom1";
            this.checkBoxZoom1.Text = "All";
            this.checkBoxZoom1.CheckedChanged += new EventHandler(this.checkBoxZoom1_CheckedChanged);
            this.labelLoad1.AutoSize = true;
            this.labelLoad1.Location = new Point(70, 281);
            this.labelLoad1.Name = "labelLoad1";
            this.labelLoad1.Text = "Loading...";
            this.checkBoxZoom3.AutoSize = true;
            this.checkBoxZoom3.Location = new Point(10, 581);
            this.checkBoxZoom3.Name = "checkBoxZoom3";
            this.checkBoxZoom3.Text = "All";
            this.checkBoxZoom3.CheckedChanged += new EventHandler(this.checkBoxZoom3_CheckedChanged);
            this.labelLoad3.AutoSize = true;
            this.labelLoad3.Location = new Point(70, 581);
            this.labelLoad3.Name = "labelLoad3";
            this.labelLoad3.Text = "Loading...";
            //
            // chart1, chart3
            //
            this.chart1.Location = new Point(0, 276);
            this.chart1.Name = "chart1";
            this.chart1.Size = new Size(760, 300);
            this.chart1.MouseDoubleClick += new MouseEventHandler(this.chart1_MouseDoubleClick);
            this.chart3.Location = new Point(0, 576);
            this.chart3.Name = "chart3";
            this.chart3.Size = new Size(760, 300);
            this.chart3.MouseDoubleClick += new MouseEventHandler(this.chart3_MouseDoubleClick);
            //
            // panel2: the grid
            //
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Location = new Point(760, 86);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(520, 790);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(470, 786);
            this.tabPage1.Controls.Add(this.dataGridView);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(462, 760);
            this.tabPage1.Text = "*.*";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new Size(462, 760);
            this.dataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dataGridView_RowsRemoved);
            // Mono's grid keeps the header text a column had when it was added, where .NET's header
            // follows the column's Name, which SetDefaultLanguage changes.
            this.dataGridView.ColumnNameChanged += (sender, e) => e.Column.HeaderText = e.Column.Name;
            //
            // dataContextMenuStrip
            //
            this.dataContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.deleteToolStripMenuItem});
            this.dataContextMenuStrip.Name = "dataContextMenuStrip";
            this.dataContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(this.dataContextMenuStrip_ItemClicked);
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "Delete";
            //
            // panel3: the status line at the bottom
            //
            this.panel3.Controls.Add(this.progressBar1);
            this.panel3.Controls.Add(this.labelMark);
            this.panel3.Controls.Add(this.btprintview);
            this.panel3.Controls.Add(this.btprint);
            this.panel3.Location = new Point(0, 880);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1280, 40);
            this.progressBar1.Location = new Point(10, 9);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(300, 22);
            this.labelMark.AutoSize = true;
            this.labelMark.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.labelMark.Location = new Point(330, 11);
            this.labelMark.Name = "labelMark";
            this.btprintview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btprintview.Location = new Point(1060, 5);
            this.btprintview.Name = "btprintview";
            this.btprintview.Size = new Size(100, 30);
            this.btprintview.Text = "Print View";
            this.btprintview.Click += new EventHandler(this.printview_Click);
            this.btprint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btprint.Location = new Point(1170, 5);
            this.btprint.Name = "btprint";
            this.btprint.Size = new Size(100, 30);
            this.btprint.Text = "Print";
            this.btprint.Click += new EventHandler(this.btprint_Click);
            //
            // splitContainer1
            //
            this.splitContainer1.Name = "splitContainer1";
            //
            // Form1
            //
            this.ClientSize = new Size(1280, 920);
            this.Controls.Add(this.checkBoxZoom1);
            this.Controls.Add(this.labelLoad1);
            this.Controls.Add(this.checkBoxZoom3);
            this.Controls.Add(this.labelLoad3);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelDisplay);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.chart3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Anemometer";
            this.Load += new EventHandler(this.Form1_Load);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panelDisplay.ResumeLayout(false);
            this.panelDisplay.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.dataContextMenuStrip.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
