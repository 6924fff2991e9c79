/*
 * One row of the article list when it is built from the articles already loaded.
 */
using System;

namespace DataAccess.DTO
{
    public class ArtikelListDTO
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
