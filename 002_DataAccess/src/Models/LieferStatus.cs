/*
 * Lookup row linked from Rechnung.LieferStatus_OID, whose Status text Rechnung.LieferStatusD
 * shows. The IX_Code index is not unique, so codes may repeat.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("LieferStatus")]
    public class LieferStatus : BaseEntity, IEntity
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
