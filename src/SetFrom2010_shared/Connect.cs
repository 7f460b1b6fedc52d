/*
 * An Outlook add-in that, when a compose window opens for a new unsent mail, sets its Sender and
 * adds a Reply-To recipient from values stored under the current MAPI profile in the registry.
 * OnConnection keeps the Application object and subscribes to NewInspector and OptionsPagesAdd.
 * The registry values and the resolved sender entry are read once and cached in fields until
 * opening the Options dialog sets blnReRead again. OnDisconnection removes both handlers and drops
 * the references.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace SetFrom2010_shared
{
    [GuidAttribute("62E31534-A241-4A12-a34f-558c6d2c7699"), ProgId("SetFrom2010_shared.Connect")]
    public partial class Connect : Extensibility.IDTExtensibility2
    {
        /// <summary>
        /// Stays null if the cast fails or no windows exist at startup; OnDisconnection only
        /// unhooks events when it is non-null.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application oOutlook;
        private MailItem oMailItem;
        private string  OlFrom, OlReplyTo;
        /// <summary>
        /// Address entry resolved from OlFrom, or null when OlFrom is empty or did not resolve; it
        /// is reused for every window until the next re-read.
        /// </summary>
        private AddressEntry oAE;
        /// <summary>
        /// Kept in a field so that the same collection object can be unsubscribed in
        /// OnDisconnection.
        /// </summary>
        private Inspectors oInspectors;
        /// <summary>
        /// Starts true so the first compose window loads the values; the Options handler sets it
        /// back to true so edits made on the page are picked up.
        /// </summary>
        private bool blnReRead=true;

        public Connect()
        {
        }

        /// <summary>
        ///     Receives notification when the Add-in is loaded by Outlook.
        /// </summary>
        /// <param name='application'>
        ///     The Outlook Application object.
        /// </param>
        /// <param name='connectMode'>
        ///     Describes how the Add-in is being loaded.
        /// </param>
        /// <param name='addInInst'>
        ///     Object representing this Add-in.
        /// </param>
        /// <param name="custom"></param>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            try
            { oOutlook = (Microsoft.Office.Interop.Outlook.Application)application; }
            catch
            { }

            if (oOutlook != null)
            {
                try
                {
                    // With no explorer and no inspector windows the add-in drops the application
                    // and attaches nothing; an exception from this check is ignored and hookup
                    // continues.
                    if ((oOutlook.Explorers.Count < 1) && (oOutlook.Inspectors.Count < 1))
                    {
                        oOutlook = null;
                        return;
                    }
                }
                catch
                { }

                oOutlook.OptionsPagesAdd += new ApplicationEvents_11_OptionsPagesAddEventHandler(oOutlook_OptionsPagesAdd);
                oInspectors = oOutlook.Inspectors;
                oInspectors.NewInspector += new InspectorsEvents_NewInspectorEventHandler(oInspectors_NewInspector);
            }
        }

        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            if (oOutlook != null)
            {
                // Removing with a new delegate instance works because delegate equality compares
                // target and method.
                oOutlook.OptionsPagesAdd -= new ApplicationEvents_11_OptionsPagesAddEventHandler(oOutlook_OptionsPagesAdd);
                oInspectors.NewInspector -= new InspectorsEvents_NewInspectorEventHandler(oInspectors_NewInspector);
                oInspectors = null;
                oOutlook = null;
            }
        }

        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        /// <summary>
        /// Pumps the message queue j - 1 times, e.g. DoEventsCycle(10) calls DoEvents nine times; j
        /// of 1 or less does nothing.
        /// </summary>
        private void DoEventsCycle(int j)
        {
            for (int i = 1; i < j; i++)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        private void GetOLInfoByProfileName(string sCurProfileName)
        {
            // Cleared first so a missing profile name, key or value leaves both empty rather than
            // stale from an earlier profile.
            OlFrom = "";
            OlReplyTo = "";

            if (!string.IsNullOrEmpty(sCurProfileName))
            {
                RegistryKey CU = Registry.CurrentUser;
                string sSubKey;

                sSubKey = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\" +
                      sCurProfileName + "\\9375CFF0413111d3B88A00104B2A6676";

                RegistryKey regKey = null;
                try
                {
                    // A missing key gives null, and a swallowed exception has the same result, so
                    // both fields stay empty.
                    regKey = CU.OpenSubKey(sSubKey);
                }
                catch
                { }

                if (regKey != null)
                {
                    OlFrom = GetStrValueFromRegistry("From:", regKey);
                    OlReplyTo = GetStrValueFromRegistry("Reply-To:", regKey);

                    try
                    {
                        regKey.Close();
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Decodes a binary registry value as UTF-16 little-endian text, drops trailing NULs, then
        /// trims whitespace; e.g. bytes 61 00 62 00 00 00 give "ab". A missing value, or one that
        /// is not binary so the cast throws, gives "".
        /// </summary>
        private string GetStrValueFromRegistry(string sV, RegistryKey rkey)
        {
            string sOut = "";

            byte[] val = null;
            try
            {
                val = (byte[])rkey.GetValue(sV);
            }
            catch
            { }

            if (val != null)
            {
                sOut = System.Text.UnicodeEncoding.Unicode.GetString(val).TrimEnd('\0');
            }

            return sOut.Trim();
        }

        /// <summary>
        /// Puts the profile's default From and Reply-To on a new, unsent mail as its window opens.
        /// </summary>
        private void oInspectors_NewInspector(Inspector Inspector)
        {
            oMailItem = Inspector.CurrentItem as MailItem;
            // Non-mail items and already-sent messages are skipped, and oMailItem is cleared for
            // them.
            if ((oMailItem == null) || oMailItem.Sent)
            {
                oMailItem = null;
                return;
            }

            if (blnReRead)
            {
                NameSpace oNS = oOutlook.GetNamespace("MAPI");
                GetOLInfoByProfileName(oNS.CurrentProfileName);

                oAE = null;
                if (OlFrom != "")
                {
                    // The From text is resolved against the address book; if that fails oAE stays
                    // null, so Sender is left alone while Reply-To is still applied.
                    Recipient oRecip = oNS.CreateRecipient(OlFrom);
                    if (oRecip.Resolve())
                    {
                        oAE = oRecip.AddressEntry;
                    }
                }
                blnReRead = false;
            }

            // Lets the new window settle before its fields are set.
            DoEventsCycle(10);

            if (oAE != null)
            {
                oMailItem.Sender = oAE;
            }

            if (OlReplyTo != "")
            {
                // Runs for each new compose window; the result of Resolve is not checked.
                oMailItem.ReplyRecipients.Add(OlReplyTo).Resolve();
            }
        }

        private void oOutlook_OptionsPagesAdd(PropertyPages pages)
        {
            // Fires when the Tools | Options command is invoked and allows you to add property pages to the Options dialog box. 
            blnReRead = true;

            pages.Add(new SetFrom2010PropertyPage(), "SetFrom");
        }

        public void OnStartupComplete(ref System.Array custom)
        {
        }

        public void OnBeginShutdown(ref System.Array custom)
        {
        }

    }
}
