/*
 * Shows an exception in a dialog: the given title, the message above Ok and Details buttons, and
 * the stack trace in a lower panel that starts collapsed. The constructor only stores the
 * exception and title; ErrorForm_Load copies them into the controls.
 */
using System;
using System.Windows.Forms;

namespace Galbebex.Verify.Sage.Plugin.Forms
{
    public partial class ErrorForm : Form
    {
        private Exception Ex { get; set; }

        private string Title { get; set; }

        public ErrorForm(Exception ex, string title)
        {
            InitializeComponent();
            this.Ex = ex;
            this.Title = title;
        }

        protected void ErrorForm_Load(object sender, EventArgs e)
        {
            this.Text = Title;
            errorLabel.Text = this.Ex.Message;
            secondaryInfoTextbox.Text = this.Ex.StackTrace;
            secondaryInfoTextbox.AutoSize = true;
            errorContainer.Panel1.MaximumSize = new System.Drawing.Size(0, 90);
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void detailsBtn_Click(object sender, EventArgs e)
        {
            if (errorContainer.Panel2Collapsed)
            {
                errorContainer.Panel2Collapsed = false;
                // Expanding and collapsing change the height by the same 120 pixels, so repeated
                // toggling returns the form to its starting size.
                this.Height = this.Height + 120;
            }
            else
            {
                errorContainer.Panel2Collapsed = true;
                this.Height = this.Height - 120;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
