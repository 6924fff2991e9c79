/*
 * Maps one row of the Rechnungen table, with optional links to RechnungStatus, LieferStatus,
 * LieferArt, ZahlungsArt and two Kontakt rows. Betrag and ErhalteneZahlungen are stored.
 * OffenerBetrag, Faellig and FaelligerBetrag are computed on every read from those amounts, Frist,
 * the clock and the status Code, and FaelligerBetrag depends on both of the others. The other
 * unmapped properties turn the linked rows into display values that default to an empty string or
 * 0, and every unmapped setter throws away its value.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("Rechnungen")]
    public class Rechnung : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        /// <summary>
        /// Builds text such as "Nr 42; Betrag 150.50" from RechnungsNr and Betrag with default
        /// ToString, so the decimal separator follows the current culture.
        /// AboRechnung.RechnungDisplay returns this text.
        /// </summary>
        [NotMapped]
        public string Display
        {
            get
            {
                return "Nr " + RechnungsNr.ToString() + "; Betrag " + Betrag.ToString();
            }
            set
            {

            }
        }

        public Int64 RechnungsNr { get; set; }
        public string Titel { get; set; }
        public DateTime Datum { get; set; }
        /// <summary>
        /// Frist is stored on its own; nothing in this class derives it from Datum, Valuta or
        /// ZahlungsTage.
        /// </summary>
        public DateTime Valuta { get; set; }
        public int ZahlungsTage { get; set; }
        public DateTime Frist { get; set; }

        /// <summary>
        /// True only when the year of Frist is not 1900, Frist lies before the local DateTime.Now,
        /// and the linked status Code is one of the eight listed. Example: a Frist of yesterday
        /// with Code 400 gives true, while Code 200 gives false. A null RechnungStatus makes every
        /// ?.Code comparison false, so an invoice without a loaded status is never Faellig.
        /// </summary>
        [NotMapped]
        public bool Faellig
        {
            get
            {
                if (Frist.Year != 1900)
                {
                    // The comparison is strict, so a Frist equal to the current moment does not
                    // count. The result can change over time without any change to the data.
                    if (Frist < DateTime.Now)
                    {
                        if(RechnungStatus?.Code == 100 ||
                            RechnungStatus?.Code == 400 ||
                            RechnungStatus?.Code == 500 ||
                            RechnungStatus?.Code == 600 ||
                            RechnungStatus?.Code == 700 ||
                            RechnungStatus?.Code == 800 ||
                            RechnungStatus?.Code == 1000 ||
                            RechnungStatus?.Code == 1100)
                        {
                            return true;
                        }

                        return false;
                    }
                }
                return false;
            }
            set
            {

            }
        }

        [DecimalPrecision(28, 2)]
        public decimal Betrag { get; set; }
        public string Waehrung { get; set; }

        [DecimalPrecision(28, 2)]
        public decimal ErhalteneZahlungen { get; set; }

        [DecimalPrecision(28, 6)]
        public decimal TeilzahlungsAbzug { get; set; }

        /// <summary>
        /// Subtracts the absolute value of ErhalteneZahlungen, so payments count the same whether
        /// they are stored as positive or negative: Betrag 100 with 30 or with -30 gives 70.
        /// Overpayment gives a negative result (100 with 120 gives -20). TeilzahlungsAbzug is not
        /// used.
        /// </summary>
        [NotMapped]
        public decimal OffenerBetrag
        {
            get
            {
                return Betrag - Math.Abs(ErhalteneZahlungen);

            }
            set
            {

            }
        }

        /// <summary>
        /// Equals OffenerBetrag when Faellig is true and 0 otherwise, so it follows both the date
        /// and status rules and the sign rules above.
        /// </summary>
        [NotMapped]
        public decimal FaelligerBetrag
        {
            get
            {
                if (Faellig)
                {
                    return OffenerBetrag;
                }
                return 0;
            }
            set
            {

            }
        }




        /// <summary>
        /// Status text of the linked RechnungStatus, or an empty string when none is linked or
        /// loaded.
        /// </summary>
        [NotMapped]
        public string RechnungStatusD
        {
            get
            {
                if (RechnungStatus != null)
                {
                    return RechnungStatus.Status;
                }

                return "";
            }
            set
            {

            }
        }

        [NotMapped]
        public string LieferStatusD
        {
            get
            {
                if (LieferStatus != null)
                {
                    return LieferStatus.Status;
                }

                return "";
            }
            set
            {

            }
        }

        /// <summary>
        /// Uses LieferArt.Name rather than a Status field, and is empty when LieferArt is null.
        /// </summary>
        [NotMapped]
        public string LieferArtD
        {
            get
            {

                if (LieferArt != null)
                {
                    return LieferArt.Name;
                }
                return "";
            }
            set
            {

            }
        }

        [NotMapped]
        public string ZahlungsArtD
        {
            get
            {
                if (ZahlungsArt != null)
                {
                    return ZahlungsArt.Name;
                }

                return "";
            }
            set
            {

            }
        }

        public string Ort { get; set; }

        /// <summary>
        /// Same Kontakt lookups as on Offerte: KundenNr falls back to 0, and Firma and Name fall
        /// back to empty strings. Name trims, so a missing Vorname leaves no leading space.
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
        public string TextTeilzahlungsabzug { get; set; }
        public string PaketNr { get; set; }

        [DecimalPrecision(28, 1)]
        public decimal Skonto { get; set; }
        public string SkontoText { get; set; }

        [DecimalPrecision(28, 6)]
        public decimal Rabatt { get; set; }
        public string RabattText { get; set; }

        [DecimalPrecision(28, 6)]
        public decimal Bauabzug { get; set; }
        public string BauabzugText { get; set; }
        public string Glaubiger { get; set; }
        public string Forderung { get; set; }
        public bool KeinPreisMenge { get; set; }

        /// <summary>
        /// These ntext columns still carry MaxLength(4000), which Entity Framework validation
        /// enforces on save.
        /// </summary>
        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string EinleitungsText { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string AbschlussText { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string LiefEinleitungsText { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string LiefAbschlussText { get; set; }

        [MaxLength(4000)]
        [Column(TypeName = "ntext")]
        public string EsrAbschlussText { get; set; }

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
        /// Nullable, so an invoice may have no status, and Faellig then evaluates to false.
        /// </summary>
        public Guid? RechnungStatus_OID { get; set; }
        [ForeignKey("RechnungStatus_OID")]
        public virtual RechnungStatus RechnungStatus { get; set; }

        public Guid? LieferStatus_OID { get; set; }
        [ForeignKey("LieferStatus_OID")]
        public virtual LieferStatus LieferStatus { get; set; }

        public Guid? LieferArt_OID { get; set; }
        [ForeignKey("LieferArt_OID")]
        public virtual LieferArt LieferArt { get; set; }

        public Guid? ZahlungsArt_OID { get; set; }
        [ForeignKey("ZahlungsArt_OID")]
        public virtual ZahlungsArt ZahlungsArt { get; set; }

        public Guid? Kontakt_OID { get; set; }
        [ForeignKey("Kontakt_OID")]
        public virtual Kontakt Kontakt { get; set; }

        /// <summary>
        /// A second, separate Kontakt link. The ForeignKey attributes keep it apart from
        /// Kontakt_OID, and none of the computed properties read it.
        /// </summary>
        public Guid? Lieferung_OID { get; set; }
        [ForeignKey("Lieferung_OID")]
        public virtual Kontakt Lieferung { get; set; }
    }
}
