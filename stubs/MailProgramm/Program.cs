// Stand-in for the user's mail program (Outlook, Thunderbird or another MAPI mail program), which
// MailFactory.SendMailPopup starts with a draft to send. The program finds it as the open command of
// mailto in the registry (RegistryFactory.GetDefaultMailClient); its name is neither outlook.exe nor
// thunderbird.exe, so Core.Utilities.MapiFactory writes the draft as an .eml file and starts this
// program with its path:   MailProgramm.exe "<draft>.eml"
// Each draft is recorded in Entwuerfe/<time>/ beside this program: the .eml itself, Entwurf.txt
// (recipients, subject, attachments, body) and each attachment under its own file name.
// Registration (Mono keeps the registry in ~/.mono/registry): the default value of
// HKCU\Software\Classes\mailto\shell\open\command = "<path>/MailProgramm.exe" "%1".
using System;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace MailProgramm
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("MailProgramm: kein Entwurf (.eml) angegeben");
                return 1;
            }
            var entwurf = args[0];
            var ordner = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Entwuerfe", DateTime.Now.ToString("yyyyMMdd-HHmmss-fff"));
            Directory.CreateDirectory(ordner);
            File.Copy(entwurf, Path.Combine(ordner, Path.GetFileName(entwurf)));

            var message = MimeMessage.Load(entwurf);
            var text = new StringBuilder();
            text.AppendLine("An: " + string.Join(", ", message.To.Mailboxes.Select(m => m.Address)));
            text.AppendLine("Betreff: " + message.Subject);
            foreach (var att in message.Attachments.OfType<MimePart>())
            {
                var name = Path.GetFileName(att.FileName ?? "Anhang");
                using (var stream = File.Create(Path.Combine(ordner, name)))
                {
                    att.Content.DecodeTo(stream);
                }
                text.AppendLine("Anhang: " + name);
            }
            text.AppendLine();
            text.AppendLine(message.TextBody);
            File.WriteAllText(Path.Combine(ordner, "Entwurf.txt"), text.ToString());
            return 0;
        }
    }
}
