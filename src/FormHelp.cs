/*
 * Builds a fixed, centred dialog without an icon; its one label is public and starts with no text,
 * so other code fills it in.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AnemometerApplication
{
    /// <summary>
    /// The help dialog; Form1 sets its text.
    /// </summary>
    public class FormHelp : Form
    {
        public Label labelHelp;

        public FormHelp()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelHelp = new Label();
            this.SuspendLayout();
            // labelHelp
            this.labelHelp.Location = new Point(20, 20);
            this.labelHelp.Name = "labelHelp";
            this.labelHelp.Size = new Size(320, 80);
            // FormHelp
            this.ClientSize = new Size(360, 120);
            this.Controls.Add(this.labelHelp);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHelp";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Help";
            this.ResumeLayout(false);
        }
    }
}
