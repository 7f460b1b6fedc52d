// Stand-in for Outlook 2010's Application object model (Microsoft.Office.Interop.Outlook): one
// mail profile with its open windows, in memory.
using Microsoft.Win32;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_OptionsPagesAddEventHandler(PropertyPages Pages);

    public class Application
    {
        private readonly NameSpace session;

        public Application(string ProfileName, int ExplorerCount)
        {
            // Every real Outlook profile has this key; the add-in only writes into it.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\" +
                ProfileName + @"\9375CFF0413111d3B88A00104B2A6676").Close();
            session = new NameSpace(ProfileName);
            Explorers = new Explorers(ExplorerCount);
        }

        public event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;

        public Explorers Explorers { get; }

        public Inspectors Inspectors { get; } = new Inspectors();

        public string Version => "14.0.7015.1000";

        public NameSpace GetNamespace(string Type) => session;

        internal void RaiseOptionsPagesAdd(PropertyPages pages) => OptionsPagesAdd?.Invoke(pages);
    }

    public class NameSpace
    {
        internal NameSpace(string profileName) { CurrentProfileName = profileName; }

        public string CurrentProfileName { get; }
    }

    public class Explorers
    {
        internal Explorers(int count) { Count = count; }

        public int Count { get; }
    }

    public class Inspectors
    {
        public int Count { get; }
    }

    public class MailItem
    {
    }

    public class AddressEntry
    {
    }
}
