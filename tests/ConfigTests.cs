/*
 * Drives the configuration form and ConfigProcessingModelService against the shipped config file,
 * editing it through ConfigFile and restoring it on Dispose. The first test saves choices through
 * the form and checks that the service and an amended screen both follow them. The second test
 * edits the file by text replacement to check how invalid label sets, non-boolean values and
 * missing keys are treated.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galbebex.Verify.Sage.Config.Forms;
using Galbebex.Verify.Sage.Config.Services;
using Galbebex.Verify.Sage.Contracts.Models;
using Galbebex.Verify.Sage.Example;
using Galbebex.Verify.Sage.Resources;
using Xunit;

namespace Galbebex.Verify.Sage.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void Config_form_refuses_no_supplier_label_and_saves_the_choices_for_the_next_screen()
        {
            // With no edit, ConfigFile leaves the shipped text in place and only restores it when
            // disposed, undoing the save this test makes.
            using (new ConfigFile())
            {
                using (var form = new ConfigForm())
                {
                    form.Show();
                    var code = form.Find<CheckBox>("checkBox_SupplierCode");
                    var shortName = form.Find<CheckBox>("checkBox_SupplierShortName");
                    var reference = form.Find<CheckBox>("checkBox_Reference");
                    var save = form.Find<Button>("okBtn");
                    // All three boxes start checked, matching the shipped file.
                    Assert.True(code.Checked && shortName.Checked && reference.Checked);

                    code.Checked = false;
                    shortName.Checked = false;
                    // With both supplier boxes cleared, saving only raises the supplier label
                    // error and nothing is written.
                    Assert.Equal(new[] { Errors.LabelConfig_Supplier }, Dialogs.Close(() => save.PerformClick()));
                    // The file still reads exactly as shipped, so the refused save changed nothing
                    // on disk.
                    Assert.Equal(ConfigFile.Shipped, File.ReadAllText(ConfigFile.Path));

                    code.Checked = true;
                    reference.Checked = false;
                    // The valid choice is supplier code on and short name and reference off. The
                    // transaction type has no box here and keeps its shipped value.
                    Assert.Equal(new[] { Dialog.Message_Config_Updated }, Dialogs.Close(() => save.PerformClick()));
                }

                var labels = new ConfigProcessingModelService().GetConfigForProcess().LabelConfigModel;
                Assert.True(labels.IsSupplierCodeEnabled);
                Assert.False(labels.IsSupplierShortNameEnabled);
                Assert.False(labels.IsReferenceEnabled);
                // A fresh service reads the file the form wrote, so it sees the saved choices
                // rather than the shipped ones.
                Assert.True(labels.IsTransactionTypeEnabled);

                using (var screen = new EnquiryScreen())
                {
                    // Links are made only for enabled labels: code and type get their Galbebex_
                    // link, while short name and reference do not.
                    Program.AmendEnquiryScreen(screen.Form);
                    Assert.Empty(screen.Form.Controls.Find("Galbebex_supplierShortNameLabel", true));
                    Assert.Empty(screen.Form.Controls.Find("Galbebex_referenceLabel", true));
                    Assert.Single(screen.Form.Controls.Find("Galbebex_supplierCodeLabel", true));
                    Assert.Single(screen.Form.Controls.Find("Galbebex_transactionTypeLabel", true));
                }

                // The service that saved returns the saved choices, not those it read at first.
                var service = new ConfigProcessingModelService();
                // The new model leaves every flag except the transaction type at its own default.
                // The test expects that default to enable reference, which differs from what the
                // file held before.
                service.UpdateConfig(new LabelConfigModel { IsTransactionTypeEnabled = false });
                Assert.False(service.GetConfigForForm().LabelConfigModel.IsTransactionTypeEnabled);
                Assert.True(service.GetConfigForProcess().LabelConfigModel.IsReferenceEnabled);
            }
        }

        [Fact]
        public void Config_file_rules_for_labels_values_and_keys()
        {
            // With neither supplier label a search is refused and the screen stays as it was, while
            // the form still gets the labels so that they can be corrected.
            using (new ConfigFile(text => text.Replace("CodeEnabled\" value=\"True", "CodeEnabled\" value=\"False").Replace("ShortNameEnabled\" value=\"True", "ShortNameEnabled\" value=\"False")))
            using (var screen = new EnquiryScreen())
            {
                var service = new ConfigProcessingModelService();
                // GetConfigForProcess throws a plain Exception carrying the invalid-label message,
                // while GetConfigForForm still answers.
                Assert.Equal(Errors.Config_Label_Invalid, Assert.Throws<Exception>(() => service.GetConfigForProcess()).Message);
                Assert.False(service.GetConfigForForm().LabelConfigModel.IsValid());
                // Amending the screen shows the same message as a dialog instead of throwing, and
                // adds no links.
                Assert.Equal(new[] { Errors.Config_Label_Invalid }, Dialogs.Close(() => Program.AmendEnquiryScreen(screen.Form)));
                Assert.Empty(screen.Form.Controls.Find("Galbebex_referenceLabel", true));
            }

            // A value that is no boolean keeps the label's default; a missing key fails the load.
            using (new ConfigFile(text => text.Replace("ReferenceEnabled\" value=\"True", "ReferenceEnabled\" value=\"yes")))
            {
                // The text "yes" is not parsed as true or false, so the reference label keeps its
                // default of enabled.
                Assert.True(new ConfigProcessingModelService().GetConfigForForm().LabelConfigModel.IsReferenceEnabled);
            }

            using (new ConfigFile(text => text.Replace("LabelConfig_IsReferenceEnabled", "LabelConfig_IsReference")))
            {
                // A renamed key makes the constructor itself throw, so the config file is loaded
                // when the service is created.
                Assert.Equal(Errors.VerifyConfig_Load, Assert.Throws<Exception>(() => new ConfigProcessingModelService()).Message);
            }
        }
    }
}
