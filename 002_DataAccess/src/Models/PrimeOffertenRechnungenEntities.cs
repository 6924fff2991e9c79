/*
 * Entity classes for the quoting and invoicing database: users, their groups and role links,
 * translations, bookings, stored documents, counters, a settings menu tree with its settings,
 * contacts, VAT rates, units and currencies. Each class maps to the table named in its Table
 * attribute and has a Guid key that the database generates on insert. All except SprachText derive
 * from BaseEntity, so PrimeOffertenRechnungenModel.SaveChanges stamps them on save. NotMapped
 * properties are read-only texts computed from stored fields, and their empty setters discard any
 * assigned value.
 */
namespace DataAccess.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using DataAccess.DAL;

    /// <summary>
    /// Group of users; each User points to one group through UserGroup_OID.
    /// </summary>
    [Table("UserGroups")]
    public class UserGroup : BaseEntity, IEntity
    {
        /// <summary>
        /// Identity on a Guid key makes the database supply the value on insert, so new objects can
        /// leave OID unset.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        /// <summary>
        /// Required and MaxLength(100) are both checked by EF validation before SaveChanges writes
        /// the row.
        /// </summary>
        [Required]
        [MaxLength(100)]
        [Index("IX_Name")]
        public string Name { get; set; }

        [Required]
        public string Firma { get; set; }

        [Required]
        public string Ort { get; set; }

        public int Lizenzen { get; set; }

        public long KundenNr { get; set; }

        public string Notiz { get; set; }

        public bool Deaktiviert { get; set; }

        /// <summary>
        /// Yields "Ja" when Deaktiviert is set and "Nein" otherwise; writes are ignored.
        /// </summary>
        [NotMapped]
        public string DeaktiviertD
        {
            get
            {
                if (Deaktiviert) return "Ja";
                return "Nein";
            }
            set { }
        }

        /// <summary>
        /// Nullable, so a group may have no end date.
        /// </summary>
        public DateTime? AktivBis { get; set; }
    }

    /// <summary>
    /// Login account; UserGroup_OID is a non-nullable Guid, so EF makes the group relationship
    /// required.
    /// </summary>
    [Table("Users")]
    public class User : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        [Required]
        [MaxLength(100)]
        [Index("IX_Key")]
        public string Username { get; set; }

        public string Password { get; set; }
        /// <summary>
        /// Returns at most the first eight characters of Password: a 20-character value yields its
        /// first 8, a 5-character value comes back whole, and null stays null.
        /// </summary>
        [NotMapped]
        public string PasswordD
        {
            get
            {
                if (Password != null && Password.Length > 8) { return Password.Substring(0, 8); }
                else { return Password; }
            }
            set { }
        }

        [Required]
        public string Email { get; set; }

        [Required]
        public string Vorname { get; set; }
        [Required]
        public string Name { get; set; }
        [Required]
        public string Funktion { get; set; }
        public string Sprache { get; set; }

        public Guid UserGroup_OID { get; set; }

        [ForeignKey("UserGroup_OID")]
        public virtual UserGroup UserGroup { get; set; }

        public string SessionPC { get; set; }
        public string SessionID { get; set; }
        public DateTime? Session { get; set; }

        public bool ResetPass { get; set; }
        public bool Deaktiviert { get; set; }
        public bool DeaktiviertKunde { get; set; }

        /// <summary>
        /// "Ja"/"Nein" text for the account's own Deaktiviert flag.
        /// </summary>
        [NotMapped]
        public string DeaktiviertD
        {
            get
            {
                if (Deaktiviert) return "Ja";
                return "Nein";
            }
            set { }
        }
        /// <summary>
        /// "Ja"/"Nein" text for DeaktiviertKunde, kept apart from Deaktiviert.
        /// </summary>
        [NotMapped]
        public string DeaktiviertK
        {
            get
            {
                if (DeaktiviertKunde) return "Ja";
                return "Nein";
            }
            set { }
        }

        public DateTime? AktivBis { get; set; }

        public int CountLogin { get; set; }
        public int CountFail { get; set; }
        public int CountPassChange { get; set; }

        public DateTime? LastLogin { get; set; }
        public DateTime? LastFail { get; set; }
        public DateTime? LastPassChange { get; set; }

        /// <summary>
        /// Group name for display; returns an empty string rather than throwing when the UserGroup
        /// navigation is null.
        /// </summary>
        [NotMapped]
        public string Group { get { if (UserGroup != null) return UserGroup.Name; else return ""; } set { } }

    }

    /// <summary>
    /// Join entity linking one User to one Role, so a user with three roles has three rows; no key
    /// or index here stops the same pair from being stored twice.
    /// </summary>
    [Table("UserRoles")]
    public class UserRole : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        public Guid User_OID { get; set; }

        [ForeignKey("User_OID")]
        public virtual User User { get; set; }

        public Guid Role_OID { get; set; }

        [ForeignKey("Role_OID")]
        public virtual Role Role { get; set; }
    }

    [Table("Roles")]
    public class Role : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        [Required]
        [MaxLength(100)]
        [Index("IX_Name")]
        public string Name { get; set; }

        [Required]
        public string Beschreibung { get; set; }
    }

    /// <summary>
    /// Translation row that holds one text per language under a Key. It does not derive from
    /// BaseEntity, so SaveChanges gives it no audit stamps.
    /// </summary>
    [Table("SprachTexte")]
    public class SprachText
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        /// <summary>
        /// This limit and the 4000 on each text are checked by EF validation on save, so longer
        /// values make the save fail.
        /// </summary>
        [Required]
        [MaxLength(4000)]
        public string Key { get; set; }
        [MaxLength(4000)]
        public string TextDE { get; set; }
        [MaxLength(4000)]
        public string TextFR { get; set; }
        [MaxLength(4000)]
        public string TextIT { get; set; }
        [MaxLength(4000)]
        public string TextEN { get; set; }
    }

    /// <summary>
    /// Booking that belongs to one Rechnung, because Rechnung_OID is non-nullable.
    /// </summary>
    [Table("Buchungen")]
    public class Buchung : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        public DateTime Datum { get; set; }
        [MaxLength(100)]
        [Index("IX_Typ")]
        public string Typ { get; set; }
        [MaxLength(150)]
        public string Text { get; set; }
        /// <summary>
        /// Declared with 15 digits, 2 of them after the decimal point.
        /// </summary>
        [DecimalPrecision(15, 2)]
        public decimal Betrag { get; set; }
        [MaxLength(150)]
        public string Referenznummer { get; set; }
        public bool Exportiert { get; set; }

        /// <summary>
        /// Returns 0 instead of throwing when the Rechnung navigation is null.
        /// </summary>
        [NotMapped]
        public long RechnungNr { get { if (Rechnung != null) return Rechnung.RechnungsNr; else return 0; } set { } }
        /// <summary>
        /// Date text in the current culture's short date format.
        /// </summary>
        [NotMapped]
        public string DatumD { get { return Datum.ToShortDateString(); } set { } }
        /// <summary>
        /// Two decimals with group separators in the current culture; for example, 1234.5 gives
        /// "1,234.50" under en-US.
        /// </summary>
        [NotMapped]
        public string BetragD { get { return Betrag.ToString("N2"); } set { } }

        public Guid Rechnung_OID { get; set; }

        [ForeignKey("Rechnung_OID")]
        public virtual Rechnung Rechnung { get; set; }
    }

    /// <summary>
    /// Metadata row for a stored file. Only Typ is indexed, and File is limited to 500 characters.
    /// </summary>
    [Table("Documents")]
    public class Document : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        public DateTime Datum { get; set; }
        [MaxLength(100)]
        [Index("IX_Typ")]
        public string Typ { get; set; }
        public long Nummer { get; set; }
        public string Version { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        [MaxLength(500)]
        public string File { get; set; }

    }

    /// <summary>
    /// Key is indexed but not unique, so two counters may share a key.
    /// </summary>
    [Table("Counters")]
    public class Counter : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        [MaxLength(100)]
        [Index("IX_Key")]
        public string Key { get; set; }
        public long Value { get; set; }
        public long Increment { get; set; }
        public long MinValue { get; set; }
        public long MaxValue { get; set; }
        /// <summary>
        /// The only nullable number here, so a counter can exist without an initial value.
        /// </summary>
        public Int64? InitValue { get; set; }
    }

    /// <summary>
    /// Menu tree node. Parent_OID is nullable, so null marks a top-level entry and any other value
    /// points to the parent entry in the same table.
    /// </summary>
    [Table("SettingMenus")]
    public class SettingMenu : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        [MaxLength(100)]
        [Index("IX_Key")]
        public string Key { get; set; }
        public string Name { get; set; }
        [Index("IX_Sort")]
        public int Sort { get; set; }

        public Guid? Parent_OID { get; set; }

        [ForeignKey("Parent_OID")]
        public virtual SettingMenu Parent { get; set; }
    }

    [Table("Settings")]
    public class Setting : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        [MaxLength(100)]
        [Index("IX_Menu")]
        public string Menu { get; set; }
        [MaxLength(100)]
        [Index("IX_Key")]
        public string Key { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Stored as text of up to 4000 characters, whatever kind of field the setting describes.
        /// </summary>
        [MaxLength(4000)]
        public string Value { get; set; }
        [MaxLength(4000)]
        public string Beschreibung { get; set; }
        public bool Required { get; set; }
        [MaxLength(4000)]
        public string Fieldtype { get; set; }
        [MaxLength(4000)]
        public string Fielddata { get; set; }
        [MaxLength(4000)]
        public string Fieldhelp { get; set; }
        public int ColumnIndex { get; set; }
        public bool InitValue { get; set; }

        [Index("IX_Sort")]
        public int Sort { get; set; }

        /// <summary>
        /// Indexed owner id with no navigation property, so EF creates no foreign key for it and
        /// accepts any Guid.
        /// </summary>
        [Index("IX_User_OID")]
        public Guid User_OID { get; set; }

        /// <summary>
        /// Optional menu link; a null value leaves the setting attached to no SettingMenu.
        /// </summary>
        public Guid? SettingMenu_OID { get; set; }
        [ForeignKey("SettingMenu_OID")]
        public virtual SettingMenu SettingMenu { get; set; }
    }

    [Table("Kontakte")]
    public class Kontakt : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        /// <summary>
        /// Joins the number, company and trimmed full name. With KundenNr 1001, Firmenname "Firma",
        /// a null Vorname and Name "Test", the name becomes " Test", which trims to "Test", giving
        /// "1001; Firma; Test". A null Firmenname gives "1001; ; Test".
        /// </summary>
        [NotMapped]
        public string Display
        {
            get
            {
                string name = Vorname + " " + Name;
                return KundenNr.ToString() + "; " + Firmenname + "; " + name.Trim();
            }
            set {
            }
        }

        /// <summary>
        /// "Ja" for suppliers, "Nein" otherwise.
        /// </summary>
        [NotMapped]
        public string LieferantD
        {
            get { if (Lieferant) return "Ja"; return "Nein"; }
            set { }
        }

        public long KundenNr { get; set; }
        [MaxLength(250)]
        public string Firmenname { get; set; }
        [MaxLength(250)]
        public string FirmaAdressZusatz { get; set; }
        [MaxLength(150)]
        public string Anrede { get; set; }
        [MaxLength(150)]
        public string Name { get; set; }
        [MaxLength(150)]
        public string Vorname { get; set; }
        [MaxLength(150)]
        public string Abteilung { get; set; }
        [MaxLength(150)]
        public string Co { get; set; }

        [MaxLength(250)]
        public string Adresse { get; set; }
        [MaxLength(100)]
        public string Postfach { get; set; }
        [MaxLength(150)]
        public string Ort { get; set; }
        [MaxLength(50)]
        public string Plz { get; set; }
        [MaxLength(50)]
        public string Land { get; set; }

        [MaxLength(50)]
        public string Mobile { get; set; }
        [MaxLength(50)]
        public string Telefon { get; set; }
        [MaxLength(50)]
        public string Fax { get; set; }
        [MaxLength(150)]
        public string Email { get; set; }
        [MaxLength(150)]
        public string Webseite { get; set; }

        /// <summary>
        /// Declared with 15 digits, 4 of them decimals, so discounts keep finer fractions than
        /// amounts.
        /// </summary>
        [DecimalPrecision(15, 4)]
        public decimal Rabatt { get; set; }
        [Column(TypeName = "ntext"), MaxLength(500)]
        public string Notiz { get; set; }

        public bool Lieferant { get; set; }
        [MaxLength(150)]
        public string UserField1 { get; set; }
        [MaxLength(150)]
        public string UserField2 { get; set; }
        [MaxLength(150)]
        public string UserField3 { get; set; }
        [MaxLength(150)]
        public string UserField4 { get; set; }
        [MaxLength(150)]
        public string UserField5 { get; set; }
        [MaxLength(150)]
        public string UserField6 { get; set; }
        [MaxLength(150)]
        public string UserField7 { get; set; }
        [MaxLength(150)]
        public string UserField8 { get; set; }
    }

    [Table("Mwst")]
    public class Mwst : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        /// <summary>
        /// One decimal place, at most 9999.9.
        /// </summary>
        [DecimalPrecision(5, 1)]
        public decimal Prozent { get; set; }

        /// <summary>
        /// N1 rounds to one decimal before the percent sign is appended; for example, 7.7 gives
        /// "7.7%" with the culture's decimal separator.
        /// </summary>
        [NotMapped]
        public string ProzentD { get { return Prozent.ToString("N1") + "%"; } set { } }

        public string Beschreibung { get; set; }
    }

    /// <summary>
    /// Unit with only a name and a description; both strings get the model-wide nvarchar(500) rule.
    /// </summary>
    [Table("Einheiten")]
    public class Einheit : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
    }

    /// <summary>
    /// Currency with only a name and a description; both strings get the model-wide nvarchar(500)
    /// rule.
    /// </summary>
    [Table("Waehrungen")]
    public class Waehrung : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
    }
}
