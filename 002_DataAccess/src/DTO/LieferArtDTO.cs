/*
 * LieferArt row for selection lists; Name is shown and OID is the value.
 */
using System;

namespace DataAccess.DTO
{
    public class LieferArtDTO
    {
        public Guid OID { get; set; }
        public int Code { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
    }
}
