// Plays Outlook's part. It starts the stand-in Outlook on profile "Outlook" with one
// explorer window, loads the add-in as Outlook does, runs the verbs on its command line in order,
// then shuts the add-in down.
using System;
using System.Linq;
using Extensibility;
using Microsoft.Office.Interop.Outlook;
using SetFrom2010_shared;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        var outlook = new Application("Outlook", 1);
        var addIn = new Connect();
        Array custom = new object[0];
        addIn.OnConnection(outlook, ext_ConnectMode.ext_cm_Startup, null, ref custom);
        addIn.OnStartupComplete(ref custom);
        foreach (string verb in args)
        {
            switch (verb)
            {
                case "options":
                    new OptionsDialog(outlook).ShowDialog();
                    break;
                case "new-mail":
                    var mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
                    mail.Display();
                    Console.WriteLine("From: " + (mail.Sender == null ? "" : mail.Sender.Address));
                    Console.WriteLine("Reply-To: " + string.Join("; ", mail.ReplyRecipients.Cast<Recipient>().Select(recipient => recipient.Name)));
                    break;
                default:
                    Console.Error.WriteLine("unknown verb: " + verb + " (verbs: options, new-mail)");
                    return 2;
            }
        }
        addIn.OnBeginShutdown(ref custom);
        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        return 0;
    }
}
