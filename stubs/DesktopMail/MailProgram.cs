// Stands in for the desktop mail program that Windows hands a message to (Simple MAPI's MAPISendMail
// with its compose window, the recipient left to the user). Instead of opening a compose window it
// leaves the message with its attachment and no recipient as a draft .eml file in Drafts
// (LocalApplicationData\DesktopMail\Drafts, i.e. $XDG_DATA_HOME/DesktopMail/Drafts under Mono).
using System;
using System.IO;
using System.Net.Mail;

namespace DesktopMail
{
    public static class MailProgram
    {
        public static string Drafts
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DesktopMail", "Drafts"); }
        }

        public static void Compose(string subject, string body, bool isHtml, string attachmentPath)
        {
            Directory.CreateDirectory(Drafts);
            using (MailMessage mail = new MailMessage())
            using (SmtpClient drafts = new SmtpClient())
            {
                mail.From = new MailAddress(Environment.UserName + "@" + Environment.MachineName);
                mail.Subject = subject;
                mail.Body = body;
                mail.IsBodyHtml = isHtml;
                mail.Attachments.Add(new Attachment(attachmentPath));
                drafts.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                drafts.PickupDirectoryLocation = Drafts;
                drafts.Send(mail);
            }
        }
    }
}
