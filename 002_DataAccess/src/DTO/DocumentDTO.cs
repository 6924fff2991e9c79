/*
 * One row of the document list.
 */
using System;

namespace DataAccess.DTO
{
    public class DocumentDTO
    {
        public Guid OID { get; set; }
        public DateTime Datum { get; set; }
        public string Typ { get; set; }
        public string Name { get; set; }
        public long Nummer { get; set; }
        public string Version { get; set; }
        public string UserModified { get; set; }
    }
}
