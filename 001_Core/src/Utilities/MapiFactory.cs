/*
 * Hands a mail draft to the user's mail program when that program is neither Outlook nor
 * Thunderbird (MailFactory.SendMailPopup). The draft is written as an unsent .eml file (with the
 * recipients, subject, body and attachments) into the temp folder. The mail program registered as
 * the default for mailto (RegistryFactory.GetDefaultMailClient) is started with the path of that
 * file; without one the file is opened by the system, which shows it in the program registered for
 * .eml files.
 */
using System.Collections.Generic;
using System.Reflection;
using Core.IO;
using MimeKit;

namespace Core.Utilities
{
    public class MapiFactory
    {
        private static readonly LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);

        private readonly List<string> _to = new List<string>();
        private readonly List<string> _att = new List<string>();

        public void AddRecipientTo(string to)
        {
            _to.Add(to);
        }

        public void AddAttachment(string att)
        {
            _att.Add(att);
        }

        public void SendMailPopup(string subject, string body)
        {
            var message = new MimeMessage();
            foreach (var to in _to)
            {
                message.To.Add(MailboxAddress.Parse(to));
            }
            message.Subject = subject;
            // Mail programs open a message with this header as a draft to send, not as a
            // received mail.
            message.Headers.Add("X-Unsent", "1");

            var builder = new BodyBuilder { TextBody = body };
            foreach (var att in _att)
            {
                builder.Attachments.Add(att);
            }
            message.Body = builder.ToMessageBody();

            var name = FileFactory.CleanName(subject);
            if (name == "") name = "Email";
            var file = FileFactory.GetTempPathWithFile(name + ".eml");
            message.WriteTo(file);

            var client = RegistryFactory.GetDefaultMailClient();
            if (client != "")
            {
                client = RegistryFactory.GetExeAndPathFromCommand(client);
                _log.Info("SendMailPopup; " + client + "; " + file);
                FileStart.Start(client, "\"" + file + "\"");
            }
            else
            {
                _log.Info("SendMailPopup; " + file);
                FileStart.Start(file);
            }
        }
    }
}
