/*
 * One row of the contact list (and of the employee list, which maps the same-named fields of
 * Mitarbeiter). LieferantD is worked out here from Lieferant as Kontakt.LieferantD does, so the
 * query reads only the stored flag.
 */
using System;

namespace DataAccess.DTO
{
    public class KontaktListDTO
    {
        public Guid OID { get; set; }
        public long KundenNr { get; set; }
        public string Firmenname { get; set; }
        public string FirmaAdressZusatz { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Name { get; set; }
        public string Adresse { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Telefon { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public bool Lieferant { get; set; }
        public string LieferantD { get { if (Lieferant) return "Ja"; return "Nein"; } }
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
