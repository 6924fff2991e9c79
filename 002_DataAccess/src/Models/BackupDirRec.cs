/*
 * Backup: a folder saved with its subfolders into the Verzeichnis it points at.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("BackupDirRecs")]
    public class BackupDirRec : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        public string FromDir { get; set; }
        public Guid Verzeichnis_OID { get; set; }
    }
}
