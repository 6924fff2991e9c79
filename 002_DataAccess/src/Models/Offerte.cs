/*
 * Maps one row of the Offerten table: quote number, date, Betrag, texts, discount figures and
 * signature fields, plus optional links to an OffertenStatus and a Kontakt. Unmapped read-only
 * properties read display values through those two links. Each one returns an empty string or 0
 * when its link is null. None of them is stored, and their setters throw away whatever is
 * assigned.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("Offerten")]
    public class Offerte : BaseEntity, IEntity
    {
        /// <summary>
        /// The database generates OID on insert, so a new Offerte has no key until it is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        public Int64 OffertenNr { get; set; }
        public string Titel { get; set; }
        public DateTime Datum { get; set; }

        [DecimalPrecision(28, 2)]
        public decimal Betrag { get; set; }
        public string Waehrung { get; set; }
        /// <summary>
        /// Reads Status from the linked OffertenStatus. When OffertenStatus is null, whether it was
        /// never set or was not loaded, the result is an empty string.
        /// </summary>
        [NotMapped]
        public string OffertenStatusD
        {
            get
            {
                if (OffertenStatus != null)
                {
                    return OffertenStatus.Status;

                }

                return "";
            }
            set
            {

            }
        }

        [DecimalPrecision(5, 1)]
        public decimal Version { get; set; }
        public string Ort { get; set; }

        /// <summary>
        /// Returns the linked Kontakt's KundenNr, or 0 when Kontakt is null, so a missing contact
        /// cannot be told apart from a contact whose number is 0.
        /// </summary>
        [NotMapped]
        public Int64 KundenNr
        {
            get
            {
                if (Kontakt != null)
                {
                    return Kontakt.KundenNr;
                }

                return 0;
            }
            set
            {

            }
        }

        [NotMapped]
        public string Firma
        {
            get
            {
                if (Kontakt != null)
                {
                    return Kontakt.Firmenname;
                }

                return "";
            }
            set
            {

            }
        }

        /// <summary>
        /// Joins Vorname and Name with a space and then trims. C# treats a null part as empty, so
        /// Vorname null with Name "B" gives "B", and both null give an empty string.
        /// </summary>
        [NotMapped]
        public string Name
        {
            get
            {
                if (Kontakt != null)
                {
                    return (Kontakt.Vorname + " " + Kontakt.Name).Trim();
                }

                return "";
            }
            set
            {

            }
        }

        public string AbsenderName { get; set; }
        public string AbsenderFunktion { get; set; }
        public string AbsenderUnterschrift { get; set; }
        public string UnsereReferenz { get; set; }
        public string IhreReferenz { get; set; }
        public string LieferDatum { get; set; }
        public string Bestellvorgang { get; set; }
        /// <summary>
        /// Stored as a plain int; nothing here limits its range.
        /// </summary>
        public int Wahrscheinlichkeit { get; set; }


        [DecimalPrecision(28, 1)]
        public decimal Skonto { get; set; }
        public string SkontoText { get; set; }

        [DecimalPrecision(28, 6)]
        public decimal Rabatt { get; set; }
        public string RabattText { get; set; }

        [DecimalPrecision(28, 6)]
        public decimal Bauabzug { get; set; }
        public string BauabzugText { get; set; }
        public bool KeinPreisMenge { get; set; }
        public bool Devi { get; set; }
        public string Unterschrift1Name { get; set; }
        public string Unterschrift1Funktion { get; set; }
        public string Unterschrift2Name { get; set; }
        public string Unterschrift2Funktion { get; set; }

        /// <summary>
        /// The column is ntext, yet MaxLength(4000) still applies during Entity Framework
        /// validation, so a longer text fails on save. The same holds for the other ntext fields
        /// below.
        /// </summary>
        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string Zahlungsbedingungen { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string EinleitungsText { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string AbschlussText { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string AufBestEinleitungsText { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string AufBestAbschlussText { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string Notiz { get; set; }
        public string ExterneNotiz { get; set; }

        public string Objekt { get; set; }
        public string Sprache { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string UserField6 { get; set; }
        public string UserField7 { get; set; }
        public string UserField8 { get; set; }


        /// <summary>
        /// Nullable foreign key, so an Offerte may exist without a status; OffertenStatusD then
        /// returns an empty string.
        /// </summary>
        public Guid? OffertenStatus_OID { get; set; }
        [ForeignKey("OffertenStatus_OID")]
        public virtual OffertenStatus OffertenStatus { get; set; }

        /// <summary>
        /// Nullable, so the Kontakt link is optional. KundenNr, Firma and Name all read through it.
        /// </summary>
        public Guid? Kontakt_OID { get; set; }
        [ForeignKey("Kontakt_OID")]
        public virtual Kontakt Kontakt { get; set; }
    }
}
