/*
 * Employee for selection lists; OID is the value.
 */
using System;

namespace DataAccess.DTO
{
    public class MitarbeiterSmallDTO
    {
        public Guid OID { get; set; }
        public string Vorname { get; set; }
        public string Name { get; set; }
    }
}
