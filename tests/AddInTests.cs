using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Application = Microsoft.Office.Interop.Outlook.Application;
using SetFrom2010_shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test has a profile of its own, and joins the add-in to the stand-in Outlook as the example does.
public class AddInTests
{
    private readonly string profile = "Test" + Guid.NewGuid().ToString("N");
    private readonly Connect addIn = new Connect();

    private Application Start(int explorers = 1)
    {
        var outlook = new Application(profile, explorers);
        Array custom = new object[0];
        addIn.OnConnection(outlook, ext_ConnectMode.ext_cm_Startup, null, ref custom);
        addIn.OnStartupComplete(ref custom);
        return outlook;
    }

    private RegistryKey Key() => Registry.CurrentUser.OpenSubKey(
        @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\" + profile + @"\9375CFF0413111d3B88A00104B2A6676", true);

    private void Store(string from, string replyTo)
    {
        using (var key = Key())
        {
            key.SetValue("From:", Encoding.Unicode.GetBytes(from + "\0"), RegistryValueKind.Binary);
            key.SetValue("Reply-To:", Encoding.Unicode.GetBytes(replyTo + "\0"), RegistryValueKind.Binary);
        }
    }

    private string Stored(string name)
    {
        using (var key = Key())
        {
            var value = (byte[])key.GetValue(name);
            return value == null ? null : Encoding.Unicode.GetString(value);
        }
    }

    /// <summary>
    /// Searches all descendants; Single throws when no control, or more than one, carries the name.
    /// </summary>
    private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    private static OptionsDialog ShowOptions(Application outlook)
    {
        var dialog = new OptionsDialog(outlook);
        dialog.Show();
        // Runs pending window messages once before the test reads or edits the controls.
        System.Windows.Forms.Application.DoEvents();
        return dialog;
    }

    private static MailItem NewMail(Application outlook)
    {
        var mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
        // Display opens an inspector and raises NewInspector synchronously, so whatever a handler
        // does is already on the returned mail.
        mail.Display();
        return mail;
    }

    [Fact]
    public void PageShowsStoredValues()
    {
        var outlook = Start();
        Store("me@example.org", "replies@example.org");
        using (var dialog = ShowOptions(outlook))
        {
            var tab = Find<TabControl>(dialog, "tabs").TabPages.Cast<TabPage>().Single();
            Assert.Equal("SetFrom", tab.Text);
            Assert.Equal("me@example.org", Find<TextBox>(tab, "textBoxFrom").Text);
            Assert.Equal("replies@example.org", Find<TextBox>(tab, "textBoxReplyTo").Text);
            Assert.Equal("SetFrom 2010 ver. 1.0.0.1 (DEMO)", Find<Label>(tab, "label4").Text);
            // Nothing was edited, so no page reports Dirty and the dialog keeps Apply disabled.
            Assert.False(Find<Button>(dialog, "applyButton").Enabled);
        }
    }

    [Fact]
    public void EditMakesPageDirtyAndApplyStoresItTrimmed()
    {
        using (var dialog = ShowOptions(Start()))
        {
            var apply = Find<Button>(dialog, "applyButton");
            Find<TextBox>(dialog, "textBoxFrom").Text = "  me@example.org ";
            Assert.True(apply.Enabled);
            apply.PerformClick();
            Assert.False(apply.Enabled);
            Assert.Equal("me@example.org\0", Stored("From:"));
            // The Reply-To box stayed empty, so no value is written and Stored gives null.
            Assert.Null(Stored("Reply-To:"));
        }
    }

    [Fact]
    public void ClearingABoxAndApplyRemovesItsValue()
    {
        var outlook = Start();
        Store("me@example.org", "replies@example.org");
        using (var dialog = ShowOptions(outlook))
        {
            Find<TextBox>(dialog, "textBoxReplyTo").Text = "";
            Find<Button>(dialog, "applyButton").PerformClick();
        }
        // Checked after the dialog is disposed: the emptied box deleted Reply-To, while From kept
        // its value.
        Assert.Null(Stored("Reply-To:"));
        Assert.Equal("me@example.org\0", Stored("From:"));
    }

    [Fact]
    public void PageStaysDirtyWhileEitherBoxDiffers()
    {
        var outlook = Start();
        Store("me@example.org", "replies@example.org");
        using (var dialog = ShowOptions(outlook))
        {
            var from = Find<TextBox>(dialog, "textBoxFrom");
            Find<TextBox>(dialog, "textBoxReplyTo").Text = "other@example.org";
            from.Text = "changed@example.org";
            // From is back at its stored value, but Reply-To still differs, so the page must stay
            // dirty and Apply enabled.
            from.Text = "me@example.org";
            var apply = Find<Button>(dialog, "applyButton");
            Assert.True(apply.Enabled);
            apply.PerformClick();
        }
        Assert.Equal("other@example.org\0", Stored("Reply-To:"));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void InactiveAddInAddsNoPageAndLeavesMailAsItIs(int explorers, bool disconnect)
    {
        // The test expects both cases, zero explorer windows and a disconnect by the user after
        // startup, to leave the add-in inactive.
        var outlook = Start(explorers);
        Store("me@example.org", "replies@example.org");
        if (disconnect)
        {
            Array custom = new object[0];
            addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
        }
        using (var dialog = ShowOptions(outlook))
        {
            Assert.Empty(Find<TabControl>(dialog, "tabs").TabPages);
        }
        var mail = NewMail(outlook);
        Assert.Null(mail.Sender);
        Assert.Equal(0, mail.ReplyRecipients.Count);
    }

    [Fact]
    public void NewMailGetsStoredFromAndReplyTo()
    {
        var outlook = Start();
        Store("me@example.org", "replies@example.org");
        var mail = NewMail(outlook);
        Assert.Equal("me@example.org", mail.Sender.Address);
        var replyTo = mail.ReplyRecipients.Cast<Recipient>().Single();
        Assert.Equal("replies@example.org", replyTo.Name);
        // The stub sets AddressEntry only inside a successful Resolve, so this shows that the
        // add-in resolved the Reply-To recipient.
        Assert.NotNull(replyTo.AddressEntry);
    }

    [Fact]
    public void NewMailGetsValuesAppliedInOptions()
    {
        var outlook = Start();
        Store("me@example.org", "replies@example.org");
        // Making a mail before the options change shows that the next mail picks up the newly
        // applied values, not the ones read first.
        NewMail(outlook);
        using (var dialog = ShowOptions(outlook))
        {
            Find<TextBox>(dialog, "textBoxFrom").Text = "new@example.org";
            Find<TextBox>(dialog, "textBoxReplyTo").Text = "";
            Find<Button>(dialog, "applyButton").PerformClick();
        }
        var mail = NewMail(outlook);
        Assert.Equal("new@example.org", mail.Sender.Address);
        Assert.Equal(0, mail.ReplyRecipients.Count);
    }

    [Fact]
    public void FromThatIsNoAddressLeavesSenderUnset()
    {
        var outlook = Start();
        Store("Me", "replies@example.org");
        var mail = NewMail(outlook);
        Assert.Null(mail.Sender);
        Assert.Equal("replies@example.org", mail.ReplyRecipients.Cast<Recipient>().Single().Name);
    }

    [Fact]
    public void LinkOpensTheSiteInIExplore()
    {
        string dir = Path.Combine(Path.GetTempPath(), profile);
        Directory.CreateDirectory(dir);
        string opened = Path.Combine(dir, "opened");
        // A shell script named IExplore writes its arguments to a .part file and then renames it,
        // so "opened" appears only once it is complete; this needs a POSIX shell and chmod.
        File.WriteAllText(Path.Combine(dir, "IExplore"), "#!/bin/sh\necho \"$@\" > \"" + opened + ".part\"; mv \"" + opened + ".part\" \"" + opened + "\"\n");
        Process.Start("chmod", "+x " + Path.Combine(dir, "IExplore")).WaitForExit();
        // Putting the folder first on PATH makes this script the IExplore that gets started; the
        // change lasts for the rest of the process.
        Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        using (var dialog = ShowOptions(Start()))
        {
            var link = Find<LinkLabel>(dialog, "linkLabel1");
            // OnLinkClicked is protected, so reflection raises LinkClicked on the first link the
            // way a click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }
        // The browser runs as a separate process, so the test waits up to 10000 ms for its output.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(opened), 10000));
        Assert.Equal("http://www.garnovo.example", File.ReadAllText(opened).Trim());
    }
}
