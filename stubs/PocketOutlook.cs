// Stand-in for Microsoft.WindowsMobile.PocketOutlook, the handheld's mail program: the accounts are
// those the Handheld stand-in's setting names, and a compose form becomes a message in its outbox.
using System.Collections.Generic;
using Handheld;

namespace Microsoft.WindowsMobile
{
    // Imported by the program without use; this keeps the namespace.
    internal static class Namespace
    {
    }
}

namespace Microsoft.WindowsMobile.PocketOutlook.MessageInterception
{
    // Imported by the program without use; this keeps the namespace.
    internal static class Namespace
    {
    }
}

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class OutlookSession
    {
        public List<EmailAccount> EmailAccounts = new List<EmailAccount>();

        public OutlookSession()
        {
            foreach (string name in Device.Setting("HANDHELD_MAIL_ACCOUNTS"))
                EmailAccounts.Add(new EmailAccount(name));
        }
    }

    public class EmailAccount
    {
        public readonly string Name;

        public EmailAccount(string name)
        {
            Name = name;
        }
    }

    public class EmailMessage
    {
        public List<Attachment> Attachments = new List<Attachment>();
    }

    public class Attachment
    {
        public readonly string FileName;

        public Attachment(string fileName)
        {
            FileName = fileName;
        }
    }

    public static class MessagingApplication
    {
        /// <summary>
        /// The compose form is not shown here: the message goes to the outbox as it stands.
        /// </summary>
        public static void DisplayComposeForm(EmailAccount account, EmailMessage message)
        {
            List<string> files = new List<string>();
            foreach (Attachment a in message.Attachments)
                files.Add(a.FileName);
            Device.Post("Mail", "Account: " + account.Name, files.ToArray());
        }
    }
}
