using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galbebex.Verify.Sage.Config.Services;
using Galbebex.Verify.Sage.Contracts.Interfaces;
using Galbebex.Verify.Sage.Contracts.Models;
using Galbebex.Verify.Sage.Example;
using Galbebex.Verify.Sage.Plugin.Sage_Forms;
using Galbebex.Verify.Sage.Plugin.Services;
using Xunit;

// The forms, the shipped config file and the Sage session are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galbebex.Verify.Sage.Tests
{
    /// <summary>
    /// Runs an action on this thread while a Windows Forms timer closes every modal dialog it
    /// opens, and returns what each dialog said.
    /// </summary>
    internal static class Dialogs
    {
        public static List<string> Close(Action action, Func<Form, string> read = null)
        {
            var said = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                    {
                        said.Add((read ?? Message)(dialog));
                        dialog.Close();
                    }
                };
                timer.Start();
                action();
            }

            return said;
        }

        /// <summary>
        /// The text of ErrorForm's label, or of the message box (Mono keeps it in msgbox_text).
        /// </summary>
        public static string Message(Form dialog)
        {
            return dialog.Controls.Find("errorLabel", true).FirstOrDefault()?.Text
                   ?? (string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog);
        }
    }

    internal static class ControlExtensions
    {
        /// <summary>
        /// The one control of this name anywhere inside parent.
        /// </summary>
        public static T Find<T>(this Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }

    /// <summary>
    /// The example's Supplier Enquiry screen, shown; closing it ends the add-in's Sage session.
    /// </summary>
    internal sealed class EnquiryScreen : IDisposable
    {
        public Form Form { get; } = Program.CreateEnquiryScreen();

        public EnquiryScreen()
        {
            Form.Show();
        }

        public T Find<T>(string name) where T : Control
        {
            return Form.Find<T>(name);
        }

        public void Type(string name, string text)
        {
            Find<Control>(name).Text = text;
        }

        public List<string> ClickLink(string labelName)
        {
            var link = Find<LinkLabel>("Galbebex_" + labelName);
            return Dialogs.Close(() => typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) }));
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }

    /// <summary>
    /// Records each address that an EnquiryForm's search builds, just before SearchProcessingService
    /// hands it to Process.Start.
    /// </summary>
    internal sealed class SearchAddresses : IUrlProcessingService
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly IUrlProcessingService _urlProcessingService;

        public SearchAddresses(EnquiryForm enquiryForm)
        {
            var search = typeof(EnquiryForm).GetField("_searchProcessingService", Private).GetValue(enquiryForm);
            var urlField = typeof(SearchProcessingService).GetField("_urlProcessingService", Private);
            _urlProcessingService = (IUrlProcessingService)urlField.GetValue(search);
            urlField.SetValue(search, this);
        }

        public List<string> Built { get; } = new List<string>();

        public string BuildUrl(SearchCriteriaModel searchCriteria)
        {
            var url = _urlProcessingService.BuildUrl(searchCriteria);
            Built.Add(url);
            return url;
        }
    }

    /// <summary>
    /// Edits the shipped Galbebex.Verify.Sage.Config.dll.config and puts it back on Dispose.
    /// </summary>
    internal sealed class ConfigFile : IDisposable
    {
        public static readonly string Path = typeof(ConfigProcessingModelService).Assembly.Location + ".config";
        public static readonly string Shipped = File.ReadAllText(Path);

        public ConfigFile(Func<string, string> edit = null)
        {
            if (edit != null)
            {
                File.WriteAllText(Path, edit(Shipped));
            }
        }

        public void Dispose()
        {
            File.WriteAllText(Path, Shipped);
        }
    }

    /// <summary>
    /// Points the Sage 200 stand-in at another data file while it lives.
    /// </summary>
    internal sealed class SageDataFile : IDisposable
    {
        private readonly string _path = Path.GetTempFileName();

        public SageDataFile(string companies)
        {
            File.WriteAllText(_path, "<Sage200>" + companies + "</Sage200>");
            Environment.SetEnvironmentVariable("SAGE200_DATA", _path);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SAGE200_DATA", null);
            File.Delete(_path);
        }
    }
}
