/*
 * Builds a fixed-size, centred dialog with three labels and a Close button, all public fields so
 * the caller can set their texts before showing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnemometerApplication
{
    /// <summary>
    /// The about dialog; Form1 sets its texts.
    /// </summary>
    public class FormAbout : Form
    {
        public Label label1;
        public Label label2;
        public Label label3;
        public Button buttonCloseAbout;

        public FormAbout()
        {
            InitializeComponent();
        }

        private void buttonCloseAbout_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only label1 gets text here; label2 and label3 start empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.buttonCloseAbout = new Button();
            this.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.label1.Location = new Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Text = "Anemometer";
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(20, 60);
            this.label2.Name = "label2";
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new Point(20, 85);
            this.label3.Name = "label3";
            // buttonCloseAbout
            this.buttonCloseAbout.Location = new Point(200, 120);
            this.buttonCloseAbout.Name = "buttonCloseAbout";
            this.buttonCloseAbout.Size = new Size(80, 28);
            this.buttonCloseAbout.Text = "Close";
            this.buttonCloseAbout.Click += new EventHandler(this.buttonCloseAbout_Click);
            // FormAbout
            this.ClientSize = new Size(300, 165);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonCloseAbout);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
