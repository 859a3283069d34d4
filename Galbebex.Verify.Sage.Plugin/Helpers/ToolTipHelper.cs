/*
 * Attaches hover tooltips to WinForms controls through one shared, lazily created ToolTip.
 * SetupToolTip stores the text in the control's Tag as a ToolTipTagModel and wires hover and leave
 * handlers. The hover handler reads that Tag back to show the text beside the control, and the
 * leave handler hides it.
 */
using System;
using System.Windows.Forms;
using Galbebex.Verify.Sage.Plugin.Models;

namespace Galbebex.Verify.Sage.Plugin.Helpers
{
    public static class ToolTipHelper
    {
        private static ToolTip _toolTip;

        public static void SetupToolTip(Control control, string toolTipText)
        {
            // Detaching first keeps a repeated call on the same control from stacking duplicate
            // handlers; removing a handler that was never attached does nothing.
            control.MouseHover -= HandleToolTipHover;
            control.MouseLeave -= HandleToolTipLeave;

            if (_toolTip == null)
            {
                _toolTip = new ToolTip
                {
                    InitialDelay = 500,
                    AutomaticDelay = 500,
                    ShowAlways = true
                };
            }

            control.Tag = new ToolTipTagModel(toolTipText);
            control.MouseHover += HandleToolTipHover;
            control.MouseLeave += HandleToolTipLeave;
        }

        private static void HandleToolTipHover(object sender, EventArgs e)
        {
            var control = (Control)sender;
            var tagInformation = (ToolTipTagModel)control.Tag;
            if (tagInformation == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(tagInformation.ToolTipText))
            {
                // The offset of the control's width places the text at the control's right edge,
                // level with its top.
                _toolTip.Show(tagInformation.ToolTipText, control, control.Size.Width, 0);
            }
        }

        private static void HandleToolTipLeave(object sender, EventArgs e)
        {
            var control = (Control)sender;
            _toolTip.Hide(control);
        }
    }
}
