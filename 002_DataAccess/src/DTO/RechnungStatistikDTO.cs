/*
 * Invoice figures for the revenue statistics. RechnungStatus holds the status code. OffenerBetrag
 * is worked out here as Rechnung.OffenerBetrag does, and Kontakt, the customer text the statistic
 * per customer groups on, joins Firma and Name, so the query reads only stored fields.
 */
using System;

namespace DataAccess.DTO
{
    public class RechnungStatistikDTO
    {
        public Guid OID { get; set; }
        public DateTime Datum { get; set; }
        public DateTime Valuta { get; set; }
        public int? RechnungStatus { get; set; }
        public decimal Betrag { get; set; }
        public decimal ErhalteneZahlungen { get; set; }
        public decimal Skonto { get; set; }
        public decimal Rabatt { get; set; }
        public decimal Bauabzug { get; set; }
        public string Firma { get; set; }
        public string Name { get; set; }

        public decimal OffenerBetrag { get { return Betrag - Math.Abs(ErhalteneZahlungen); } }

        public string Kontakt { get { return (Firma + "; " + Name).Trim(); } }
    }
}
