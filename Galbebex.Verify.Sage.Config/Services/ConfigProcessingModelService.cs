using System;
using System.Configuration;
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Contracts.Models;
using Galbebex.Verify.Sage.Resources;

namespace Galbebex.Verify.Sage.Config.Services
{
    /// <summary>
    /// Reads the add-in's own .config file once, in the constructor. A read failure makes
    /// construction throw, so every instance holds loaded models.
    /// </summary>
    public class ConfigProcessingModelService : IConfigProcessingModelService
    {
        private VerifyConfigModel VerifyConfigModel { get; set; }
        private LabelConfigModel LabelConfigModel { get; set; }
        private Configuration Configuration { get; set; }

        public ConfigProcessingModelService()
        {
            LoadConfig();
        }

        /// <summary>
        /// Returns a ConfigModel containing both VerifyConfigModel and LabelConfigModel
        /// </summary>
        /// <returns>ConfigModel</returns>
        public ConfigModel GetConfigForProcess()
        {
            // Only this path enforces IsValid. GetConfigForForm returns the label model even when
            // it is invalid, so the form can show and correct it.
            if (LabelConfigModel.IsValid())
            {
                return new ConfigModel(VerifyConfigModel, LabelConfigModel);
            }

            throw new Exception(Errors.Config_Label_Invalid);
        }

        /// <summary>
        /// Returns a ConfigModel contaning only the LabelConfigModel
        /// </summary>
        /// <returns>ConfigModel</returns>
        public ConfigModel GetConfigForForm()
        {
            return new ConfigModel(LabelConfigModel);
        }

        /// <inheritdoc />
        /// <summary>
        /// Updates the configuration settings system for Sage.
        /// </summary>
        /// <param name="labelConfigModel"></param>
        /// <exception cref="Exception">When a configuration file could not be opened/found</exception>
        public void UpdateConfig(LabelConfigModel labelConfigModel)
        {
            // The constructor has normally opened this already, so the Configuration loaded
            // earlier is the one edited and saved.
            if (Configuration == null)
            {
                //open the config file of this assembly.
                Configuration = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location);
            }

            if (Configuration == null)
            {
                throw new Exception(Errors.VerifyConfig_Load);
            }

            UpdateLabelConfig(labelConfigModel);

            // Modified saves only the changed values. The cached LabelConfigModel then holds the
            // saved values, so this instance returns them from now on.
            Configuration.Save(ConfigurationSaveMode.Modified);
            LabelConfigModel = labelConfigModel;
        }

        /// <summary>
        /// Loads the Configuration file
        /// </summary>
        /// <exception cref="Exception">The configuration file could not be loaded or read</exception>
        private void LoadConfig()
        {
            try
            {
                if (Configuration == null)
                {
                    //open the config file of this assembly.
                    Configuration = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location);
                }

                if (Configuration == null)
                {
                    throw new Exception(Errors.VerifyConfig_Load);
                }

                VerifyConfigModel = new VerifyConfigModel();
                // A missing key makes the indexer return null and .Value throw, which surfaces as
                // VerifyConfig_Load. A value that is not an absolute URI leaves VerifyEndPoint as
                // the new model sets it.
                if (Uri.TryCreate(Configuration.AppSettings.Settings["VerifyConfig_EndPoint"].Value, UriKind.Absolute, out var verifyEndPoint))
                {
                    VerifyConfigModel.VerifyEndPoint = verifyEndPoint;
                }

                LabelConfigModel = new LabelConfigModel();
                // Each property's current value is the fallback, so text that does not parse keeps
                // the LabelConfigModel default.
                LabelConfigModel.IsSupplierCodeEnabled = LoadLabelConfigValue(LabelConfigModel.IsSupplierCodeEnabled,Configuration.AppSettings.Settings["LabelConfig_IsSupplierCodeEnabled"].Value);
                LabelConfigModel.IsSupplierShortNameEnabled = LoadLabelConfigValue(LabelConfigModel.IsSupplierShortNameEnabled, Configuration.AppSettings.Settings["LabelConfig_IsSupplierShortNameEnabled"].Value);
                LabelConfigModel.IsReferenceEnabled = LoadLabelConfigValue(LabelConfigModel.IsReferenceEnabled, Configuration.AppSettings.Settings["LabelConfig_IsReferenceEnabled"].Value);
                LabelConfigModel.IsTransactionTypeEnabled = LoadLabelConfigValue(LabelConfigModel.IsTransactionTypeEnabled, Configuration.AppSettings.Settings["LabelConfig_IsTransactionTypeEnabled"].Value);
            }
            catch (Exception)
            {
                // Every failure, including a missing key, ends as this one message, and the
                // original exception is dropped.
                throw new Exception(Errors.VerifyConfig_Load);
            }
        }

        /// <summary>
        /// Loads the LabelConfigValue from the string. Falls back to the current value of the label config model when the string is not a valid boolean.
        /// </summary>
        /// <param name="labelConfig">Value in the label config model</param>
        /// <param name="rawValue">string value taken from the config</param>
        /// <returns>The parsed value, or the fallback value</returns>
        private static bool LoadLabelConfigValue(bool labelConfig, string rawValue)
        {
            // TryParse ignores case and surrounding whitespace. "true" and " TRUE " give true,
            // while "1", "yes" or null give labelConfig.
            return bool.TryParse(rawValue, out var value) ? value : labelConfig;
        }

        /// <summary>
        /// Updates the Label Config to the System config file for verify
        /// </summary>
        /// <param name="labelConfigModel"></param>
        /// <exception cref="Exception">When no configuration file is open</exception>
        private void UpdateLabelConfig(LabelConfigModel labelConfigModel)
        {
            if (Configuration == null)
            {
                throw new Exception(Errors.VerifyConfig_Load);
            }

            // The keys must already exist in appSettings, because the indexer returns null for a
            // missing one. bool.ToString writes "True" or "False", which LoadLabelConfigValue
            // reads back.
            Configuration.AppSettings.Settings["LabelConfig_IsSupplierCodeEnabled"].Value =
                labelConfigModel.IsSupplierCodeEnabled.ToString();
            Configuration.AppSettings.Settings["LabelConfig_IsSupplierShortNameEnabled"].Value =
                labelConfigModel.IsSupplierShortNameEnabled.ToString();
            Configuration.AppSettings.Settings["LabelConfig_IsReferenceEnabled"].Value = labelConfigModel.IsReferenceEnabled.ToString();
            Configuration.AppSettings.Settings["LabelConfig_IsTransactionTypeEnabled"].Value =
                labelConfigModel.IsTransactionTypeEnabled.ToString();
        }
    }
}
