/*
 * Backup: a folder pair, FromDir is saved into ToDir; the other backup tables point here.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("Verzeichnisse")]
    public class Verzeichnis : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        public string FromDir { get; set; }
        public string ToDir { get; set; }
    }
}
