/*
 * Contact for selection lists and the cloud administration; Display is shown and OID is the
 * value. Display, Firma and Zusatz are filled by MappingDTO from the contact's fields.
 */
using System;

namespace DataAccess.DTO
{
    public class KontaktSmallDTO
    {
        public Guid OID { get; set; }
        public string Display { get; set; }
        public long KundenNr { get; set; }
        public string Firma { get; set; }
        public string Zusatz { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
