/*
 * Invoice for selection lists; Display is shown and OID is the value. Display, Status, Firma and
 * Name are filled by MappingDTO.
 */
using System;

namespace DataAccess.DTO
{
    public class RechnungSmallDTO
    {
        public Guid OID { get; set; }
        public string Display { get; set; }
        public string Status { get; set; }
        public string Firma { get; set; }
        public string Name { get; set; }
    }
}
