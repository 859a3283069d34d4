/*
 * Shows the example enquiry screen, amends it as the add-in would, and records every search
 * address through SearchAddresses before it is opened. Typing into controls, then clicking links
 * by reflection or pressing the Verify button, drives the searches. Dialogs.Close closes any modal
 * dialog raised along the way and returns its text, so the tests check both the addresses built
 * and the errors the user would see.
 */
using System.Windows.Forms;
using Galbebex.Verify.Sage.Contracts;
using Galbebex.Verify.Sage.Example;
using Galbebex.Verify.Sage.Plugin.Models;
using Galbebex.Verify.Sage.Plugin.Sage_Forms;
using Galbebex.Verify.Sage.Resources;
using Sage.Common.Amendability;
using Xunit;

namespace Galbebex.Verify.Sage.Tests
{
    public class EnquiryScreenTests
    {
        /// <summary>
        /// Each expected address starts with the shipped endpoint and company 1001; the tests
        /// append the supplier, invoice and type values.
        /// </summary>
        private const string Search = "http://localhost:8080/search?company=1001&supplier=";

        [Fact]
        public void Amending_the_screen_covers_each_label_with_an_enabled_link()
        {
            using (var screen = new EnquiryScreen())
            {
                Program.AmendEnquiryScreen(screen.Form);

                // Each link must take the hidden label's place: the same parent, text and
                // location, and the Sage LinkLabel type.
                foreach (var labelName in new[] { "supplierCodeLabel", "supplierShortNameLabel", "referenceLabel", "transactionTypeLabel" })
                {
                    var label = screen.Find<Label>(labelName);
                    var link = screen.Find<LinkLabel>("Galbebex_" + labelName);
                    Assert.IsType<global::Sage.Common.Controls.LinkLabel>(link);
                    Assert.Same(label.Parent, link.Parent);
                    Assert.Equal(label.Text, link.Text);
                    Assert.Equal(label.Location, link.Location);
                    Assert.True(link.Enabled);
                    Assert.False(label.Visible);
                }
            }
        }

        [Fact]
        public void Links_stay_disabled_until_a_supplier_link_exists()
        {
            using (var screen = new EnquiryScreen())
            {
                // Adds controls one at a time instead of through AmendEnquiryScreen, to see their
                // state before any supplier link exists.
                var enquiryForm = new EnquiryForm(new AmendableForm(screen.Form));
                // The false argument keeps the reference value out of the button's search.
                enquiryForm.AddTabbedLink("referenceLabel", "detailsTabControl", "referenceTextBox", "Reference", false, "transactionTabPage");
                enquiryForm.AddButton("verifyButton");
                Assert.False(screen.Find<LinkLabel>("Galbebex_referenceLabel").Enabled);
                Assert.False(screen.Find<Button>("verifyButton").Enabled);

                enquiryForm.AddBasicLink("supplierCodeLabel", "supplierPanel", "supplierCodeTextBox", "SupplierCode", true);
                // Adding the supplier code link turns on both controls added earlier.
                Assert.True(screen.Find<LinkLabel>("Galbebex_referenceLabel").Enabled);
                Assert.True(screen.Find<Button>("verifyButton").Enabled);

                // A link added without global search is left out of the button's search.
                var addresses = new SearchAddresses(enquiryForm);
                screen.Type("supplierCodeTextBox", "ACME01");
                screen.Type("referenceTextBox", "INV7");
                // The address records "invoice=" with no value although INV7 was typed, because
                // the reference link was added without global search.
                Dialogs.Close(() => screen.Find<Button>("verifyButton").PerformClick());
                Assert.Equal(new[] { Search + "ACME01&invoice=&type=" }, addresses.Built);
            }
        }

        [Fact]
        public void Tabbed_link_sits_in_its_tab_page_and_reads_its_value_there()
        {
            using (var screen = new EnquiryScreen())
            {
                var addresses = new SearchAddresses(Program.AmendEnquiryScreen(screen.Form));
                // The link is placed in the named tab page, not directly in detailsTabControl.
                Assert.Equal("transactionTabPage", screen.Find<LinkLabel>("Galbebex_referenceLabel").Parent.Name);

                screen.Type("supplierCodeTextBox", "ACME01");
                screen.Type("referenceTextBox", "INV 7");
                screen.ClickLink("referenceLabel");

                // The space in "INV 7" is escaped twice, first to %20 and then its % to %25,
                // giving INV%25207. The supplier code is sent along with the reference.
                Assert.Equal(new[] { Search + "ACME01&invoice=INV%25207&type=" }, addresses.Built);
            }
        }

