/*
 * One row of the open items list, filled like RechnungDTO. OffenerBetrag and FaelligerBetrag are
 * worked out here from the stored amounts, Frist and the status code by the same rules as
 * Rechnung.OffenerBetrag and Rechnung.FaelligerBetrag, so the query reads only stored fields.
 */
using System;

namespace DataAccess.DTO
{
    public class RechnungOffenePostenDTO
    {
        public Guid OID { get; set; }
        public long RechnungsNr { get; set; }
        public DateTime Datum { get; set; }
        public int? RechnungStatus { get; set; }
        public string RechnungStatusD { get; set; }
        public string LieferStatusD { get; set; }
        public decimal Betrag { get; set; }
        public decimal ErhalteneZahlungen { get; set; }
        public string Waehrung { get; set; }
        public DateTime Frist { get; set; }
        // Null while the invoice has no recipient: RechnungenForm stores a blank invoice at once.
        public long? KundenNr { get; set; }
        public string Firma { get; set; }
        public string Name { get; set; }

        public decimal OffenerBetrag { get { return Betrag - Math.Abs(ErhalteneZahlungen); } }

        public decimal FaelligerBetrag
        {
            get
            {
                if (Frist.Year != 1900 && Frist < DateTime.Now &&
                    (RechnungStatus == 100 ||
                     RechnungStatus == 400 ||
                     RechnungStatus == 500 ||
                     RechnungStatus == 600 ||
                     RechnungStatus == 700 ||
                     RechnungStatus == 800 ||
                     RechnungStatus == 1000 ||
                     RechnungStatus == 1100))
                {
                    return OffenerBetrag;
                }
                return 0;
            }
        }
    }
}
