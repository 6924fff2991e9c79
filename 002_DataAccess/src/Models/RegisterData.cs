/*
 * A company entry of the commercial register publications (PrimeMarketingModel), read by ShabFactory and CsvFactory.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("RegisterData")]
    public class RegisterData : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        public DateTime Datum { get; set; }
        public string Publikation { get; set; }
        public string Meldungsnr { get; set; }
        public string CHNR { get; set; }
        public string Kanton { get; set; }
        public string Firma { get; set; }
        public string FirmaCo { get; set; }
        public string Rechtsform { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Name { get; set; }
        public string Adresse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }
        [MaxLength(4000)]
        public string Zweck { get; set; }
    }
}
