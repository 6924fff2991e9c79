/*
 * An employee of the payroll program (PrimeLohnbuchhaltungModel).
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("Mitarbeiter")]
    public class Mitarbeiter : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Adresse { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
    }
}
