/*
 * Maps a row of AboRechnungen that points to an optional Kontakt and an optional Rechnung.
 * StartDatum is required, EndDatum, ExecDatum and NextDatum are nullable, and RepeatType is free
 * text of up to 100 characters. Two unmapped strings read through the links for display, and they
 * fall back to an empty string when a link is null.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("AboRechnungen")]
    public class AboRechnung : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        public DateTime StartDatum { get; set; }
        public DateTime? EndDatum { get; set; }
        public DateTime? ExecDatum { get; set; }
        public DateTime? NextDatum { get; set; }

        [MaxLength(300)]
        public string Name { get; set; }

        [MaxLength(100)]
        public string RepeatType { get; set; }

        /// <summary>
        /// Joins Firmenname, "; " and the person's names before trimming, so a null Firmenname
        /// leaves a leading "; ": Vorname "A" and Name "B" give "; A B".
        /// </summary>
        [NotMapped]
        public string Empfänger
        {
            get
            {
                if (Kontakt != null)
                {
                    return (Kontakt.Firmenname + "; " + Kontakt.Vorname + " " + Kontakt.Name).Trim();
                }
                return "";
            }
            set
            {

            }
        }


        /// <summary>
        /// Passes on Rechnung.Display, for example "Nr 42; Betrag 150.50", or returns an empty
        /// string when there is no Rechnung.
        /// </summary>
        [NotMapped]
        public string RechnungDisplay
        {
            get
            {
                if (Rechnung != null)
                {
                    return Rechnung.Display;
                }
                return "";
            }
            set
            {

            }
        }

        public Guid? Kontakt_OID { get; set; }
        [ForeignKey("Kontakt_OID")]
        public virtual Kontakt Kontakt { get; set; }

        public Guid? Rechnung_OID { get; set; }
        [ForeignKey("Rechnung_OID")]
        public virtual Rechnung Rechnung { get; set; }
    }
}
