/*
 * Backup: a file mask such as *.pdf whose files are saved into the Verzeichnis it points at.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("BackupFileMasks")]
    public class BackupFileMask : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        public string FromFileMask { get; set; }
        public Guid Verzeichnis_OID { get; set; }
    }
}
