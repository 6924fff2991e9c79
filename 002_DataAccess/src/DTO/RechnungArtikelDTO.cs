/*
 * Invoice line for the revenue statistic per article category. RechnungOID is flattened from
 * Rechnung.OID. Artikel gives the category; Mwst and the amounts are what
 * RechnungArtikelRepository.CalcBetragInklMwst reads once the line is mapped back to a
 * RechnungArtikel.
 */
using System;
using DataAccess.Models;

namespace DataAccess.DTO
{
    public class RechnungArtikelDTO
    {
        public Guid RechnungOID { get; set; }
        public decimal Menge { get; set; }
        public decimal Preis { get; set; }
        public decimal Rabatt { get; set; }
        public bool Gruppe { get; set; }
        public Mwst Mwst { get; set; }
        public Artikel Artikel { get; set; }
    }
}
