/*
 * One contact as exported to and imported from CSV (KontaktMap names the columns). The import maps
 * the stored row back to a Kontakt and updates it by OID, so OID and Lieferant, which the file
 * does not hold, come along to keep that row's key and supplier flag.
 */
using System;

namespace DataAccess.DTO
{
    public class KontaktExportDTO
    {
        public Guid OID { get; set; }
        public long KundenNr { get; set; }
        public string Firmenname { get; set; }
        public string FirmaAdressZusatz { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Name { get; set; }
        public string Abteilung { get; set; }
        public string Co { get; set; }
        public string Adresse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }
        public string Email { get; set; }
        public string Telefon { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string Webseite { get; set; }
        public decimal Rabatt { get; set; }
        public string Notiz { get; set; }
        public bool Lieferant { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string UserField6 { get; set; }
        public string UserField7 { get; set; }
        public string UserField8 { get; set; }
    }
}
