/*
 * Checks the error dialog shown by ErrorFormHelper and the log file written by LoggingService. The
 * dialog test reads the dialog while Dialogs.Close keeps it open, pressing Details twice to check
 * the stack-trace pane. The logging test writes a unique message and looks for it in the current
 * hour's file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galbebex.Verify.Sage.Contracts.Logging;
using Galbebex.Verify.Sage.Plugin.Helpers;
using Galbebex.Verify.Sage.Resources;
using Xunit;

namespace Galbebex.Verify.Sage.Tests
{
    public class ErrorAndLoggingTests
    {
        [Fact]
        public void Error_dialog_shows_the_message_and_Details_opens_and_closes_the_stack_trace()
        {
            Exception error;
            // The exception is thrown and caught so that it has a stack trace; one only
            // constructed would have a null StackTrace.
            try
            {
                throw new InvalidOperationException("The supplier is on hold.");
            }
            catch (InvalidOperationException exception)
            {
                error = exception;
            }

            var said = Dialogs.Close(() => ErrorFormHelper.ShowDialog(error), dialog =>
            {
                var details = dialog.Find<Button>("detailsBtn");
                var panes = dialog.Find<SplitContainer>("errorContainer");
                var height = dialog.Height;
                var seen = $"{dialog.Text}|{Dialogs.Message(dialog)}|{panes.Panel2Collapsed}";
                details.PerformClick();
                seen += $"|{panes.Panel2Collapsed}|{dialog.Height - height}|{dialog.Find<Control>("secondaryInfoTextbox").Text == error.StackTrace}";
                details.PerformClick();
                return seen + $"|{panes.Panel2Collapsed}|{dialog.Height - height}";
            });

            // Reads as: title, message, details hidden; after one click shown, 120 pixels taller
            // and holding the stack trace; after a second click hidden again at the first height.
            Assert.Equal(new[] { Dialog.Title_Whoops + "|The supplier is on hold.|True|False|120|True|True|0" }, said);
        }

        [Fact]
        public void Logged_message_lands_in_the_hourly_file()
        {
            var message = "Logging test " + Guid.NewGuid();
            new LoggingService().LogMessage(message);

            // The log file is named by the date and the hour with minutes as 00, under VerifyLogs
            // in local application data.
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VerifyLogs", DateTime.Now.ToString("yyyyMMdd_HH00") + ".log");
            // Each entry carries the calling method's name, a comma, then the message.
            Assert.Contains("LogMessage," + message, File.ReadAllText(file));
        }
    }
}
