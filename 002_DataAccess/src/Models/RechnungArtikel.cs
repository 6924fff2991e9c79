/*
 * Maps one line item of a Rechnung in RechnungArtikels, with the same columns and rules as
 * OffertArtikel except that the required parent key is Rechnung_OID. Einheit, Waehrung and Mwst
 * are required links and Artikel is optional. LagerGebucht is a stored flag that nothing here
 * sets.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("RechnungArtikels")]
    public class RechnungArtikel : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        [MaxLength(200)]
        public string ArtikelNr { get; set; }

        [MaxLength(4000)]
        public string Text { get; set; }

        [DecimalPrecision(15, 4)]
        public decimal Menge { get; set; }

        public Guid Einheit_OID { get; set; }
        [ForeignKey("Einheit_OID")]
        public virtual Einheit Einheit { get; set; }

        [DecimalPrecision(15, 4)]
        public Decimal Preis { get; set; }

        [DecimalPrecision(15, 4)]
        public Decimal EinkauftsPreis { get; set; }

        [DecimalPrecision(15, 4)]
        public Decimal Rabatt { get; set; }

        /// <summary>
        /// Appends "%" to an unformatted Rabatt.ToString(), so the culture's separator and any
        /// trailing zeros show; for example, 5.50m gives "5.50%". The setter throws away its input.
        /// </summary>
        [NotMapped]
        public string RabattD
        {
            get
            {

                return Rabatt.ToString() + "%";
            }
            set
            {

            }
        }

        /// <summary>
        /// The index is non-unique, so two items may share a Sort value.
        /// </summary>
        [Index("IX_Sort")]
        public int Sort { get; set; }
        public bool Gruppe { get; set; }
        public bool LagerGebucht { get; set; }

        public Guid Waehrung_OID { get; set; }
        [ForeignKey("Waehrung_OID")]
        public virtual Waehrung Waehrung { get; set; }

        public Guid Mwst_OID { get; set; }
        [ForeignKey("Mwst_OID")]
        public virtual Mwst Mwst { get; set; }

        /// <summary>
        /// Non-nullable, so every item must belong to a Rechnung.
        /// </summary>
        public Guid Rechnung_OID { get; set; }

        [ForeignKey("Rechnung_OID")]
        public virtual Rechnung Rechnung { get; set; }

        public Guid? Artikel_OID { get; set; }
        [ForeignKey("Artikel_OID")]
        public virtual Artikel Artikel { get; set; }
    }
}
