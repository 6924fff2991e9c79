/*
 * Unit for combo boxes and the article import; Name is shown and OID is the value.
 */
using System;

namespace DataAccess.DTO
{
    public class EinheitDTO
    {
        public Guid OID { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
    }
}
