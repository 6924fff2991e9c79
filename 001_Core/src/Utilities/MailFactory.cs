/*
 * Handles the program's outgoing and incoming mail over three channels. The first opens the user's
 * desktop mail client with a prefilled message. The second posts messages to a web-mail endpoint.
 * The third uses MailKit SMTP/IMAP, with settings read from the encrypted mail.dat file. Instance
 * members collect recipients and attachments for the desktop popup. Static members share one
 * lazily loaded settings dictionary and one long-lived IMAP connection. That connection is left
 * idling after a scan and woken by the next ImapClientConnect, while the other IMAP methods each
 * open and close their own short-lived client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Core.Forms;
using Core.IO;
using DataAccess.Utilities;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Search;
using MailKit.Security;
using MimeKit;

namespace Core.Utilities
{
    public class MailFactory
    {
        protected static LogFactory _log = new LogFactory(typeof(MailFactory));

        /// <summary>
        /// Recipients and attachment paths collected by AddRecipientTo/AddAttachment; only
        /// SendMailPopup reads them, and nothing clears them, so one instance accumulates across
        /// calls.
        /// </summary>
        readonly List<string> _to = new List<string>();
        readonly List<string> _att = new List<string>();

        /// <summary>
        /// Settings from mail.dat keyed ImapHost/ImapPort/ImapUser/ImapPass and
        /// SmtpHost/SmtpPort/SmtpUser/SmtpPass; loaded on first use by each static entry point and
        /// shared by all of them.
        /// </summary>
        private static Dictionary<string, string> _mailconf;
        public void AddRecipientTo(string email)
        {
            // Trimming keeps stray spaces out of the joined To lists; a null address throws here.
            _to.Add(email.Trim());
        }
        public void AddAttachment(string file)
        {
            // Existence is checked when the file is added, so a missing file fails early with an
            // exception rather than later inside the mail client.
            if (File.Exists(file))
            {
                _att.Add(file);
                return;
            }
            throw new Exception("Das Attachment '" + file + "' wurde nicht gefunden.");
        }
        /// <summary>
        /// Percent-encodes the characters that would break the command-line mailto-style argument.
        /// Newline goes first, and the output contains only '%', digits and letters, so later
        /// replacements never touch it. Example: "Hi, you?" becomes "Hi%2C%20you%3F".
        /// </summary>
        public string ReplaceOutlookText(string text)
        {
            return text
                .Replace(Environment.NewLine, "%0D%0A")
                .Replace(" ", "%20")
                .Replace(",", "%2C")
                .Replace("?", "%3F")
                .Replace("&", "%26")
                .Replace(".", "%2E")
                .Replace("!", "%21")
                .Replace(":", "%3A")
                .Replace(";", "%3B")
                .Replace("\"", "%22")
                .Replace("'", "%27");
        }
        public void SendMailPopup(string subject, string body)
        {
            //Windows-Email-Client öffnen inkl. Attachments
            body = body
                .Replace("<BR>", Environment.NewLine)
                .Replace("{nl}", Environment.NewLine);
            // An empty string means no default mail client was found, so the user is told how to
            // set one and nothing is sent.
            string client = RegistryFactory.GetDefaultMailClient();
            if (client == "")
            {
                PrimeMsgBox.Show("Bitte installiern Sie ein Emailprogramm, um diese Funktion zu nützen. Zum Beispiel Outlook oder Thunderbird." +
                                                    "{nl}Wenn Sie ein Emailprogramm bereits installiert haben," +
                                                    "{nl}wählen Sie es im Betriebssystem Windows unter" +
                                                    "{nl}'Windows -> Einstellungen -> Standard-Apps -> E-Mail' aus.");
                return;
            }
            client = RegistryFactory.GetExeAndPathFromCommand(client);
            // The client is chosen by executable name. Each branch builds its own command-line
            // syntax, and any other client falls back to MAPI.
            if (client.ToLower().EndsWith("\\outlook.exe"))
            {
                string to = "";
                if (_to.Count > 0)
                {
                    // This client's /m argument separates recipients with semicolons, and subject
                    // and body are passed percent-encoded.
                    to = string.Join(";", _to);
                }

                string att = "";
                if (_att.Count > 0)
                {
                    // Only the first attachment is passed, since the /a switch here carries a
                    // single path.
                    att = " /a \"" + _att[0] + "\"";
                }

                string command = "/c ipm.note /m \"" + to + "?subject=" +
                                 ReplaceOutlookText(subject) +
                                 "&body=" +
                                 ReplaceOutlookText(body) + "\"" + att;
                _log.Info("SendMailPopup; " + client + "; " + command);
                FileStart.Start(client, command);
            }
            else if (client.ToLower().EndsWith("\\thunderbird.exe"))
            {
                string to = "";
                if (_to.Count > 0)
                {
                    // This client's -compose syntax takes comma-separated key='value' pairs.
                    // Recipients are comma-joined, and every attachment is passed, not just the
                    // first.
                    to = "to='" + string.Join(",", _to) + "',";
                }

                string att = "";
                if (_att.Count > 0)
                {
                    att = ",attachment='" + string.Join(",", _att) + "'";
                }

                string command = "-compose \"" + to + "subject='" + subject + "',body='" + body + "'" + att + "\"";
                // Newlines are shown as {nl} so the log entry stays on one line.
                _log.Info("SendMailPopup; " + client + "; " + command.Replace(Environment.NewLine, "{nl}"));
                FileStart.Start(client, command);
            }
            else
            {
                // The MAPI fallback receives the same recipients and attachments one by one and
                // shows its own compose dialog.
                MapiFactory mapi = new MapiFactory();
                foreach (string to in _to)
                {
                    mapi.AddRecipientTo(to);
                }
                foreach (string att in _att)
                {
                    mapi.AddAttachment(att);
                }
                _log.Info("SendMailPopup; " + client + "; " + subject + "; " + body.Replace(Environment.NewLine, "{nl}"));
                mapi.SendMailPopup(subject, body);
            }
        }
        // The web-mail address is CryptFactory's cipher text of the stand-in's (stubs/WebService, 127.0.0.1:8099/webmail.php):
        // the original's key is lost, so its cipher text could not be read.
        public bool WebMailFileUpload(string file)
        {
            // The endpoint address is kept encrypted and decrypted on each call. The file is
            // uploaded only if it exists, otherwise the method returns false.
            string url = new CryptFactory().Decrypt("n292IvT+vcLTa+LzDx+RnpleD0Z76PhNRDi86xwgzUlJPWAjims94s07x7d16/7+");
            if (File.Exists(file))
            {
                return WebClient.UploadFile(url, file, 5000);
            }
            return false;
        }
        /// <summary>
        /// Returns true once the endpoint answers "OK". When an existing file is given, it is
        /// uploaded first, and an upload failure returns false before any post.
        /// </summary>
        public bool SendWebMail(string email, string name, string subject, string text, string file = "", string from = "")
        {
            string url = new CryptFactory().Decrypt("n292IvT+vcLTa+LzDx+RnpleD0Z76PhNRDi86xwgzUlJPWAjims94s07x7d16/7+");
            // Placeholders are substituted one by one with URL-encoded values, so characters such
            // as '&' or '=' in the user text cannot split the form fields.
            string param = "id={id}&email={email}&name={name}&subject={subject}&text={text}&from={from}";
            if (File.Exists(file))
            {
                if (!WebMailFileUpload(file))
                {
                    return false;
                }
                // The file field is added only when the file exists; the default "" fails
                // File.Exists, so no file field is sent then. Only the file name is sent, because
                // the content was already uploaded.
                param += "&file={file}";
                param = param.Replace("{file}", HttpUtility.UrlEncode(Path.GetFileName(file)));
            }
            param = param.Replace("{id}", HttpUtility.UrlEncode("YOUR-WEBMAIL-ID"));
            param = param.Replace("{email}", HttpUtility.UrlEncode(email));
            param = param.Replace("{name}", HttpUtility.UrlEncode(name));
            param = param.Replace("{subject}", HttpUtility.UrlEncode(subject));
            // {nl} becomes <BR> before encoding, so the web-mail side receives HTML line breaks.
            text = text.Replace("{nl}", "<BR>");
            param = param.Replace("{text}", HttpUtility.UrlEncode(text));
            param = param.Replace("{from}", HttpUtility.UrlEncode(from));
            // The same post is tried up to three times; any reply other than "OK" counts as a
            // failure.
            if (WebClient.Post(url, param, 5000) == "OK")
            {
                return true;
            }
            if (WebClient.Post(url, param, 5000) == "OK")
            {
                return true;
            }
            if (WebClient.Post(url, param, 5000) == "OK")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// One shared IMAP connection used by GetBestellungMails, kept open between scans and left
        /// idling afterwards.
        /// </summary>
        private static ImapClient _imapClient = null;
        /// <summary>
        /// Cancels the current IdleAsync. ImapClientIdle replaces it on each idle, and
        /// ImapClientConnect cancels it to wake the connection.
        /// </summary>
        private static CancellationTokenSource _token = null;

        /// <summary>
        /// Brings the shared client to a usable state step by step: settings, token, client,
        /// connection, authentication, then the Inbox opened read-only. Each step runs only if
        /// still needed, so repeated calls are cheap.
        /// </summary>
        public static void ImapClientConnect()
        {
            if (_mailconf == null)
            {
                _mailconf = CryptFactory.GetCryptDataFile("mail.dat");
            }

            if (_token == null)
            {
                _token = new CancellationTokenSource();
            }

            if (_imapClient == null)
            {
                _imapClient = new ImapClient();
            }

            if (_imapClient.IsConnected == false)
            {
                _imapClient.Connect(_mailconf["ImapHost"], Int32.Parse(_mailconf["ImapPort"]), SecureSocketOptions.Auto);
            }

            if (_imapClient.IsAuthenticated == false)
            {
                _imapClient.Authenticate(_mailconf["ImapUser"], _mailconf["ImapPass"]);
            }

            if (_imapClient.Inbox.IsOpen == false)
            {
                _imapClient.Inbox.Open(FolderAccess.ReadOnly);
            }

            // An idling IMAP connection cannot run other commands, so the idle is cancelled and
            // given half a second to end before callers search or fetch.
            if (_imapClient.IsIdle)
            {
                _token.Cancel();
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Accesses _imapClient without a null check, so it needs a prior ImapClientConnect.
        /// </summary>
        public static void ImapClientDisconnect()
        {
            if (_imapClient.IsConnected)
            {
                _imapClient.Disconnect(true);
            }
        }

        /// <summary>
        /// Starts IMAP IDLE without awaiting it and keeps the connection alive until the token
        /// fires. For example, minutes = 4 cancels after 4 * 60 * 1000 = 240000 ms, unless
        /// ImapClientConnect cancels it earlier.
        /// </summary>
        public static void ImapClientIdle(int minutes)
        {
            _token = new CancellationTokenSource();
            _token.CancelAfter(minutes * 60 * 1000);
            _imapClient.IdleAsync(_token.Token);
        }

        /// <summary>
        /// Tells order mails (Bestellung) from advertising leads (Werbung) in scan results.
        /// </summary>
        public enum MailTyp
        {
            Bestellung,
            Werbung
        }
        /// <summary>
        /// One scanned mail: its category and the HTML body after RemoveHtml.
        /// </summary>
        public struct MailParse
        {
            public MailTyp Typ;
            public string Html;
        }

        /// <summary>
        /// Scans every non-deleted Inbox message over the shared connection and returns matching
        /// ones keyed by IMAP UID. That key is what GetMail, CopyMail, MoveMail and WerbungEmail
        /// later accept as their uint argument.
        /// </summary>
        public static Dictionary<uint, MailParse> GetBestellungMails()
        {
            if (_mailconf == null)
            {
                _mailconf = CryptFactory.GetCryptDataFile("mail.dat");
            }

            Dictionary<uint, MailParse> mails = new Dictionary<uint, MailParse>();

            ImapClientConnect();

            var uids = _imapClient.Inbox.Search(SearchQuery.NotDeleted);
            foreach (var uid in uids)
            {
                var message = _imapClient.Inbox.GetMessage(uid);

                // Subjects must match exactly. Each UID is unique and the two subject sets do not
                // overlap, so Add never sees a duplicate key.
                if (message.Subject == "Rechnungsbestellung"
                    || message.Subject == "Wartungsbestellung"
                    || message.Subject == "Lizenzverlängerung")
                {
                    //Bestellungen
                    mails.Add(uid.Id, new MailParse
                    {
                        Typ = MailTyp.Bestellung,
                        Html = message.HtmlBody.RemoveHtml()
                    });
                }

                if (message.Subject == "Lead über Buchhaltungsprogramme.ch")
                {
                    //Werbungen
                    mails.Add(uid.Id, new MailParse
                    {
                        Typ = MailTyp.Werbung,
                        Html = message.HtmlBody.RemoveHtml(true)
                    });
                }
            }
            // The shared connection is left idling for up to four minutes, so a scan within that
            // window reuses it after ImapClientConnect cancels the idle.
            ImapClientIdle(4);
            return mails;
        }
        /// <summary>
        /// Sends one mail through SMTP with a fresh client per call. When insertsend is true, it
        /// opens a second IMAP connection and stores a copy in the "Sent" folder.
        /// </summary>
        public static void SendSmtpMail(string to, string subject, string text, string pdf = "", bool insertsend = true)
        {
            if (_mailconf == null)
            {
                _mailconf = CryptFactory.GetCryptDataFile("mail.dat");
            }

            // Newlines become {nl} so GetSignatur can turn them into <br> for the HTML part and
            // back into newlines for the plain part.
            text = text.Replace(Environment.NewLine, "{nl}");
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress("Max Muster", "info@beispiel.example"));
            message.To.Add(MailboxAddress.Parse(to));
            message.Subject = subject;

            var builder = new BodyBuilder();
            // The message carries both a plain and an HTML alternative, each with the signature
            // appended by GetSignatur.
            builder.TextBody = GetSignatur(text.RemoveHtml(), false);
            builder.HtmlBody = GetSignatur(text, true);
            // An empty pdf string means no attachment; a non-empty path is loaded from disk by
            // BodyBuilder.
            if (pdf != "")
            {
                builder.Attachments.Add(pdf);
            }
            message.Body = builder.ToMessageBody();

            using (var client = new SmtpClient())
            {
                client.Connect(_mailconf["SmtpHost"], Int32.Parse(_mailconf["SmtpPort"]), SecureSocketOptions.Auto);
                client.Authenticate(_mailconf["SmtpUser"], _mailconf["SmtpPass"]);
                client.Send(message);
                client.Disconnect(true);
            }

            if (insertsend)
            {
                using (var client = new ImapClient())
                {
                    client.Connect(_mailconf["ImapHost"], Int32.Parse(_mailconf["ImapPort"]), SecureSocketOptions.Auto);
                    client.Authenticate(_mailconf["ImapUser"], _mailconf["ImapPass"]);
                    
                    var sent = client.GetFolder("Sent");
                    sent.Open(FolderAccess.ReadWrite);
                    // The copy is stored already marked as read; Expunge then removes any messages
                    // in "Sent" flagged as deleted.
                    sent.Append(message, MessageFlags.Seen);
                    sent.Expunge();

                    client.Disconnect(true);
                }
            }
        }
        /// <summary>
        /// Opens a separate connection, returns the HTML body of the Inbox message with the given
        /// UID, and disconnects.
        /// </summary>
        public static string GetMail(uint oid)
        {
            if (_mailconf == null)
            {
                _mailconf = CryptFactory.GetCryptDataFile("mail.dat");
            }

            UniqueId uid = new UniqueId(oid);
            using (var client = new ImapClient())
            {
                client.Connect(_mailconf["ImapHost"], Int32.Parse(_mailconf["ImapPort"]), SecureSocketOptions.Auto);
                client.Authenticate(_mailconf["ImapUser"], _mailconf["ImapPass"]);

                client.Inbox.Open(FolderAccess.ReadWrite);
                string text = client.Inbox.GetMessage(new UniqueId(oid)).HtmlBody;

                client.Disconnect(true);
                return text;
            }
        }
        /// <summary>
        /// Mail kopieen mit neuem Subject
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="subject"></param>
        public static void CopyMail(uint oid, string subject)
        {
            // Fetches the message, changes its subject and appends it back to the Inbox with no
            // flags. The result is a second, unread message beside the original, which is left
            // unchanged.
            if (_mailconf == null)
            {
                _mailconf = CryptFactory.GetCryptDataFile("mail.dat");
            }

            UniqueId uid = new UniqueId(oid);
            using (var client = new ImapClient())
            {
                client.Connect(_mailconf["ImapHost"], Int32.Parse(_mailconf["ImapPort"]), SecureSocketOptions.Auto);
                client.Authenticate(_mailconf["ImapUser"], _mailconf["ImapPass"]);

                client.Inbox.Open(FolderAccess.ReadWrite);
                var msg = client.Inbox.GetMessage(new UniqueId(oid));
                msg.Subject = subject;
                client.Inbox.Append(msg, MessageFlags.None);
                client.Inbox.Expunge();

                client.Disconnect(true);
            }
        }

        /// <summary>
        /// Bestell-Mail ins Archive ziehen
        /// </summary>
        /// <param name="oid"></param>
        public static void MoveMail(uint oid)
        {
            if (_mailconf == null)
            {
                _mailconf = CryptFactory.GetCryptDataFile("mail.dat");
            }

            UniqueId uid = new UniqueId(oid);
            using (var client = new ImapClient())
            {
                client.Connect(_mailconf["ImapHost"], Int32.Parse(_mailconf["ImapPort"]), SecureSocketOptions.Auto);
                client.Authenticate(_mailconf["ImapUser"], _mailconf["ImapPass"]);

                client.Inbox.Open(FolderAccess.ReadWrite);
                client.Inbox.SetFlags(uid, MessageFlags.Seen, true);

                IMailFolder folder = client.GetFolder("Archiv").GetSubfolder("Bestellungen");
                if (folder != null)
                {
                    client.Inbox.MoveTo(uid, folder);
                }

                client.Disconnect(true);
            }
        }
        /// <summary>
        /// With isHtml, the text is wrapped in a UTF-8 HTML document, {nl} becomes &lt;br&gt;, and
        /// the signature is appended in markup. Otherwise the plain signature is appended with {nl}
        /// markers and every {nl} is turned into a newline at the end.
        /// </summary>
        public static string GetSignatur(string text, bool isHtml)
        {
            string signatur = "";
            if (isHtml)
            {
                signatur =
                    "<html><head><meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\"></head><body text=\"#000000\" bgcolor=\"#FFFFFF\">";
                signatur += text.Replace("{nl}", "<br>");
                signatur += "<br><br>Freundliche Grüsse<br><br><b>Max Muster</b><br>";
                signatur += "<font size=\"-2\">Eidg. dipl. Informatiker</font><br>Geschäftsführer<br><br>";
                signatur += "<b><font color=\"black\">Beispiel AG</font></b><br>";
                signatur += "Musterstrasse 1<br>CH-0000 Musterort<br>Telefon +41 00 000 00 00<br>";
                signatur += "<a href=\"mailto:info@beispiel.example\">info@beispiel.example</a><br>";
                signatur += "<a href=\"http://www.beispiel.example\">www.beispiel.example</a><br><br>";
                signatur += "<i>Unsere Software macht Ihr Unternehmen effizienter</i><br>";
                signatur += "</body></html>";
            }
            else
            {
                signatur = text;
                signatur += "{nl}{nl}Freundliche Grüsse{nl}{nl}Max Muster{nl}Eidg. dipl. Informatiker{nl}Geschäftsführer{nl}{nl}Beispiel AG{nl}" +
                    "Musterstrasse 1{nl}CH-0000 Musterort{nl}Telefon +41 00 000 00 00{nl}info@beispiel.example{nl}www.beispiel.example{nl}{nl}Unsere Software macht Ihr Unternehmen effizienter";
                signatur = signatur.Replace("{nl}", Environment.NewLine);
            }
            return signatur;
        }
        /// <summary>
        /// Handles one lead mail: reads the contact block, answers it with the template text,
        /// leaves a marked copy in the Inbox and archives the original. The three steps run in this
        /// order, so a failed send stops before the mail is copied or moved.
        /// </summary>
        public static void WerbungEmail(uint uid, string mail)
        {
            // Only the text between "Kontaktadresse:" and "Newsletter:" is searched for the
            // address and name.
            string[] lines = StringFactory.GetTextBetween("Kontaktadresse:", "Newsletter:", mail).GetLinesFromText();
            string email = lines.GetEmailFromText();
            string anrede = "";
            string lastname = "";
            string firstname = "";
            lines.GetFamilyNameFromText(out anrede, out lastname, out firstname);

            // The reply template comes from the data file next to the executable, under the key
            // "WerbungEmailtext"; a missing key throws.
            Dictionary<string, string> lang = FileFactory.GetDataFile(Application.StartupPath + @"\ProduktTextePreise.txt");

            string text = lang["WerbungEmailtext"]
                .Replace("{nl}", Environment.NewLine)
                .Replace("{AnredeKontakt}", AdressFactory.GetAnrede(anrede, lastname, firstname, "DE"));
            SendSmtpMail(email, "Beispiel Offerten Rechnungen Software", text);
            CopyMail(uid, "Werbung verarbeitet");
            MoveMail(uid);
        }
        /// <summary>
        /// Cleans six fixed folders. In each folder it first deletes old invoice-type mails, then
        /// strips attachments from older ones, and shows the combined count of deleted and
        /// rewritten messages.
        /// </summary>
        public static void RemoveAttacementsMails()
        {
            if (_mailconf == null)
            {
                _mailconf = CryptFactory.GetCryptDataFile("mail.dat");
            }

            using (var client = new ImapClient())
            {
                client.Connect(_mailconf["ImapHost"], Int32.Parse(_mailconf["ImapPort"]), SecureSocketOptions.Auto);
                client.Authenticate(_mailconf["ImapUser"], _mailconf["ImapPass"]);

                int counter = 0;

                List<IMailFolder> folders = new List<IMailFolder>();
                folders.Add(client.GetFolder("Sent"));
                folders.Add(client.GetFolder("Archiv"));
                folders.Add(client.GetFolder("Archiv").GetSubfolder("Bestellungen"));
                folders.Add(client.GetFolder("Archiv").GetSubfolder("Referenz"));
                folders.Add(client.GetFolder("Archiv").GetSubfolder("Kontakte"));
                folders.Add(client.GetFolder("Archiv").GetSubfolder("Lizenzen"));

                foreach (var folder in folders)
                {
                    counter += RemoveFakturierungFromFolder(folder);
                    counter += RemoveAttacementsFromFolder(folder);
                }

                client.Disconnect(true);

                PrimeMsgBox.Show($"Es wurden {counter} Attachments entfernt.", 
                    "Attachments", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// For messages older than two years that have any body part besides plain or html, it
        /// rebuilds the message from its plain and html parts only. It processes oldest first and
        /// stops after 200 rewrites per folder.
        /// </summary>
        public static int RemoveAttacementsFromFolder(IMailFolder folder)
        {
            folder.Open(FolderAccess.ReadWrite);

            var uids = folder.Search(SearchQuery.NotDeleted);
            MessageSummaryItems MessageInfos = (
                MessageSummaryItems.BodyStructure
                | MessageSummaryItems.Envelope
                | MessageSummaryItems.UniqueId);
            int counter = 0;
            DateTime startDate = DateTime.Now.AddYears(-2);
            // Only envelope, structure and UID are fetched first, so full messages are downloaded
            // only for candidates.
            foreach (var message in folder.Fetch(uids, MessageInfos)
                .OrderBy(o => o.Date.DateTime))
            {
                if (message.Envelope.Date.HasValue)
                {
                    //Zeitfilter
                    if (message.Envelope.Date.Value.DateTime < startDate)
                    {
                        //nur mit Attachments verarbeiten
                        if (message.BodyParts.Any(x => x.ContentType.MediaSubtype.ToLower() != "plain" &&
                                                       x.ContentType.MediaSubtype.ToLower() != "html"))
                        {
                            MimeMessage mime = folder.GetMessage(message.UniqueId);
                            List<MimeEntity> text = new List<MimeEntity>();
                            List<MimeEntity> html = new List<MimeEntity>();
                            foreach (var bodyPart in mime.BodyParts)
                            {
                                string mimetype = bodyPart.ContentType?.MediaSubtype.ToLower();
                                if (mimetype == "html")
                                {
                                    html.Add(bodyPart);
                                }
                                else if (mimetype == "plain")
                                {
                                    text.Add(bodyPart);
                                }
                                else
                                {
                                    // Parts other than plain and html are dropped from the rebuilt
                                    // message; each one is only written to the console.
                                    Console.WriteLine(folder.Name + " | " +
                                                      message.Envelope.Date + " | " +
                                                      message.Envelope.Subject + " | " +
                                                      mimetype);
                                }
                            }

                            // The new body is multipart/mixed holding one multipart/alternative
                            // with text parts first, then HTML parts.
                            var body = new Multipart("mixed");
                            var alternative = new MultipartAlternative();
                            foreach (var t in text)
                            {
                                alternative.Add(t);
                            }
                            foreach (var h in html)
                            {
                                alternative.Add(h);
                            }
                            body.Add(alternative);
                            mime.Body = body;

                            // The slimmed copy keeps the original date. Then the original is
                            // flagged deleted and expunged, so each rewrite replaces exactly one
                            // message.
                            folder.Append(mime, MessageFlags.Seen, mime.Date);
                            folder.AddFlags(message.UniqueId, MessageFlags.Deleted, true);
                            folder.Expunge();

                            counter++;
                            if (counter >= 200) break;
                        }
                    }
                }
            }
            return counter;
        }
        /// <summary>
        /// Deletes mails older than four months that the program itself sent, when their subject
        /// starts with one of six invoice, quote, reminder or receipt prefixes. Oldest first, with
        /// no per-folder limit.
        /// </summary>
        public static int RemoveFakturierungFromFolder(IMailFolder folder)
        {
            folder.Open(FolderAccess.ReadWrite);

            var uids = folder.Search(SearchQuery.NotDeleted);
            MessageSummaryItems MessageInfos = (
                MessageSummaryItems.Envelope
                | MessageSummaryItems.UniqueId);
            int counter = 0;
            DateTime startDate = DateTime.Now.AddMonths(-4);
            foreach (var message in folder.Fetch(uids, MessageInfos)
                .OrderBy(o => o.Date.DateTime))
            {
                if (message.Envelope.Date.HasValue)
                {
                    //Zeitfilter
                    if (message.Envelope.Date.Value.DateTime < startDate)
                    {
                        // Split on commas this gives six prefixes, such as "Rechnung Nr." and
                        // "Quittung Nr."; StartsWith is case-sensitive.
                        var filter = "Rechnung Nr.,Offerte Nr.,Zahlungserinnerung der Rechnung Nr.,Mahnung der Rechnung Nr.,3. Mahnung der Rechnung Nr.,Quittung Nr.";
                        var filters = filter.Split(',');
                        if (message.Envelope.From.Mailboxes.First().Address == "info@beispiel.example" &&
                            filters.Any(m => message.Envelope.Subject.StartsWith(m)))
                        {
                            // Each match is expunged at once, so the deleted message is removed
                            // before the next one is checked.
                            folder.AddFlags(message.UniqueId, MessageFlags.Deleted, true);
                            folder.Expunge();
                            counter++;
                        }
                    }
                }
            }
            return counter;
        }
    }
}
