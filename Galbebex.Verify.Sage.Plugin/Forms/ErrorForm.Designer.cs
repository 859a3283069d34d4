namespace Galbebex.Verify.Sage.Plugin.Forms
{
    partial class ErrorForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.errorContainer = new System.Windows.Forms.SplitContainer();
            this.errorLabel = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.detailsBtn = new System.Windows.Forms.Button();
            this.secondaryInfoTextbox = new System.Windows.Forms.TextBox();
            this.stackTraceLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorContainer)).BeginInit();
            this.errorContainer.Panel1.SuspendLayout();
            this.errorContainer.Panel2.SuspendLayout();
            this.errorContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorContainer
            // 
            this.errorContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorContainer.Location = new System.Drawing.Point(0, 0);
            this.errorContainer.Name = "errorContainer";
            this.errorContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // errorContainer.Panel1
            // 
            this.errorContainer.Panel1.Controls.Add(this.errorLabel);
            this.errorContainer.Panel1.Controls.Add(this.okBtn);
            this.errorContainer.Panel1.Controls.Add(this.detailsBtn);
            this.errorContainer.Panel1.Cursor = System.Windows.Forms.Cursors.Default;
            // 
            // errorContainer.Panel2
            // 
            this.errorContainer.Panel2.Controls.Add(this.secondaryInfoTextbox);
            this.errorContainer.Panel2.Controls.Add(this.stackTraceLabel);
            this.errorContainer.Panel2Collapsed = true;
            this.errorContainer.Size = new System.Drawing.Size(484, 93);
            this.errorContainer.SplitterDistance = 91;
            this.errorContainer.TabIndex = 0;
            // 
            // errorLabel
            // 
            this.errorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.errorLabel.Location = new System.Drawing.Point(12, 9);
            this.errorLabel.Margin = new System.Windows.Forms.Padding(3);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(460, 45);
            this.errorLabel.TabIndex = 1;
            this.errorLabel.Text = "An error has occurred...";
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(70, 60);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 3;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // detailsBtn
            // 
            this.detailsBtn.Location = new System.Drawing.Point(12, 60);
            this.detailsBtn.Name = "detailsBtn";
            this.detailsBtn.Size = new System.Drawing.Size(52, 23);
            this.detailsBtn.TabIndex = 2;
            this.detailsBtn.Text = "Details";
            this.detailsBtn.UseVisualStyleBackColor = true;
            this.detailsBtn.Click += new System.EventHandler(this.detailsBtn_Click);
            // 
            // secondaryInfoTextbox
            // 
            this.secondaryInfoTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.secondaryInfoTextbox.Location = new System.Drawing.Point(0, 0);
            this.secondaryInfoTextbox.Multiline = true;
            this.secondaryInfoTextbox.Name = "secondaryInfoTextbox";
            this.secondaryInfoTextbox.ReadOnly = true;
            this.secondaryInfoTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.secondaryInfoTextbox.Size = new System.Drawing.Size(484, 108);
            this.secondaryInfoTextbox.TabIndex = 3;
            // 
            // stackTraceLabel
            // 
            this.stackTraceLabel.AutoSize = true;
            this.stackTraceLabel.Location = new System.Drawing.Point(12, 8);
            this.stackTraceLabel.Name = "stackTraceLabel";
            this.stackTraceLabel.Size = new System.Drawing.Size(66, 13);
            this.stackTraceLabel.TabIndex = 2;
            this.stackTraceLabel.Text = "Stack Trace";
            // 
            // ErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 93);
            this.Controls.Add(this.errorContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ErrorForm";
            this.Text = "Whoops an error has occurred...";
            this.Load += new System.EventHandler(this.ErrorForm_Load);
            this.errorContainer.Panel1.ResumeLayout(false);
            this.errorContainer.Panel2.ResumeLayout(false);
            this.errorContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorContainer)).EndInit();
            this.errorContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer errorContainer;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button detailsBtn;
        private System.Windows.Forms.Label stackTraceLabel;
        private System.Windows.Forms.TextBox secondaryInfoTextbox;
        private System.Windows.Forms.Label errorLabel;
    }
}