        [Fact]
        public void Search_button_has_its_tooltip_and_combines_every_value()
        {
            using (var screen = new EnquiryScreen())
            {
                var addresses = new SearchAddresses(Program.AmendEnquiryScreen(screen.Form));
                var button = screen.Find<Button>("verifyButton");
                Assert.True(button.Enabled);
                // The tooltip text passed to AddButton is kept on the button's Tag.
                Assert.Equal("Search Verify with the values on this screen", ((ToolTipTagModel)button.Tag).ToolTipText);

                screen.Type("supplierShortNameTextBox", "OAK & HART");
                screen.Type("referenceTextBox", "INV7");
                screen.Find<ComboBox>("transactionTypeComboBox").SelectedItem = Constants.TransactionType.Invoice;
                Dialogs.Close(() => button.PerformClick());

                // The short name is replaced by the supplier's reference, here O&H003, whose & is
                // escaped twice to %2526. The button combines supplier, reference and the chosen
                // type.
                Assert.Equal(new[] { Search + "O%2526H003&invoice=INV7&type=Invoice" }, addresses.Built);
            }
        }

        [Fact]
        public void Links_search_by_supplier_code_short_name_and_transaction_type()
        {
            using (var screen = new EnquiryScreen())
            {
                var addresses = new SearchAddresses(Program.AmendEnquiryScreen(screen.Form));
                screen.Type("supplierCodeTextBox", "ACME01");
                screen.ClickLink("supplierCodeLabel");
                // Clears the code so that the next link must resolve the supplier from its short
                // name, BRITPAPER giving BRIT02.
                screen.Type("supplierCodeTextBox", "");
                screen.Type("supplierShortNameTextBox", "BRITPAPER");
                screen.ClickLink("supplierShortNameLabel");
                screen.Find<ComboBox>("transactionTypeComboBox").SelectedItem = Constants.TransactionType.CreditNote;
                // The transaction type link still sends the supplier found by short name, so the
                // third address keeps BRIT02.
                screen.ClickLink("transactionTypeLabel");

                Assert.Equal(new[]
                {
                    Search + "ACME01&invoice=&type=",
                    Search + "BRIT02&invoice=&type=",
                    Search + "BRIT02&invoice=&type=CreditNote"
                }, addresses.Built);
            }
        }

        [Fact]
        public void Screen_tells_the_user_what_stops_a_search()
        {
            using (var screen = new EnquiryScreen())
            {
                var enquiryForm = Program.AmendEnquiryScreen(screen.Form);
                var addresses = new SearchAddresses(enquiryForm);

                // A search type name that differs only in case is refused with the cast error as a
                // dialog.
                Assert.Equal(new[] { Errors.ESearchType_Cast },
                    Dialogs.Close(() => enquiryForm.AddBasicLink("supplierCodeLabel", "supplierPanel", "supplierCodeTextBox", "supplierCode", true)));
                // Find uses Single, so the refused AddBasicLink above must not have added a second
                // link. Clicking with an empty code gives one dialog containing the target-value
                // error.
                Assert.Contains(Errors.Target_Value, Assert.Single(screen.ClickLink("supplierCodeLabel")));
                screen.Type("referenceTextBox", "INV7");
                // A reference with no supplier value is refused.
                Assert.Contains(Errors.SupplierValue_Null, Assert.Single(screen.ClickLink("referenceLabel")));
                screen.Type("supplierShortNameTextBox", "NOBODY");
                // A short name that matches no supplier gives the text-value error.
                Assert.Equal(new[] { Errors.Text_Value }, screen.ClickLink("supplierShortNameLabel"));
                Assert.Equal(new[] { Errors.SupplierDetails }, Dialogs.Close(() => screen.Find<Button>("verifyButton").PerformClick()));

                // None of the refused searches reached the address builder.
                Assert.Empty(addresses.Built);
            }
        }

        [Fact]
        public void Search_is_refused_without_a_company_number_or_an_endpoint()
        {
            // Company number 0 counts as no company, so the search stops before an address is
            // built.
            using (new SageDataFile("<Company Number=\"0\"><Supplier Reference=\"ACME01\" ShortName=\"ACME\" /></Company>"))
            using (var screen = new EnquiryScreen())
            {
                Program.AmendEnquiryScreen(screen.Form);
                screen.Type("supplierCodeTextBox", "ACME01");
                Assert.Equal(new[] { Errors.SearchCriteria_CompanyId_Null }, screen.ClickLink("supplierCodeLabel"));
            }

            // With the endpoint reduced to a relative "search?", the address is refused as null.
            using (new ConfigFile(text => text.Replace("http://localhost:8080/search?", "search?")))
            using (var screen = new EnquiryScreen())
            {
                Program.AmendEnquiryScreen(screen.Form);
                screen.Type("supplierCodeTextBox", "ACME01");
                Assert.Equal(new[] { Errors.Url_Null }, screen.ClickLink("supplierCodeLabel"));
            }
        }
    }
}
