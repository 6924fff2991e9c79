/*
 * One row of the credit note list. RechnungNr is filled by MappingDTO from the linked invoice.
 */
using System;

namespace DataAccess.DTO
{
    public class BuchungDTO
    {
        public Guid OID { get; set; }
        public DateTime Datum { get; set; }
        public long RechnungNr { get; set; }
        public decimal Betrag { get; set; }
        public string Referenznummer { get; set; }
    }
}
