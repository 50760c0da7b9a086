/*
 * Opens the Pocket Outlook compose form once for each email account in the session, each time with
 * a new message that has the given file attached.
 */
using Microsoft.WindowsMobile.PocketOutlook;
namespace SDConnectivity
{
    public class SDConnectionOutlook
    {
        public SDConnectionOutlook()
        {
        }
        public void EmailComposeForm(string file)
        {
            OutlookSession Email = new OutlookSession();
            foreach (EmailAccount Account in Email.EmailAccounts)
            {
                EmailMessage message = new EmailMessage();
                message.Attachments.Add(new Attachment(file));
                MessagingApplication.DisplayComposeForm(Account, message);
            }
        }
    }
}
