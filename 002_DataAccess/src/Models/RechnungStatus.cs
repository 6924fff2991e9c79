/*
 * Lookup row whose Code Rechnung.Faellig checks against eight fixed values, while RechnungStatusD
 * shows its Status. IX_Code is non-unique, so the database allows duplicate codes.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("RechnungStatus")]
    public class RechnungStatus : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        [Index("IX_Code")]
        public int Code { get; set; }
        public string Status { get; set; }
        public string Beschreibung { get; set; }
    }
}
