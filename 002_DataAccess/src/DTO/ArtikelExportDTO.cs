/*
 * One article as exported to and imported from CSV (ArtikelMap names the columns). Mwst, Einheit
 * and Waehrung hold the VAT percentage and the unit and currency names. The import maps the stored
 * row back to an Artikel and updates it by OID, so OID, which the file does not hold, comes along.
 */
using System;

namespace DataAccess.DTO
{
    public class ArtikelExportDTO
    {
        public Guid OID { get; set; }
        public string ArtikelNr { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
        public decimal Menge { get; set; }
        public string Einheit { get; set; }
        public decimal Preis { get; set; }
        public string Waehrung { get; set; }
        public decimal Mwst { get; set; }
        public string Kategorie { get; set; }
        public decimal Lagerbestand { get; set; }
        public decimal MinimumLagerbestand { get; set; }
        public decimal EinkauftsPreis { get; set; }
        public string Lieferant { get; set; }
        public string LieferantArtikelNr { get; set; }
    }
}
