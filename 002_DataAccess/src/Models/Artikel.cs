/*
 * Maps one row of the Artikels table, with the article's number, texts, supplier fields, stock
 * quantities and its sale and purchase prices. It links through non-nullable Guid keys to an
 * Einheit, a Waehrung and a Mwst. Two unmapped strings, MargePreis and MargeProzent, are worked
 * out from Preis and EinkauftsPreis on every read and are never stored.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("Artikels")]
    public class Artikel : BaseEntity, IEntity
    {
        /// <summary>
        /// The database creates the Guid on insert, so OID stays empty until the entity has been
        /// saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        [MaxLength(200)]
        public string ArtikelNr { get; set; }

        [MaxLength(300)]
        public string Name { get; set; }

        [MaxLength(2000)]
        public string Beschreibung { get; set; }

        [MaxLength(250)]
        public string Lieferant { get; set; }

        [MaxLength(250)]
        public string LieferantArtikelNr { get; set; }

        [DecimalPrecision(15, 4)]
        public decimal Menge { get; set; }

        /// <summary>
        /// NotMapped keeps this out of the table, and the setter throws away any value given to it.
        /// Example: Preis 12.50 and EinkauftsPreis 10 give "2.50" (N2 in the current culture), and
        /// an EinkauftsPreis of 0 gives an empty string.
        /// </summary>
        [NotMapped]
        public string MargePreis
        {
            get
            {
                if (EinkauftsPreis != 0)
                {
                    return (Preis - EinkauftsPreis).ToString("N2");
                }

                return "";
            }

            set
            {

            }
        }

        /// <summary>
        /// The division by EinkauftsPreis only runs after the zero check. Example: Preis 13 and
        /// EinkauftsPreis 9 give 44.44, which N0 rounds to "44%". A sale price below the purchase
        /// price gives a negative percentage.
        /// </summary>
        [NotMapped]
        public string MargeProzent
        {
            get
            {
                if (EinkauftsPreis != 0)
                {
                    return (((Preis - EinkauftsPreis) / EinkauftsPreis) * 100).ToString("N0") + "%";
                }

                return "";
            }

            set
            {

            }
        }

        /// <summary>
        /// The key is non-nullable, so Entity Framework treats Einheit as a required link, and the
        /// same holds for Waehrung and Mwst below.
        /// </summary>
        public Guid Einheit_OID { get; set; }
        [ForeignKey("Einheit_OID")]
        public virtual Einheit Einheit { get; set; }

        [DecimalPrecision(15, 4)]
        public Decimal Preis { get; set; }

        [DecimalPrecision(15, 4)]
        public Decimal EinkauftsPreis { get; set; }

        [MaxLength(250)]
        public string Kategorie { get; set; }

        [DecimalPrecision(15, 4)]
        public decimal Lagerbestand { get; set; }

        [DecimalPrecision(15, 4)]
        public decimal MinimumLagerbestand { get; set; }

        public Guid Waehrung_OID { get; set; }
        [ForeignKey("Waehrung_OID")]
        public virtual Waehrung Waehrung { get; set; }

        public Guid Mwst_OID { get; set; }
        [ForeignKey("Mwst_OID")]
        public virtual Mwst Mwst { get; set; }
    }
}
