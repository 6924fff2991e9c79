/*
 * One quote as exported to CSV (OfferteMap names the columns), with the status text and the
 * contact's address filled by MappingDTO.
 */
using System;

namespace DataAccess.DTO
{
    public class OfferteExportDTO
    {
        public long OffertenNr { get; set; }
        public decimal Version { get; set; }
        public DateTime Datum { get; set; }
        public string OffertenStatusD { get; set; }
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
        public string LieferDatum { get; set; }
        public int Wahrscheinlichkeit { get; set; }
        public string Notiz { get; set; }
    }
}
