/*
 * Lookup row linked from Rechnung.ZahlungsArt_OID, whose Name Rechnung.ZahlungsArtD shows. Code
 * has a non-unique IX_Code index, so duplicates are accepted.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("ZahlungsArt")]
    public class ZahlungsArt : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        [Index("IX_Code")]
        public int Code { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
    }
}
