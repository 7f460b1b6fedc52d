/*
 * An Options dialog page that lets the user edit the From and Reply-To values for the current
 * Outlook profile. On Load it obtains its property page site, reads the values from the same
 * registry location the add-in's compose handler reads, fills the text boxes and records them as
 * originals. Each text edit compares both boxes with the originals and reports dirty state to the
 * site. Apply writes the trimmed values back as NUL-terminated UTF-16 binary values, or deletes
 * them when blank, and makes them the new originals.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace SetFrom2010_shared
{
    public partial class SetFrom2010PropertyPage : UserControl, PropertyPage
    {
        private const string sNone = "(none)";
        /// <summary>
        /// -518 is the standard OLE caption dispatch ID; Caption is exposed under it so the host
        /// can read the tab title.
        /// </summary>
        private const int captionDispID = -518;

        #region UserControl
        private bool isDirty;
        private PropertyPageSite propertyPageSite;

        private string sOLVersion = "14";
        /// <summary>
        /// The Orig values hold what was last loaded or applied, and the dirty check compares the
        /// boxes against them.
        /// </summary>
        private string OlFrom, OlOrigFrom = "", OlReplyTo, OlOrigReplyTo = "", sProfileName = "";
        /// <summary>
        /// Stays false until InitSub has filled the boxes, so those programmatic TextChanged events
        /// do not mark the page dirty.
        /// </summary>
        private bool blnRealClick;

        public SetFrom2010PropertyPage()
        {
            InitializeComponent();
            // Site lookup and loading wait for Load; SetIsDirty needs propertyPageSite, which is
            // only set there.
            this.Load += new EventHandler(this.SetFrom2010PropertyPage_Load);
        }

        void PropertyPage.Apply()
        {
            // The saved values become the new originals, so later edits are compared with what was
            // written.
            OlOrigFrom = textBoxFrom.Text.Trim();
            OlOrigReplyTo = textBoxReplyTo.Text.Trim();

            SetParams(sProfileName, OlOrigFrom, OlOrigReplyTo);

            SetIsDirty(false);
        }

        bool PropertyPage.Dirty
        {
            get
            {
                return isDirty;
            }
        }

        void PropertyPage.GetPageInfo(ref string helpFile, ref int helpContext)
        {
        }

        [DispId(captionDispID)]
        public string Caption
        {
            get
            {
                return "SetFrom";
            }
        }
        #endregion

        /// <summary>
        /// Tells the site the state changed so the dialog re-reads Dirty; requires propertyPageSite
        /// to be set already.
        /// </summary>
        private void SetIsDirty(bool value)
        {
            isDirty = value;
            this.propertyPageSite.OnStatusChange();
        }

        private void SetFrom2010PropertyPage_Load(object sender, System.EventArgs e)
        {
            InitializePropertyPageSite();
            InitSub();
        }

        /// <summary>
        /// Uses reflection on the internal IOleObject interface of Windows Forms to call
        /// GetClientSite on this control and casts the returned OLE client site to the Outlook page
        /// site; the cast throws if the site is of another type.
        /// </summary>
        private void InitializePropertyPageSite()
        {
            string systemWindowsFormsAssemblyName = typeof(System.Windows.Forms.Form).Assembly.FullName;
            Type unsafeNativeMethodsType = Type.GetType(Assembly.CreateQualifiedName(
                systemWindowsFormsAssemblyName, "System.Windows.Forms.UnsafeNativeMethods"));
            Type oleObjectType = unsafeNativeMethodsType.GetNestedType("IOleObject");
            MethodInfo getClientSiteMethodInfo = oleObjectType.GetMethod("GetClientSite");
            propertyPageSite = (PropertyPageSite)getClientSiteMethodInfo.Invoke(this, null);
        }

        private void InitSub()
        {
            Microsoft.Office.Interop.Outlook.Application oApplication = null;
            NameSpace oNS = null;

            try
            { oApplication = propertyPageSite.Application; }
            catch
            { }

            if (oApplication != null)
            {
                // Keeps the major version: e.g. "16.0.1" gives "16", and "9.0.1" gives "9." then
                // "9".
                sOLVersion = oApplication.Version.Substring(0, 2);
                if (sOLVersion.EndsWith("."))
                {
                    sOLVersion = sOLVersion.Substring(0, 1);
                }

                try
                { oNS = oApplication.GetNamespace("MAPI"); }
                catch
                { }

                oApplication = null;
            }

            if (oNS != null)
            {
                // Stored so Apply writes back to the same profile that was read.
                sProfileName = oNS.CurrentProfileName;
                GetOLInfoByProfileName(sProfileName);
                textBoxFrom.Text = OlFrom;
                OlOrigFrom = OlFrom;
                textBoxReplyTo.Text = OlReplyTo;
                OlOrigReplyTo = OlReplyTo;
                oNS = null;
            }

            var sVer = "SetFrom 2010 ver. " + Assembly.GetExecutingAssembly().GetName().Version;
            sVer += " (DEMO)";
            label4.Text = sVer;

            this.blnRealClick = true;
        }

        private void GetOLInfoByProfileName(string sCurProfileName)
        {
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
        /// Same decoding as the add-in's reader: UTF-16 text with trailing NULs and whitespace
        /// removed, or "" when the value is missing or not binary.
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
        /// Opens the profile key writable; with an empty profile name or a key that cannot be
        /// opened nothing is written, and Apply still clears the dirty state.
        /// </summary>
        private void SetParams(string sCurProfileName, string sFrom, string sReplyTo)
        {
            if (!string.IsNullOrEmpty(sCurProfileName))
            {
                string sSubKey = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\" +
                      sCurProfileName + "\\9375CFF0413111d3B88A00104B2A6676";

                RegistryKey CU = Registry.CurrentUser;
                RegistryKey regKey = null;
                try
                {
                    regKey = CU.OpenSubKey(sSubKey, true);
                }
                catch
                { }

                if (regKey != null)
                {
                    SaveBinaryValue(regKey, "From:", sFrom);
                    SaveBinaryValue(regKey, "Reply-To:", sReplyTo);
                    try
                    {
                        regKey.Close();
                    }
                    catch
                    { }
                    regKey = null;
                }
            }
        }

        /// <summary>
        /// An empty value is deleted, which reads back as ""; otherwise a NUL is appended and the
        /// UTF-16 bytes are stored, e.g. "a@b" becomes four characters and eight bytes, which the
        /// reader trims back to "a@b".
        /// </summary>
        private void SaveBinaryValue(RegistryKey rkey, string sName, string sVal)
        {
            if (string.IsNullOrEmpty(sVal))
            {
                try
                {
                    rkey.DeleteValue(sName);
                }
                catch
                { }
            }
            else
            {
                sVal = sVal + '\0';
                byte[] buffer = System.Text.UnicodeEncoding.Unicode.GetBytes(sVal);
                try
                {
                    rkey.SetValue(sName, buffer, RegistryValueKind.Binary);
                }
                catch
                {
                }
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore", " http://www.garnovo.example");
        }

        private void textBoxFrom_TextChanged(object sender, EventArgs e)
        {
            if (blnRealClick)
            {
                // Both boxes are compared, trimmed, so undoing an edit clears dirty again; e.g.
                // original "x", typing "xy" sets dirty and deleting the "y" clears it, and
                // trailing spaces alone never set it.
                SetIsDirty((OlOrigFrom.Trim() != textBoxFrom.Text.Trim()) || (OlOrigReplyTo.Trim() != textBoxReplyTo.Text.Trim()));
            }
        }

        private void textBoxReplyTo_TextChanged(object sender, EventArgs e)
        {
            if (blnRealClick)
            {
                SetIsDirty((OlOrigFrom.Trim() != textBoxFrom.Text.Trim()) || (OlOrigReplyTo.Trim() != textBoxReplyTo.Text.Trim()));
            }
        }
    }
}
