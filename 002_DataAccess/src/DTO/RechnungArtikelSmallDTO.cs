/*
 * Invoice line for the revenue statistic per article name and the cloud licence check.
 * RechnungOID is flattened from Rechnung.OID. Text gives the article name; Mwst and the amounts
 * are what RechnungArtikelRepository.CalcBetragInklMwst reads once the line is mapped back to a
 * RechnungArtikel.
 */
using System;
using DataAccess.Models;

namespace DataAccess.DTO
{
    public class RechnungArtikelSmallDTO
    {
        public Guid RechnungOID { get; set; }
        public string Text { get; set; }
        public decimal Menge { get; set; }
        public decimal Preis { get; set; }
        public decimal Rabatt { get; set; }
        public bool Gruppe { get; set; }
        public Mwst Mwst { get; set; }
    }
}
