/*
 * Builds a fixed dialog with three public text boxes for company, author and multi-line comments,
 * so other code can fill or read them. Clear empties all three boxes, while Confirm only closes
 * the form and leaves the typed text in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnemometerApplication
{
    /// <summary>
    /// The company's information dialog: company, author and comments for exported files.
    /// </summary>
    public class IMForm : Form
    {
        public Label labelCompany;
        public Label labelAuthor;
        public Label labelFileComments;
        public TextBox textCompany;
        public TextBox textAuthor;
        public TextBox textFileComments;
        public Button buttonClear;
        public Button buttonConfirm;

        public IMForm()
        {
            InitializeComponent();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            textCompany.Text = "";
            textAuthor.Text = "";
            textFileComments.Text = "";
        }

        private void buttonConfirm_Click(object sender, EventArgs e)
        {
            // Closing sets no DialogResult here, so that result cannot tell Confirm apart from
            // closing the window by its title bar.
            Close();
        }

        private void InitializeComponent()
        {
            this.labelCompany = new Label();
            this.labelAuthor = new Label();
            this.labelFileComments = new Label();
            this.textCompany = new TextBox();
            this.textAuthor = new TextBox();
            this.textFileComments = new TextBox();
            this.buttonClear = new Button();
            this.buttonConfirm = new Button();
            this.SuspendLayout();
            // labelCompany
            this.labelCompany.Location = new Point(10, 23);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new Size(120, 20);
            this.labelCompany.TextAlign = ContentAlignment.MiddleRight;
            this.labelCompany.Text = "Company's Name:";
            // labelAuthor
            this.labelAuthor.Location = new Point(10, 58);
            this.labelAuthor.Name = "labelAuthor";
            this.labelAuthor.Size = new Size(120, 20);
            this.labelAuthor.TextAlign = ContentAlignment.MiddleRight;
            this.labelAuthor.Text = "Author:";
            // labelFileComments
            this.labelFileComments.Location = new Point(10, 93);
            this.labelFileComments.Name = "labelFileComments";
            this.labelFileComments.Size = new Size(120, 20);
            this.labelFileComments.TextAlign = ContentAlignment.MiddleRight;
            this.labelFileComments.Text = "File Comments:";
            // textCompany
            this.textCompany.Location = new Point(135, 20);
            this.textCompany.Name = "textCompany";
            this.textCompany.Size = new Size(230, 21);
            // textAuthor
            this.textAuthor.Location = new Point(135, 55);
            this.textAuthor.Name = "textAuthor";
            this.textAuthor.Size = new Size(230, 21);
            // textFileComments
            this.textFileComments.Location = new Point(135, 90);
            this.textFileComments.Multiline = true;
            this.textFileComments.Name = "textFileComments";
            this.textFileComments.Size = new Size(230, 60);
            // buttonClear
            this.buttonClear.Location = new Point(95, 165);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new Size(80, 28);
            this.buttonClear.Text = "Clear";
            this.buttonClear.Click += new EventHandler(this.buttonClear_Click);
            // buttonConfirm
            this.buttonConfirm.Location = new Point(215, 165);
            this.buttonConfirm.Name = "buttonConfirm";
            this.buttonConfirm.Size = new Size(80, 28);
            this.buttonConfirm.Text = "Confirm";
            this.buttonConfirm.Click += new EventHandler(this.buttonConfirm_Click);
            // IMForm
            this.ClientSize = new Size(390, 210);
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.labelAuthor);
            this.Controls.Add(this.labelFileComments);
            this.Controls.Add(this.textCompany);
            this.Controls.Add(this.textAuthor);
            this.Controls.Add(this.textFileComments);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonConfirm);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "IMForm";
            this.Text = "Company's Imformation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
