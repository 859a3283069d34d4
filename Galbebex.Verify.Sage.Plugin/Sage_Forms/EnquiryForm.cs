/*
 * Adds search links and a search button to an amendable Sage form and turns clicks into searches.
 * The constructor loads configuration and builds the search service; if that fails, _formReady
 * stays false and each Add method returns without adding anything. AddBasicLink and AddTabbedLink
 * parse the search type, skip types disabled in configuration, register a link and call
 * HandleLinks, which enables every link once a supplier link exists. Clicks read the target
 * control's value, and non-supplier searches also pull a supplier code or short name from links
 * marked for global search through GetControlDetail.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galbebex.Verify.Sage.Config.Services;
using Galbebex.Verify.Sage.Contracts.Enum;
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Contracts.Models;
using Galbebex.Verify.Sage.Plugin.Common;
using Galbebex.Verify.Sage.Plugin.Extensions;
using Galbebex.Verify.Sage.Plugin.Helpers;
using Galbebex.Verify.Sage.Plugin.Models;
using Galbebex.Verify.Sage.Plugin.Services;
using Galbebex.Verify.Sage.Resources;
using Sage.Common.Amendability;

namespace Galbebex.Verify.Sage.Plugin.Sage_Forms
{
    public class EnquiryForm : GalbebexSage200Form
    {
        /// <summary>
        /// Assigned only when setup succeeds, together with _formReady being set to true.
        /// </summary>
        private readonly ISearchProcessingService _searchProcessingService;
        private readonly LabelConfigModel _labelConfigModel;
        private readonly bool _formReady;
        /// <summary>
        /// Becomes true once a supplier code or short name link has been added; its current value
        /// is handed to each new link or button.
        /// </summary>
        private bool _supplierActive;

        public EnquiryForm(AmendableForm sageForm)
            : base(sageForm)
        {
            try
            {
                LoggingService.LogMessage("Setting up the Enquiry Form");

                IConfigProcessingModelService configProcessingModelService = new ConfigProcessingModelService();
                var configModel = configProcessingModelService.GetConfigForProcess();

                _labelConfigModel = configModel.LabelConfigModel;
                _searchProcessingService = new SearchProcessingService(
                    Sage200Service,
                    new UrlProcessingService(configModel.VerifyConfigModel));
                // Set last, so an exception anywhere above leaves the form marked not ready.
                _formReady = true;

                LoggingService.LogMessage("Finished Setting up the Enquiry Form");
            }
            catch (Exception ex)
            {
                LoggingService.LogMessage("Failed to Set up the Enquiry Form");
                LoggingService.LogError(ex);

                _formReady = false;
                ErrorFormHelper.ShowDialog(ex);
            }
            finally
            {
                // Runs on both paths, so the supplier flag starts false whether or not setup
                // succeeded.
                _supplierActive = false;
            }
        }

        public void AddBasicLink(
            string targetLabel,
            string container,
            string valueContainer,
            string searchType,
            bool allowGlobalSearch)
        {
            try
            {
                LoggingService.LogMessage("Adding Basic Link for Data: targetLabel=" + targetLabel + ", container=" + container + ", valueContainer=" +
                                          valueContainer + ", searchType=" + searchType + "," +
                                          $" {nameof(allowGlobalSearch)}={allowGlobalSearch}");

                // The request is logged before this check, so calls on a form that failed setup
                // still leave a trace.
                if (!_formReady)
                {
                    return;
                }

                // Parsing is case-sensitive: "Reference" parses, while "reference" fails and
                // throws. A numeric string also parses, but an undefined number is then treated as
                // disabled by IsEnabled.
                if (!Enum.TryParse(searchType, out ESearchType searchTypeEnum))
                {
                    throw new Exception(Errors.ESearchType_Cast);
                }

                // Types turned off in configuration are skipped silently, so no link is created
                // for them.
                if (!_labelConfigModel.IsEnabled(searchTypeEnum))
                {
                    return;
                }

                CreateSearchLink(targetLabel, container, valueContainer, searchTypeEnum, OnBasicLinkClicked, _supplierActive, allowGlobalSearch);
                // Called after each addition so that the first supplier link enables all links
                // registered so far.
                HandleLinks();

                LoggingService.LogMessage("Finished adding Basic Link");
            }
            catch (Exception ex)
            {
                LoggingService.LogError(ex);
                ErrorFormHelper.ShowDialog(ex);
            }
        }

        public void AddTabbedLink(
            string targetLabel,
            string container,
            string valueContainer,
            string searchType,
            bool allowGlobalSearch,
            string secondaryContainer)
        {
            try
            {
                LoggingService.LogMessage("Adding Tabbed Link for Data: targetLabel=" + targetLabel + ", container=" + container + ", valueContainer=" +
                                          valueContainer + ", searchType=" + searchType + "," +
                                          $" {nameof(allowGlobalSearch)}={allowGlobalSearch}, {nameof(secondaryContainer)}={secondaryContainer}");

                if (!_formReady)
                {
                    return;
                }

                // Same parsing and configuration check as AddBasicLink; the secondary container is
                // passed on as well.
                if (!Enum.TryParse(searchType, out ESearchType searchTypeEnum))
                {
                    throw new Exception(Errors.ESearchType_Cast);
                }

                if (!_labelConfigModel.IsEnabled(searchTypeEnum))
                {
                    return;
                }

                CreateSearchLink(targetLabel, container, valueContainer, searchTypeEnum, OnTabbedLinkClicked, _supplierActive, allowGlobalSearch, secondaryContainer);
                HandleLinks();

                LoggingService.LogMessage("Finished adding Tabbed Link");
            }
            catch (Exception ex)
            {
                LoggingService.LogError(ex);
            }
        }

        public void AddButton(string targetLabel, string toolTipText = null)
        {
            try
            {
                LoggingService.LogMessage("Linking Button to action for: targetLabel=" + targetLabel + ", toolTipText=" + toolTipText + " ");

                if (!_formReady)
                {
                    return;
                }

                // No search type check applies here; the button is wired whenever the form is
                // ready.
                CreateSearchButton(targetLabel, OnButtonClicked, _supplierActive, toolTipText);
                HandleLinks();

                LoggingService.LogMessage("Finished setting up button.");
            }
            catch (Exception ex)
            {
                LoggingService.LogError(ex);
                ErrorFormHelper.ShowDialog(ex);
            }
        }

        // Events
        private void OnBasicLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LoggingService.LogMessage("Basic Link Click Triggered");
                // The cast expects the first link of the sender to carry a LinkObjectModel;
                // anything else throws and is reported by the catch below.
                var linkData = (LinkObjectModel)((LinkLabel)sender).Links[0].LinkData;
                var targetName = linkData.ValueName;

                if (string.IsNullOrEmpty(targetName))
                {
                    throw new ArgumentNullException(nameof(targetName), Errors.Target_Name);
                }

                // Basic links look up the value control by name on the whole form.
                var targetControl = SageForm.FindControlByName(targetName);
                if (targetControl == null)
                {
                    throw new ArgumentNullException(nameof(targetControl), Errors.Target_Control);
                }

                var searchType = linkData.SearchType;
                var targetValue = GetValue(targetControl);
                // An empty field ends the click with an error dialog instead of running a search
                // with a blank value.
                if (string.IsNullOrEmpty(targetValue))
                {
                    throw new ArgumentNullException(nameof(targetValue), Errors.Target_Value);
                }

                HandleLinkSearch(searchType, targetValue);
            }
            catch (Exception ex)
            {
                LoggingService.LogError(ex);
                ErrorFormHelper.ShowDialog(ex);
            }
        }

        private void OnTabbedLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LoggingService.LogMessage("Tabbed Link Click Triggered");
                var linkData = (LinkObjectModel)((LinkLabel)sender).Links[0].LinkData;

                var targetName = linkData.ValueName;
                var containerName = linkData.ContainerName;

                if (string.IsNullOrEmpty(targetName))
                {
                    throw new ArgumentNullException(nameof(targetName), Errors.Target_Name);
                }

                // Tabbed links need both names, because the value control is located only inside
                // the container.
                if (string.IsNullOrEmpty(containerName))
                {
                    throw new ArgumentNullException(nameof(containerName), Errors.Container_Name);
                }

                var containerControl = SageForm.FindControlByName(containerName);
                if (containerControl == null)
                {
                    throw new ArgumentNullException(nameof(containerControl), Errors.Container_Control);
                }

                // Find with searchAllChildren set to true walks every nested control under the
                // container, so a field on a tab page is found; if several share the name, the
                // first match wins.
                var targetControl = containerControl.UnderlyingControl.Controls
                    .Find(targetName, true)
                    .FirstOrDefault();
                if (targetControl == null)
                {
                    throw new ArgumentNullException(nameof(targetControl), Errors.Target_Control);
                }

                var searchType = linkData.SearchType;
                var targetValue = GetValue(targetControl);
                if (string.IsNullOrEmpty(targetValue))
                {
                    throw new ArgumentNullException(nameof(targetValue), Errors.Target_Value);
                }

                HandleLinkSearch(searchType, targetValue);
            }
            catch (Exception ex)
            {
                LoggingService.LogError(ex);
                ErrorFormHelper.ShowDialog(ex);
            }
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            try
            {
                LoggingService.LogMessage("Search Button Clicked");
                // Each criterion stays null unless its type is enabled and has a global-search
                // link, so the search receives only what the form supplies.
                string supplierCodeValue = null, supplierShortNameValue = null, referenceValue = null, transactionTypeValue = null;

                if (_labelConfigModel.IsEnabled(ESearchType.SupplierCode))
                {
                    supplierCodeValue = GetControlDetail(ESearchType.SupplierCode);
                }

                if (_labelConfigModel.IsEnabled(ESearchType.SupplierShortName))
                {
                    supplierShortNameValue = GetControlDetail(ESearchType.SupplierShortName);
                }

                if (_labelConfigModel.IsEnabled(ESearchType.Reference))
                {
                    referenceValue = GetControlDetail(ESearchType.Reference);
                }

                if (_labelConfigModel.IsEnabled(ESearchType.TransactionType))
                {
                    transactionTypeValue = GetControlDetail(ESearchType.TransactionType);
                }

                LoggingService.LogMessage("Performing Search with: supplierCode=" + supplierCodeValue + ", supplierShortName=" + supplierShortNameValue +
                                          ",reference=" + referenceValue + ",transactionType=" + transactionTypeValue);
                // The button passes all four values at once, whereas link clicks route through
                // HandleLinkSearch with a single search type.
                _searchProcessingService.Search(supplierCodeValue, supplierShortNameValue, referenceValue, transactionTypeValue);
            }
            catch (Exception ex)
            {
                LoggingService.LogError(ex);
                ErrorFormHelper.ShowDialog(ex);
            }
        }

        // Helpers
        private void HandleLinks()
        {
            if (!Links.Any())
            {
                return;
            }

            // Only supplier links switch the form into the active state; adding other link types
            // leaves it unchanged.
            if (!Links.Any(x => x.SearchType == ESearchType.SupplierCode || x.SearchType == ESearchType.SupplierShortName))
            {
                return;
            }

            // Enabling runs once, on the switch to active; later additions skip it because
            // _supplierActive is already true.
            if (!_supplierActive)
            {
                Links.ForEach(x => ChangeLinkState(x, true));
            }

            _supplierActive = true;
        }

        private void ChangeLinkState(LinkControlDetailModel link, bool enable)
        {
            // A label missing from the form is skipped rather than treated as an error.
            var control = SageForm.FindControlByName(link.LabelName);
            if (control == null)
            {
                return;
            }

            control.UnderlyingControl.Enabled = enable;
        }

        private string GetControlDetail(ESearchType searchType)
        {
            // Returns null when no link of this type is marked for global search. For example,
            // with only a non-global Reference link, GetControlDetail(Reference) returns null.
            if (Links.All(x => x.SearchType != searchType || !x.UseGlobalSearch))
            {
                return null;
            }

            // The first qualifying link wins if there are several; its value control is looked up
            // on the whole form, not inside a container.
            var link = Links.First(x => x.SearchType == searchType && x.UseGlobalSearch);
            var inputControl = SageForm.FindControlByName(link.ValueName);
            if (inputControl == null)
            {
                throw new ArgumentNullException(nameof(inputControl), Errors.Target_Control);
            }

            return GetValue(inputControl);
        }

        private void HandleLinkSearch(ESearchType searchParam, string targetValue)
        {
            LoggingService.LogMessage($"Tabbed Link Search triggered for : {nameof(searchParam)}={searchParam}, {nameof(targetValue)}={targetValue}");

            // Supplier searches need no further context, so the value goes straight to the search.
            if (searchParam == ESearchType.SupplierCode || searchParam == ESearchType.SupplierShortName)
            {
                _searchProcessingService.Search(searchParam, targetValue, null, null);
                return;
            }

            string supplierCodeValue = null, supplierShortNameValue = null;

            // Other types need a supplier, with the code preferred and the short name as fallback.
            // Example: the code is enabled but has no global link, so it is null; the short name
            // is enabled and yields "ACME", so the search runs with the short name. If the short
            // name were disabled, the else-if branch below would throw.
            if (_labelConfigModel.IsEnabled(ESearchType.SupplierCode))
            {
                supplierCodeValue = GetControlDetail(ESearchType.SupplierCode);
                if (string.IsNullOrEmpty(supplierCodeValue) && _labelConfigModel.IsEnabled(ESearchType.SupplierShortName))
                {
                    // Supplier Code is null, attempt supplier short name if enabled
                    supplierShortNameValue = GetControlDetail(ESearchType.SupplierShortName);
                    if (string.IsNullOrEmpty(supplierShortNameValue))
                    {
                        throw new ArgumentNullException("supplierCode", Errors.SupplierValue_Null);
                    }
                }
                else if (string.IsNullOrEmpty(supplierCodeValue))
                {
                    // Config enabled, but no control found
                    throw new ArgumentNullException("supplierCode", Errors.SupplierValue_Null);
                }
            }
            else if (_labelConfigModel.IsEnabled(ESearchType.SupplierShortName))
            {
                supplierShortNameValue = GetControlDetail(ESearchType.SupplierShortName);
                if (string.IsNullOrEmpty(supplierShortNameValue))
                {
                    // Config enabled, but no control found
                    throw new ArgumentNullException("supplierShortName", Errors.SupplierValue_Null);
                }
            }

            // Both values are null here only when neither supplier type is enabled, because each
            // enabled branch above throws on an empty value.
            if (string.IsNullOrEmpty(supplierCodeValue) && string.IsNullOrEmpty(supplierShortNameValue))
            {
                // Both values are null.
                throw new Exception(Errors.SupplierLink_Exists);
            }

            // At most one of the two supplier values is non-empty, since the short name is read
            // only when the code is empty or disabled.
            _searchProcessingService.Search(searchParam, targetValue, supplierCodeValue, supplierShortNameValue);
        }
    }
}
