/*
 * Builds a plain Windows Forms supplier enquiry screen and hands it to the add-in's EnquiryForm,
 * which looks controls up by the names set here. So every label, container and value name passed
 * to the Add calls must match a control that CreateEnquiryScreen creates, and the screen must
 * exist before AmendEnquiryScreen runs. Main either shows the configuration form and ends, or
 * builds, amends and runs the screen as the main window. The tests call the same two public
 * methods on their own shown forms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galbebex.Verify.Sage.Config.Forms;
using Galbebex.Verify.Sage.Contracts;
using Galbebex.Verify.Sage.Plugin.Sage_Forms;
using Sage.Common.Amendability;

namespace Galbebex.Verify.Sage.Example
{
    /// <summary>
    /// Does the Sage 200 desktop's part for the add-in and nothing else: it opens a supplier
    /// enquiry screen amended as a Sage screen amendment would, or with the argument "config" the
    /// configuration form, as the Sage 200 menu would.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // Visual styles apply only to controls created after this call, so it comes before any
            // form is built.
            Application.EnableVisualStyles();
            // Only the exact lowercase word "config" as the first argument selects the
            // configuration form; any other arguments are ignored.
            if (args.Length > 0 && args[0] == "config")
            {
                // ShowDialog runs its own message loop, so no Application.Run is needed and Main
                // ends once the form closes.
                new ConfigForm().ShowDialog();
                return;
            }

            var screen = CreateEnquiryScreen();
            AmendEnquiryScreen(screen);
            // Runs the message loop until the amended screen closes.
            Application.Run(screen);
        }

        /// <summary>
        /// Returns the EnquiryForm so that callers such as the tests can reach the search it
        /// builds; the form may be any Form whose control names match those used below.
        /// </summary>
        public static EnquiryForm AmendEnquiryScreen(Form screen)
        {
            var enquiryForm = new EnquiryForm(new AmendableForm(screen));
            // The fourth argument must name a search type exactly, since the tests expect
            // "supplierCode" in lower case to be refused with a cast error. The last argument set
            // to true puts this field's value into the Verify button's search.
            enquiryForm.AddBasicLink("supplierCodeLabel", "supplierPanel", "supplierCodeTextBox", "SupplierCode", true);
            enquiryForm.AddBasicLink("supplierShortNameLabel", "supplierPanel", "supplierShortNameTextBox", "SupplierShortName", true);
            // The extra argument names the tab page, and the tests expect the link to sit in that
            // page rather than in the tab control itself.
            enquiryForm.AddTabbedLink("referenceLabel", "detailsTabControl", "referenceTextBox", "Reference", true, "transactionTabPage");
            enquiryForm.AddTabbedLink("transactionTypeLabel", "detailsTabControl", "transactionTypeComboBox", "TransactionType", true, "transactionTabPage");
            // The tests expect this text as the button's tooltip, kept in its Tag as a
            // ToolTipTagModel.
            enquiryForm.AddButton("verifyButton", "Search Verify with the values on this screen");
            return enquiryForm;
        }

        /// <summary>
        /// The Supplier Enquiry screen as the desktop would show it: supplier fields on a panel,
        /// transaction fields on a tab page, and the Verify button.
        /// </summary>
        public static Form CreateEnquiryScreen()
        {
            // The fields sit at tops 8 and 36 and are 20 high, so a 64-high panel holds both; it
            // ends at y 76, leaving room before the tab control at y 84.
            var supplierPanel = new Panel { Name = "supplierPanel", Location = new Point(12, 12), Size = new Size(396, 64) };
            AddField(supplierPanel, "supplierCodeLabel", "Supplier Code", new TextBox { Name = "supplierCodeTextBox" }, 8);
            AddField(supplierPanel, "supplierShortNameLabel", "Supplier Short Name", new TextBox { Name = "supplierShortNameTextBox" }, 36);

            // DropDownList lets the user pick only the two listed types, and the box stays without
            // a selection until one is chosen, which the tests treat as an empty type.
            var transactionTypeComboBox = new ComboBox { Name = "transactionTypeComboBox", DropDownStyle = ComboBoxStyle.DropDownList };
            transactionTypeComboBox.Items.AddRange(new object[] { Constants.TransactionType.Invoice, Constants.TransactionType.CreditNote });
            var transactionTabPage = new TabPage("Transactions") { Name = "transactionTabPage" };
            AddField(transactionTabPage, "referenceLabel", "Reference", new TextBox { Name = "referenceTextBox" }, 8);
            AddField(transactionTabPage, "transactionTypeLabel", "Transaction Type", transactionTypeComboBox, 36);
            var detailsTabControl = new TabControl { Name = "detailsTabControl", Location = new Point(12, 84), Size = new Size(396, 96) };
            detailsTabControl.TabPages.Add(transactionTabPage);

            var screen = new Form { Text = "Supplier Enquiry", ClientSize = new Size(420, 224), FormBorderStyle = FormBorderStyle.FixedSingle };
            screen.Controls.Add(supplierPanel);
            screen.Controls.Add(detailsTabControl);
            // The default button width of 75 puts its right edge at 408, in line with the panel
            // and tab control, which end at 12 + 396.
            screen.Controls.Add(new Button { Name = "verifyButton", Text = "Verify", Location = new Point(333, 190) });
            return screen;
        }

        /// <summary>
        /// Places the label 3 pixels below the value control to line up their text. For a top of 8
        /// the label lands at (8, 11) and spans to x 128, and the value control lands at (136, 8)
        /// and spans to x 356.
        /// </summary>
        private static void AddField(Control container, string labelName, string labelText, Control valueControl, int top)
        {
            container.Controls.Add(new Label { Name = labelName, Text = labelText, Location = new Point(8, top + 3), Size = new Size(120, 20) });
            valueControl.Location = new Point(136, top);
            valueControl.Size = new Size(220, 20);
            container.Controls.Add(valueControl);
        }
    }
}
