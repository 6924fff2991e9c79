/*
 * LieferStatus row for selection lists; Status is shown and OID is the value.
 */
using System;

namespace DataAccess.DTO
{
    public class LieferStatusDTO
    {
        public Guid OID { get; set; }
        public int Code { get; set; }
        public string Status { get; set; }
        public string Beschreibung { get; set; }
    }
}
