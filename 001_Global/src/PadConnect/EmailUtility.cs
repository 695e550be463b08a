using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using DesktopMail;

namespace PadConnect
{
    public class EmailUtility
    {
        /// <summary>
        /// Sends the signed document with the subject and body (or the HTML file's text) of the settings:
        /// "Email Type" 1 through the SMTP server to sEmailTo, 2 to the desktop mail program, where the
        /// recipient is left to the user. On failure sError holds the reason.
        /// </summary>
        public static bool SendEmail(ref string sError, string sDocPath, string sEmailTo)
        {
            try
            {
                Configure config = new Configure(Application.StartupPath + "\\PadConnect.ini");
                string sBody = config._EMHtmlBody == 1 ? File.ReadAllText(config._EMHtmlPath) : config._EMBody;
                if (config._EMType == 1)
                {
                    using (MailMessage mail = new MailMessage(config._EMFrom, sEmailTo, config._EMSubject, sBody))
                    {
                        mail.IsBodyHtml = config._EMHtmlBody == 1;
                        mail.Attachments.Add(new Attachment(sDocPath));
                        Send(config, mail);
                    }
                }
                else if (config._EMType == 2)
                {
                    MailProgram.Compose(config._EMSubject, sBody, config._EMHtmlBody == 1, sDocPath);
                }
                return true;
            }
            catch (Exception exc)
            {
                sError = exc.Message;
                if (exc.InnerException != null)
                    sError += " : " + exc.GetBaseException().Message;
                return false;
            }
        }

        /// <summary>
        /// Sends the licence details as an HTML mail through the SMTP settings to "License Email".
        /// </summary>
        public static bool SendLicense(string sContent, string sName, string sCompany)
        {
            try
            {
                Configure config = new Configure(Application.StartupPath + "\\PadConnect.ini");
                using (MailMessage mail = new MailMessage(config._EMFrom, config._LicenseEmail, "PadConnect license : " + sCompany + " " + sName, sContent))
                {
                    mail.IsBodyHtml = true;
                    Send(config, mail);
                }
                return true;
            }
            catch (Exception exc)
            {
                CGlobal.Write2Log("EmailUtility::SendLicense : " + exc.Message);
                return false;
            }
        }

        private static void Send(Configure config, MailMessage mail)
        {
            using (SmtpClient client = new SmtpClient(config._EMHost, config._EMPort))
            {
                client.EnableSsl = config._EMSsl == 1;
                client.Credentials = new NetworkCredential(config._EMUser, config._EMPassword);
                client.Send(mail);
            }
        }
    }
}
