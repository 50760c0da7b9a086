using Microsoft.WindowsMobile.PocketOutlook;
namespace SDConnectivity
{
    public class SDConnectionOutlook
    {
        public SDConnectionOutlook()
        {
        }
        /// <summary>
        /// Attaches the file and opens a compose form once for each e-mail account; with no
        /// accounts nothing is shown.
        /// </summary>
        public void EmailComposeForm(string file)
        {
            OutlookSession Email = new OutlookSession();
            EmailMessage message = new EmailMessage();
            foreach (EmailAccount Account in Email.EmailAccounts)
            {
                // The message is reused across accounts, so each later form gets one more copy of
                // the attachment.
                message.Attachments.Add(new Attachment(file));
                MessagingApplication.DisplayComposeForm(Account, message);
            }
        }
    }
}
