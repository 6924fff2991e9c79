/*
 * One row of the quote list. OffertenStatusD, KundenNr, Firma and Name are filled by MappingDTO
 * from the linked status and contact; KundenNr stays empty while a quote has no contact (a new
 * quote is stored before its recipient is chosen).
 */
using System;

namespace DataAccess.DTO
{
    public class OfferteDTO
    {
        public Guid OID { get; set; }
        public long OffertenNr { get; set; }
        public decimal Version { get; set; }
        public DateTime Datum { get; set; }
        public string OffertenStatusD { get; set; }
        public decimal Betrag { get; set; }
        public string Waehrung { get; set; }
        public long? KundenNr { get; set; }
        public string Firma { get; set; }
        public string Name { get; set; }
        public string UnsereReferenz { get; set; }
        public string Objekt { get; set; }
    }
}
