/*
 * Article for the article list and the article selection list; Name is shown and OID is the
 * value.
 */
using System;

namespace DataAccess.DTO
{
    public class ArtikelDTO
    {
        public Guid OID { get; set; }
        public string ArtikelNr { get; set; }
        public string Name { get; set; }
        public decimal Menge { get; set; }
        public decimal Preis { get; set; }
        public string Kategorie { get; set; }
        public decimal Lagerbestand { get; set; }
    }
}
