/*
 * Wraps a Sage 200 AmendableForm so derived classes can turn labels and buttons already on it into
 * search triggers. The constructor stores the form, creates the logging and Sage 200 services, and
 * hooks the form's Closing event, where Sage200Service.HandleExit runs before the handler detaches
 * itself. CreateSearchLink lays a new link label over an existing label, and CreateSearchButton
 * attaches a click handler to an existing button; both add an entry to Links. The GetValue
 * overloads read what was typed into a field, looking inside a container for its masked input
 * child.
 */
using Galbebex.Verify.Sage.Contracts.Enum;
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Contracts.Logging;
using Galbebex.Verify.Sage.Plugin.Helpers;
using Galbebex.Verify.Sage.Plugin.Models;
using Galbebex.Verify.Sage.Resources;
using Galbebex.Verify.Sage.Sage200.Services;
using Sage.Common.Amendability;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galbebex.Verify.Sage.Plugin.Common
{
    public class GalbebexSage200Form
    {
        protected AmendableForm SageForm;
        /// <summary>
        /// Holds one entry for each link created or button wired by this instance, in call order;
        /// this class only appends to it.
        /// </summary>
        protected List<LinkControlDetailModel> Links;
        protected ISage200Service Sage200Service;
        protected ILoggingService LoggingService;
        public GalbebexSage200Form(AmendableForm form)
        {
            try
            {
                LoggingService = new LoggingService();
                LoggingService.LogMessage("Setting up the Base Form");
                SageForm = form;
                Links = new List<LinkControlDetailModel>();
                Sage200Service = new Sage200Service();

                // This subscription is what lets HandleExit run when the host form closes; the
                // handler removes it after its first completed run.
                SageForm.Closing += SageFormOnClosing;

                LoggingService.LogMessage("Finished Setting up the Base Form");
            }
            catch (Exception ex)
            {
                // Setup errors are logged and shown to the user but not rethrown, so fields set
                // before the failure keep their values.
                LoggingService.LogMessage("Failed to Set up the Base Form");
                LoggingService.LogError(ex);
                ErrorFormHelper.ShowDialog(ex);
            }
        }

        /// <summary>
        /// Method wired to the SageForm Closing event
        /// </summary>
        /// <param name="sender">The Object who sent the event</param>
        /// <param name="e">The event arguments</param>
        private void SageFormOnClosing(object sender, CancelEventArgs e)
        {
            try
            {
                LoggingService.LogMessage("SageFormOnClosing method has been called.");

                Sage200Service.HandleExit();

                // Detaching after HandleExit means a later Closing event on the same form, such as
                // a retried close, does not call HandleExit again.
                SageForm.Closing -= SageFormOnClosing;

                LoggingService.LogMessage("SageFormOnClosing method has finished.");
            }
            catch (Exception ex)
            {
                LoggingService.LogError(ex);
                ErrorFormHelper.ShowDialog(ex);
            }
        }

        /// <summary>
        /// Replaces the label named labelName with a clickable LinkLabel that shows the same text
        /// in the same place. The three names must be non-empty, the handler must be non-null, and
        /// each name must resolve to a control on SageForm; otherwise an exception is thrown before
        /// anything is added. The link goes into the container, or into its direct child named
        /// secondaryContainerName when one is given.
        /// </summary>
        protected void CreateSearchLink(string labelName, string containerName, string valueName, ESearchType searchType, LinkLabelLinkClickedEventHandler onLinkClicked, bool enabled, bool allowGlobalSearch, string secondaryContainerName = null)
        {
            if (String.IsNullOrEmpty(labelName))
            {
                throw new ArgumentException(Errors.Input_Null, nameof(labelName));
            }

            if (String.IsNullOrEmpty(containerName))
            {
                throw new ArgumentException(Errors.Input_Null, nameof(containerName));
            }

            if (String.IsNullOrEmpty(valueName))
            {
                throw new ArgumentException(Errors.Input_Null, nameof(valueName));
            }

            if (onLinkClicked == null)
            {
                throw new ArgumentException(Errors.EventHandler_Null, nameof(onLinkClicked));
            }

            var labelControl = SageForm.FindControlByName(labelName);
            var containerControl = SageForm.FindControlByName(containerName);
            var valueControl = SageForm.FindControlByName(valueName);

            if (labelControl == null)
            {
                throw new InvalidOperationException(string.Format(Errors.ControlObject_Null, labelName));
            }

            if (containerControl == null)
            {
                throw new InvalidOperationException(string.Format(Errors.ControlObject_Null, containerName));
            }

            if (valueControl == null)
            {
                throw new InvalidOperationException(string.Format(Errors.ControlObject_Null, valueName));
            }

            var linkContainer = containerControl;

            // Only a direct child of the container is looked up, and a name that is not found is
            // an error rather than a fallback to the container itself.
            if (String.IsNullOrEmpty(secondaryContainerName) == false)
            {
                var secondaryContainer = containerControl.Controls[secondaryContainerName];
                if (secondaryContainer != null)
                {
                    linkContainer = secondaryContainer;
                }
                else
                {
                    throw new InvalidOperationException(string.Format(Errors.ControlObject_Child_Null, secondaryContainerName, containerName));
                }
            }

            // For example, label "lblRef" gives a link named "Galbebex_lblRef", the name that is
            // then recorded in Links.
            var linkName = $"Galbebex_{labelName}";
            var index = linkContainer.Controls.Add("Sage.Common.Controls.LinkLabel", linkName);
            var linkControl = (LinkLabel)linkContainer.Controls[index].UnderlyingControl;
            var label = (Label)labelControl.UnderlyingControl;


            linkControl.Text = label.Text;
            linkControl.Location = label.Location;
            linkControl.Font = label.Font;
            linkControl.Size = label.Size;
            linkControl.TextAlign = label.TextAlign;
            linkControl.Enabled = enabled;
            // One link spans the whole text and carries a LinkObjectModel with valueName,
            // searchType and containerName, which the click handler can read back from the clicked
            // link's LinkData.
            linkControl.Links.Add(0, linkControl.Text.Length, new LinkObjectModel(valueName, searchType, containerName));
            linkControl.LinkClicked += onLinkClicked;
            linkControl.BringToFront();

            // Hiding the label after bringing the link to the front leaves only the link visible
            // and clickable.
            label.Hide();
            linkControl.Show();

            Links.Add(new LinkControlDetailModel(linkName, valueName, searchType, allowGlobalSearch));
        }

        /// <summary>
        /// Attaches onButtonClicked to an existing button rather than adding a control; the button
        /// must be found on SageForm, and a tooltip is set only when text is given.
        /// </summary>
        protected void CreateSearchButton(string buttonName, EventHandler onButtonClicked, bool enabled, string toolTipText = null)
        {
            if (String.IsNullOrEmpty(buttonName))
            {
                throw new ArgumentException(Errors.Input_Null, nameof(buttonName));
            }

            if (onButtonClicked == null)
            {
                throw new ArgumentException(Errors.EventHandler_Null, nameof(onButtonClicked));
            }

            var buttonControl = SageForm.FindControlByName(buttonName);

            if (buttonControl == null)
            {
                throw new InvalidOperationException(string.Format(Errors.ControlObject_Null, buttonName));
            }

            var button = (Button)buttonControl.UnderlyingControl;

            button.Enabled = enabled;
            button.Click += onButtonClicked;

            if (String.IsNullOrEmpty(toolTipText) == false)
            {
                ToolTipHelper.SetupToolTip(button, toolTipText);
            }

            // Buttons are recorded with no value control and All, and always allow
            // global search.
            Links.Add(new LinkControlDetailModel(buttonName, string.Empty, ESearchType.All, true));
        }

        /// <summary>
        /// With child controls, returns the Text of the first direct child whose runtime type name
        /// contains "Masked", or null if none does; with no children, returns the control's own
        /// Text. For example, a container holding a label and a masked text box yields the masked
        /// box's text.
        /// </summary>
        protected string GetValue(AmendableControl control)
        {
            if (control.Controls.Count > 0)
            {
                foreach (AmendableControl inputControl in control.Controls)
                {
                    if (inputControl.UnderlyingControl.GetType().ToString().Contains("Masked"))
                    {
                        return inputControl.Text;
                    }
                }
            }
            else
            {
                return control.Text;
            }

            return null;
        }
        /// <summary>
        /// Applies the same rule as the AmendableControl overload to a plain Windows Forms control
        /// and its own runtime type.
        /// </summary>
        protected string GetValue(Control control)
        {
            if (control.Controls.Count > 0)
            {
                foreach (Control inputControl in control.Controls)
                {
                    if (inputControl.GetType().ToString().Contains("Masked"))
                    {
                        return inputControl.Text;
                    }
                }
            }
            else
            {
                return control.Text;
            }

            return null;
        }
    }
}
