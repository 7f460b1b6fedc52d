// Stand-in for Outlook 2010's Application object model (Microsoft.Office.Interop.Outlook): one
// mail profile with its open windows, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;
using Microsoft.Win32;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_OptionsPagesAddEventHandler(PropertyPages Pages);

    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public enum OlItemType
    {
        olMailItem = 0
    }

    public class Application
    {
        private readonly NameSpace session;

        public Application(string ProfileName, int ExplorerCount)
        {
            // Every real Outlook profile has this key; the add-in only writes into it.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\" +
                ProfileName + @"\9375CFF0413111d3B88A00104B2A6676").Close();
            session = new NameSpace(ProfileName);
            // Explorers.Count stays at the number given here, unlike Outlook, where it changes as
            // explorer windows open and close.
            Explorers = new Explorers(ExplorerCount);
        }

        public event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;

        public Explorers Explorers { get; }

        public Inspectors Inspectors { get; } = new Inspectors();

        /// <summary>
        /// A fixed version string is returned whatever the host is, unlike Outlook, which reports
        /// its installed build.
        /// </summary>
        public string Version => "14.0.7015.1000";

        /// <summary>
        /// Type is ignored and the one session is always returned, whereas Outlook accepts only
        /// "MAPI" here.
        /// </summary>
        public NameSpace GetNamespace(string Type) => session;

        public object CreateItem(OlItemType ItemType) => new MailItem(this);

        internal void RaiseOptionsPagesAdd(PropertyPages pages) => OptionsPagesAdd?.Invoke(pages);
    }

    public class NameSpace
    {
        internal NameSpace(string profileName) { CurrentProfileName = profileName; }

        public string CurrentProfileName { get; }

        public Recipient CreateRecipient(string RecipientName) => new Recipient(RecipientName);
    }

    public class Explorers
    {
        internal Explorers(int count) { Count = count; }

        public int Count { get; }
    }

    public class Inspectors
    {
        private readonly List<Inspector> open = new List<Inspector>();

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        public int Count => open.Count;

        internal void Open(Inspector inspector)
        {
            open.Add(inspector);
            NewInspector?.Invoke(inspector);
        }
    }

    public class Inspector
    {
        internal Inspector(object item) { CurrentItem = item; }

        public object CurrentItem { get; }
    }

    public class MailItem
    {
        private readonly Application application;

        internal MailItem(Application application) { this.application = application; }

        // The stand-in sends nothing, so a mail it makes is never sent.
        public bool Sent { get; }

        public AddressEntry Sender { get; set; }

        public Recipients ReplyRecipients { get; } = new Recipients();

        public void Display(object Modal = null) => application.Inspectors.Open(new Inspector(this));
    }

    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> list = new List<Recipient>();

        public int Count => list.Count;

        public Recipient Add(string Name)
        {
            var recipient = new Recipient(Name);
            list.Add(recipient);
            return recipient;
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class Recipient
    {
        internal Recipient(string name) { Name = name; }

        public string Name { get; }

        public AddressEntry AddressEntry { get; private set; }

        // The stand-in has no address book: an e-mail address resolves to an SMTP entry, anything
        // else does not resolve.
        public bool Resolve()
        {
            try
            {
                if (new MailAddress(Name).Address == Name)
                {
                    AddressEntry = new AddressEntry(Name);
                }
            }
            catch (FormatException)
            { }
            return AddressEntry != null;
        }
    }

    public class AddressEntry
    {
        internal AddressEntry(string address) { Address = address; }

        public string Address { get; }
    }
}
