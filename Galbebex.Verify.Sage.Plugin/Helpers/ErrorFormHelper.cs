using System;
using Galbebex.Verify.Sage.Plugin.Forms;
using Galbebex.Verify.Sage.Resources;

namespace Galbebex.Verify.Sage.Plugin.Helpers
{
    /// <summary>
    /// Error dialog helper.
    /// </summary>
    public static class ErrorFormHelper
    {
        /// <summary>
        /// A null exception is ignored so that catch blocks can call this without checking. An
        /// empty title falls back to the default title.
        /// </summary>
        public static void ShowDialog(Exception ex, string formTitle = null)
        {
            if (ex == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(formTitle))
            {
                formTitle = Dialog.Title_Whoops;
            }

            using var errorForm = new ErrorForm(ex, formTitle);
            // Modal: blocks the caller until the user closes the dialog, then the form is disposed.
            errorForm.ShowDialog();
        }
    }
}
