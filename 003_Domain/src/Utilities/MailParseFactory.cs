/*
 * Works through the order mails of the company mailbox (menu Datei > MailParse). MailFactory reads
 * the inbox by IMAP: an order ("Rechnungsbestellung", "Wartungsbestellung", "Lizenzverlängerung")
 * becomes a contact and an invoice through RechnungRepository.ParseEmail, a lead becomes an
 * advertising mail through MailFactory.WerbungEmail. Both then file the mail away. The class lives
 * in Domain because the invoice code does.
 */
using Core.Utilities;
using DataAccess.DAL;
using Domain.Domains;

namespace Domain.Utilities
{
    public static class MailParseFactory
    {
        public static void ParsePrimeMail()
        {
            var mails = MailFactory.GetBestellungMails();
            var rechnungen = new RechnungRepository(new UnitOfWork());
            foreach (var mail in mails)
            {
                if (mail.Value.Typ == MailFactory.MailTyp.Bestellung)
                {
                    rechnungen.ParseEmail(mail.Key, mail.Value.Html);
                }
                if (mail.Value.Typ == MailFactory.MailTyp.Werbung)
                {
                    MailFactory.WerbungEmail(mail.Key, mail.Value.Html);
                }
            }
        }
    }
}
