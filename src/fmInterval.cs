/*
 * Builds a fixed, centred interval dialog with public controls. Enter clicks Confirm and Escape
 * clicks Cancel, though neither button gets a Click handler or DialogResult here.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AnemometerApplication
{
    /// <summary>
    /// The send interval dialog; Form1 sets its texts and wires its events.
    /// </summary>
    public class fmInterval : Form
    {
        public Label labelInterval;
        public TextBox textBoxInterval;
        public Button btConf;
        public Button btCanc;

        public fmInterval()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelInterval = new Label();
            this.textBoxInterval = new TextBox();
            this.btConf = new Button();
            this.btCanc = new Button();
            this.SuspendLayout();
            // labelInterval
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new Point(15, 23);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Text = "Interval(sec):";
            // textBoxInterval
            this.textBoxInterval.Location = new Point(120, 20);
            this.textBoxInterval.Name = "textBoxInterval";
            this.textBoxInterval.Size = new Size(100, 21);
            // btConf
            this.btConf.Location = new Point(30, 60);
            this.btConf.Name = "btConf";
            this.btConf.Size = new Size(80, 28);
            this.btConf.Text = "Confirm";
            // btCanc
            this.btCanc.Location = new Point(130, 60);
            this.btCanc.Name = "btCanc";
            this.btCanc.Size = new Size(80, 28);
            this.btCanc.Text = "Cancel";
            // fmInterval
            this.AcceptButton = this.btConf;
            this.CancelButton = this.btCanc;
            this.ClientSize = new Size(245, 105);
            this.Controls.Add(this.labelInterval);
            this.Controls.Add(this.textBoxInterval);
            this.Controls.Add(this.btConf);
            this.Controls.Add(this.btCanc);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmInterval";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Interval";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
