/*
 * One row of the invoice list. RechnungStatus holds the status code and RechnungStatusD its text;
 * these, LieferStatusD, KundenNr, Firma and Name are filled by MappingDTO from the linked rows.
 */
using System;

namespace DataAccess.DTO
{
    public class RechnungDTO
    {
        public Guid OID { get; set; }
        public long RechnungsNr { get; set; }
        public DateTime Datum { get; set; }
        public int? RechnungStatus { get; set; }
        public string RechnungStatusD { get; set; }
        public string LieferStatusD { get; set; }
        public decimal Betrag { get; set; }
        public string Waehrung { get; set; }
        public DateTime Frist { get; set; }
        // Null while the invoice has no recipient: RechnungenForm stores a blank invoice at once.
        public long? KundenNr { get; set; }
        public string Firma { get; set; }
        public string Name { get; set; }
        public string UnsereReferenz { get; set; }
        public string Objekt { get; set; }
    }
}
