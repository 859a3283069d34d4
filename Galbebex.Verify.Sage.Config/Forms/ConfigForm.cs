/*
 * Runs a dialog that shows four label settings as check boxes and saves them through the config
 * service. The constructor creates the logging service, then the config service, which reads the
 * file, and then the controls. The Load event fills the check boxes from the service's form model.
 * Save validates the boxes, copies them into the same model and writes it through UpdateConfig.
 * Cancel closes without writing. ConfigModel is the state shared between loading and saving.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galbebex.Verify.Sage.Config.Services;
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Contracts.Logging;
using Galbebex.Verify.Sage.Contracts.Models;
using Galbebex.Verify.Sage.Resources;

namespace Galbebex.Verify.Sage.Config.Forms
{
    /// <summary>
    /// Save and Cancel set DialogResult before closing, so a caller using ShowDialog gets OK only
    /// after UpdateConfig has returned.
    /// </summary>
    public class ConfigForm : Form
    {
        /// <summary>
        /// One service instance lives as long as the form. GetConfigForForm hands out the label
        /// model it cached when it was built.
        /// </summary>
        private readonly IConfigProcessingModelService _configProcessingModelService;
        /// <summary>
        /// LoadConfig sets this from the service, and UpdateSettings writes the check box states
        /// into its LabelConfigModel before passing it back to UpdateConfig.
        /// </summary>
        private ConfigModel ConfigModel { get; set; }
        private readonly ILoggingService _loggingService;
        private System.ComponentModel.IContainer components;
        private Button okBtn;
        private Button cancelBtn;
        private Label label1;
        private Label label2;
        private Panel panel1;
        private CheckBox checkBox_transactionType;
        private CheckBox checkBox_Reference;
        private CheckBox checkBox_SupplierShortName;
        private CheckBox checkBox_SupplierCode;
        private Label label_title;

        /// <summary>
        /// The service constructor reads the config file, so an unreadable or incomplete file
        /// throws here. The exception is logged and rethrown, and no form is created.
        /// </summary>
        public ConfigForm()
        {
            // The logging service is created outside the try so that the catch block can log a
            // failure from the config service or InitializeComponent.
            _loggingService = new LoggingService();
            try
            {
                _loggingService.LogMessage("Openining the Configuration Form");
                _configProcessingModelService = new ConfigProcessingModelService();
                // This model is replaced in LoadConfig when the form loads.
                ConfigModel = new ConfigModel(new LabelConfigModel());

                InitializeComponent();
            }
            catch (Exception exception)
            {
                _loggingService.LogError(exception);
                throw;
            }
        }

        protected void ConfigForm_Load(object sender, EventArgs e)
        {
            // Load is wired in InitializeComponent, so the settings are read each time a new form
            // is first shown, not in the constructor.
            LoadConfig();
        }

        private void LoadConfig()
        {
            // On either early return the check boxes stay unchecked, as InitializeComponent leaves
            // them.
            ConfigModel = _configProcessingModelService.GetConfigForForm();
            if (ConfigModel == null)
            {
                MessageBox.Show(this, Errors.Config_Null);
                return;
            }

            if (ConfigModel.LabelConfigModel == null)
            {
                MessageBox.Show(this, Errors.Config_Label_Null);
                return;
            }

            // Each box maps to one model flag, and UpdateSettings copies the same four flags back
            // in the opposite direction.
            checkBox_SupplierCode.Checked = ConfigModel.LabelConfigModel.IsSupplierCodeEnabled;
            checkBox_SupplierShortName.Checked = ConfigModel.LabelConfigModel.IsSupplierShortNameEnabled;
            checkBox_Reference.Checked = ConfigModel.LabelConfigModel.IsReferenceEnabled;
            checkBox_transactionType.Checked = ConfigModel.LabelConfigModel.IsTransactionTypeEnabled;
        }

        /// <summary>
        /// Updates the configuration settings system for Sage.
        /// </summary>
        /// <returns>If the input is valid or not</returns>
        /// <exception cref="ArgumentException">When the LabelConfigModel could not be found.</exception>
        private bool UpdateSettings()
        {
            // The null-conditional covers both early returns in LoadConfig. If the service
            // returned null or the label model was null, Save throws here after the user has
            // already seen the message box.
            if (ConfigModel?.LabelConfigModel == null)
            {
                throw new ArgumentException(Errors.Config_Label_Null, nameof(ConfigModel.LabelConfigModel));
            }

            // Validation runs before the check boxes are copied, so a rejected save leaves the
            // model unchanged and writes nothing.
            if (!ValidateForm())
            {
                return false;
            }

            _loggingService.LogMessage("Configuration Form is Valid");
            ConfigModel.LabelConfigModel.IsSupplierCodeEnabled = checkBox_SupplierCode.Checked;
            ConfigModel.LabelConfigModel.IsSupplierShortNameEnabled = checkBox_SupplierShortName.Checked;
            ConfigModel.LabelConfigModel.IsReferenceEnabled = checkBox_Reference.Checked;
            ConfigModel.LabelConfigModel.IsTransactionTypeEnabled = checkBox_transactionType.Checked;

            // The model flags are already changed when this call runs, so if UpdateConfig throws,
            // the shared ConfigModel holds the unsaved values and the exception leaves
            // okBtn_Click.
            _configProcessingModelService.UpdateConfig(ConfigModel.LabelConfigModel);
            return true;
        }

        /// <summary>Validates the form values before saving to the config file.</summary>
        /// <returns>True if it is valid.</returns>
        private bool ValidateForm()
        {
            var validationMessages = new List<string>();

            // At least one of Supplier Code and Supplier Short Name must be checked. Reference and
            // Transaction Type may both be off.
            if (!checkBox_SupplierCode.Checked && !checkBox_SupplierShortName.Checked)
            {
                // With both supplier boxes unchecked, the list holds one message, the warning box
                // shows it, the error is logged and ValidateForm returns false.
                validationMessages.Add(Errors.LabelConfig_Supplier);
            }

            if (validationMessages.Any())
            {
                MessageBox.Show(
                    this,
                    string.Join(Environment.NewLine, validationMessages),
                    Dialog.Title_Whoops,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            // A rejected form is both shown to the user and logged as an error.
            if (validationMessages.Any())
            {
                _loggingService.LogError(new Exception(string.Join(Environment.NewLine, validationMessages)));
            }

            // This is true only when no rule added a message.
            return validationMessages.Any() == false;
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // Only UpdateSettings changes the model or calls UpdateConfig, so Cancel leaves both
            // the file and ConfigModel as they were loaded.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // On invalid input the dialog stays open with DialogResult unchanged, so the user can
            // correct the choices.
            if (!UpdateSettings())
            {
                return;
            }

            // DialogResult is set before the confirmation box, so it is already OK when Close
            // runs.
            DialogResult = DialogResult.OK;
            MessageBox.Show(this, Dialog.Message_Config_Updated);
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            // A Form disposes the controls in its Controls collection, which covers the buttons,
            // labels and panel added in InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// label1 states the rule that ValidateForm enforces, so change both together.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            okBtn = new Button();
            cancelBtn = new Button();
            label1 = new Label();
            label2 = new Label();
            panel1 = new Panel();
            checkBox_transactionType = new CheckBox();
            checkBox_Reference = new CheckBox();
            checkBox_SupplierShortName = new CheckBox();
            checkBox_SupplierCode = new CheckBox();
            label_title = new Label();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // okBtn
            // 
            okBtn.Location = new Point(35, 240);
            okBtn.Name = "okBtn";
            okBtn.Size = new Size(75, 23);
            okBtn.TabIndex = 4;
            okBtn.Text = "Save";
            okBtn.UseVisualStyleBackColor = true;
            okBtn.Click += okBtn_Click;
            // 
            // cancelBtn
            // 
            cancelBtn.Location = new Point(172, 240);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(75, 23);
            cancelBtn.TabIndex = 5;
            cancelBtn.Text = "Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += cancelBtn_Click;
            // 
            // label1
            // 
            label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            label1.Location = new Point(20, 199);
            label1.Name = "label1";
            label1.Size = new Size(245, 37);
            label1.TabIndex = 10;
            label1.Text = "Either the Supplier Code or Supplier Short Name must be enabled.";
            // 
            // label2
            // 
            label2.Location = new Point(22, 39);
            label2.Name = "label2";
            label2.Size = new Size(245, 40);
            label2.TabIndex = 12;
            label2.Text = "These settings are for enabling or disabling form links, which are required when performing a seach in Verify. ";
            // 
            // panel1
            // 
            panel1.Controls.Add(checkBox_transactionType);
            panel1.Controls.Add(checkBox_Reference);
            panel1.Controls.Add(checkBox_SupplierShortName);
            panel1.Controls.Add(checkBox_SupplierCode);
            panel1.Location = new Point(20, 80);
            panel1.Name = "panel1";
            panel1.Size = new Size(245, 114);
            panel1.TabIndex = 11;
            // 
            // checkBox_transactionType
            // 
            checkBox_transactionType.AutoSize = true;
            checkBox_transactionType.Location = new Point(13, 82);
            checkBox_transactionType.Name = "checkBox_transactionType";
            checkBox_transactionType.Size = new Size(109, 17);
            checkBox_transactionType.TabIndex = 3;
            checkBox_transactionType.Text = "Transaction Type";
            checkBox_transactionType.UseVisualStyleBackColor = true;
            // 
            // checkBox_Reference
            // 
            checkBox_Reference.AutoSize = true;
            checkBox_Reference.Location = new Point(13, 59);
            checkBox_Reference.Name = "checkBox_Reference";
            checkBox_Reference.Size = new Size(76, 17);
            checkBox_Reference.TabIndex = 2;
            checkBox_Reference.Text = "Reference";
            checkBox_Reference.UseVisualStyleBackColor = true;
            // 
            // checkBox_SupplierShortName
            // 
            checkBox_SupplierShortName.AutoSize = true;
            checkBox_SupplierShortName.Location = new Point(13, 36);
            checkBox_SupplierShortName.Name = "checkBox_SupplierShortName";
            checkBox_SupplierShortName.Size = new Size(123, 17);
            checkBox_SupplierShortName.TabIndex = 1;
            checkBox_SupplierShortName.Text = "Supplier Short Name";
            checkBox_SupplierShortName.UseVisualStyleBackColor = true;
            // 
            // checkBox_SupplierCode
            // 
            checkBox_SupplierCode.AutoSize = true;
            checkBox_SupplierCode.Location = new Point(13, 13);
            checkBox_SupplierCode.Name = "checkBox_SupplierCode";
            checkBox_SupplierCode.Size = new Size(92, 17);
            checkBox_SupplierCode.TabIndex = 0;
            checkBox_SupplierCode.Text = "Supplier Code";
            checkBox_SupplierCode.UseVisualStyleBackColor = true;
            // 
            // label_title
            // 
            label_title.AutoSize = true;
            label_title.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Underline);
            label_title.Location = new Point(60, 9);
            label_title.Name = "label_title";
            label_title.Size = new Size(175, 18);
            label_title.TabIndex = 13;
            label_title.Text = "Verify Label Configuration";
            // 
            // ConfigForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(288, 270);
            Controls.Add(label_title);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(panel1);
            Controls.Add(cancelBtn);
            Controls.Add(okBtn);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            Name = "ConfigForm";
            Text = "Configuration Settings";
            Load += ConfigForm_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
