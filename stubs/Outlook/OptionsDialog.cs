// Stand-in for Outlook 2010's Tools | Options dialog and the property-page interfaces of its
// interop assembly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    public interface PropertyPage
    {
        void Apply();
        bool Dirty { get; }
        void GetPageInfo(ref string HelpFile, ref int HelpContext);
    }

    public interface PropertyPageSite
    {
        Application Application { get; }
        void OnStatusChange();
    }

    public class PropertyPages
    {
        internal readonly List<object> Pages = new List<object>();

        // Outlook captions the tab by the page's own caption, not by Title.
        public void Add(object Page, string Title) => Pages.Add(Page);
    }

    public class OptionsDialog : Form, PropertyPageSite
    {
        // The dialog that is open, whose site a loading page is given.
        internal static OptionsDialog Open;
        private readonly PropertyPages pages = new PropertyPages();
        private readonly Button applyButton = new Button { Name = "applyButton", Text = "Apply", Enabled = false };

        static OptionsDialog()
        {
            // Mono's Windows Forms has no UnsafeNativeMethods, where a page looks for its OLE
            // client site; Mono asks here, and this assembly's one answers with the open dialog.
            AppDomain.CurrentDomain.TypeResolve += (sender, e) =>
                e.Name.StartsWith("System.Windows.Forms.UnsafeNativeMethods") ? typeof(OptionsDialog).Assembly : null;
        }

        public OptionsDialog(Application application)
        {
            Application = application;
            Open = this;
            Text = "Options";
            ClientSize = new Size(480, 540);
            var tabs = new TabControl { Name = "tabs", Dock = DockStyle.Fill };
            application.RaiseOptionsPagesAdd(pages);
            foreach (Control page in pages.Pages)
            {
                var tab = new TabPage(Caption(page));
                tab.Controls.Add(page);
                tabs.TabPages.Add(tab);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) => ApplyPages();
            applyButton.Click += (sender, e) => ApplyPages();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { applyButton, cancel, ok });
            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Application Application { get; }

        public void OnStatusChange() => applyButton.Enabled = pages.Pages.OfType<PropertyPage>().Any(page => page.Dirty);

        private void ApplyPages()
        {
            foreach (var page in pages.Pages.OfType<PropertyPage>().Where(page => page.Dirty).ToList())
            {
                page.Apply();
            }
            OnStatusChange();
        }

        private static string Caption(object page) => (string)page.GetType().GetProperties()
            .First(property => property.GetCustomAttribute<DispIdAttribute>()?.Value == -518).GetValue(page);
    }
}

namespace System.Windows.Forms
{
    internal static class UnsafeNativeMethods
    {
        public static class IOleObject
        {
            public static Microsoft.Office.Interop.Outlook.PropertyPageSite GetClientSite() => Microsoft.Office.Interop.Outlook.OptionsDialog.Open;
        }
    }
}
