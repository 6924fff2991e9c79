/*
 * Lookup row linked from Rechnung.LieferArt_OID. Unlike the status tables it has a Name, which
 * Rechnung.LieferArtD shows, and IX_Code is a non-unique index.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("LieferArt")]
    public class LieferArt : BaseEntity, IEntity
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
