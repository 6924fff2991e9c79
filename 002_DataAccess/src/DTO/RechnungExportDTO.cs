/*
 * One invoice as exported to CSV (RechnungsMap names the columns), with the status, delivery and
 * payment texts and the contact's address filled by MappingDTO.
 */
using System;

namespace DataAccess.DTO
{
    public class RechnungExportDTO
    {
        public long RechnungsNr { get; set; }
        public DateTime Datum { get; set; }
        public DateTime Valuta { get; set; }
        public string RechnungStatusD { get; set; }
        public string ZahlungsArtD { get; set; }
        public string LieferStatusD { get; set; }
        public decimal Betrag { get; set; }
        public string Waehrung { get; set; }
        public long KundenNr { get; set; }
        public string Firmenname { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Name { get; set; }
        public string Adresse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }
        public string Objekt { get; set; }
        public string IhreReferenz { get; set; }
        public string UnsereReferenz { get; set; }
        public string LieferArtD { get; set; }
        public string PaketNr { get; set; }
        public string Notiz { get; set; }
    }
}
