/*
 * Keeps a static registry of field descriptions for each business record and turns the
 * user-defined header fields of quotes and invoices into report rows. NewFieldList must run first
 * to create one empty inner table per FieldList value; AddFieldList then fills those tables. The
 * lookup and update methods all work on the same shared IDataField objects, so a change made
 * through one method is seen by every later caller. SetUserFieldsData and GetUserFieldData read
 * the names held in InitFieldLists.UserFields, GetUserFields collects the configured names from
 * the settings, and SetUserFields asks the user for names and writes them to an encrypted file.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Core.Document;
using Core.IO;
using Core.Utilities;

#endregion

namespace Core.Fields
{
  public static class FieldFactory
  {
    /// <summary>
    /// Each value keys one inner table of fields, and its name also forms the dynamic type name:
    /// Kontakt gives "DynamicTypeKontakt".
    /// </summary>
    public enum FieldList
    {
      Verzeichnis,
      BackupExclude,
      BackupDirRec,
      BackupDir,
      BackupFile,
      BackupFileMask,

      Kontakt,
      Firma,
      Mwst,
      Einheit,
      Waehrung,
      Artikel,
      Offerte,
      OffertArtikel,
      Rechnung,
      RechnungArtikel,
      RechnungStatus,
      LieferArt,
      ZahlungsArt,
      LieferStatus,
      RegisterData,
      RechnungTexte,
      OffertenTexte,
      OffertenStatus,
      Dokument,
      User,
      LizenzKauf,
      OffeneRechnungen,
      Gutschriften,
      AboRechnungen,
      Mitarbeiter,

      // Namen, unter denen die Formulare die obigen Listen lesen
      Admin_AboRechnung,
      Admin_Artikel,
      Admin_BackupDir,
      Admin_BackupDirRec,
      Admin_BackupExclude,
      Admin_BackupFile,
      Admin_BackupFileMask,
      Admin_Einheit,
      Admin_Gutschrift,
      Admin_Kontakt,
      Admin_LieferArt,
      Admin_LieferStatus,
      Admin_Mitarbeiter,
      Admin_Mwst,
      Admin_OffertenStatus,
      Admin_RechnungStatus,
      Admin_User,
      Admin_Verzeichnis,
      Admin_Waehrung,
      Admin_ZahlungsArt,
      BelegView,
      OffertenForm,
      RechnungSammelList
    }

    /// <summary>
    /// Names of the user fields as GetUserFields and SetUserFields key them, for SetUserFieldsData.
    /// </summary>
    public static class UserField
    {
      public const string KontaktUserField1 = "KontaktUserField1";
      public const string KontaktUserField2 = "KontaktUserField2";
      public const string KontaktUserField3 = "KontaktUserField3";
      public const string KontaktUserField4 = "KontaktUserField4";
      public const string KontaktUserField5 = "KontaktUserField5";
      public const string OfferteUserField1 = "OfferteUserField1";
      public const string OfferteUserField2 = "OfferteUserField2";
      public const string OfferteUserField3 = "OfferteUserField3";
      public const string OfferteUserField4 = "OfferteUserField4";
      public const string OfferteUserField5 = "OfferteUserField5";
      public const string OfferteUserField6 = "OfferteUserField6";
      public const string OfferteUserField7 = "OfferteUserField7";
      public const string OfferteUserField8 = "OfferteUserField8";
    }

    /// <summary>
    /// The outer key is the record kind and the inner key is the field name. The table starts
    /// empty, so AddFieldList throws KeyNotFoundException until NewFieldList has added the inner
    /// tables.
    /// </summary>
    private static          Dictionary<FieldList, Dictionary<string, IDataField>> _dicfields = new Dictionary<FieldList, Dictionary<string, IDataField>>();

    public static void AddFieldList( FieldList fieldlist, int column, string name, string text, bool showInList, object defaultValue, DataFieldType type, bool required, object data = null, string dataDisplay = "", string dataValue = "" )
    {
      // Every property is set explicitly, so DataField's own defaults never carry over. Fieldhelp
      // starts empty and is filled later by SetFieldHelp.
      DataField newfield = new DataField
      {
        Fieldname    = name,
        Fieldtext    = text,
        Fieldhelp    = "",
        ShowInList   = showInList,
        FieldType    = type,
        FieldRequired= required,
        DefaultValue = defaultValue,
        Data         = data,
        ColumnIndex  = column,
        DataDisplay  = dataDisplay,
        DataValue    = dataValue
      };

      // Dictionary.Add throws ArgumentException when the same name is registered twice in one
      // list.
      _dicfields[fieldlist].Add( name, newfield );
    }

    public static void UpdateFieldListData( FieldList fieldlist, string name, object data )
    {
      // When the table is null, the lists are first loaded through InitFieldLists.Load; the same
      // guard opens every lookup below.
      if ( _dicfields == null )
        InitFieldLists.Load();

      // An unknown name makes the inner indexer throw KeyNotFoundException, so the check below
      // skips only a stored null entry. Data is set on the shared object, so lists fetched earlier
      // through GetFieldList see the change.
      IDataField field = _dicfields?[fieldlist][name];
      if ( field != null )
        field.Data = data;
    }

    public static void SetFieldErrorText( FieldList fieldlist, string name, string text )
    {
      if ( _dicfields == null )
        InitFieldLists.Load();

      // The error text stays on the field until it is overwritten; nothing here clears it.
      IDataField field = _dicfields?[fieldlist][name];
      if ( field != null )
        field.Fielderror = text;
    }

    public static void SetFieldHelp( FieldList fieldlist, string name, string help )
    {
      if ( _dicfields == null )
        InitFieldLists.Load();

      IDataField field = _dicfields?[fieldlist][name];
      if ( field != null )
        field.Fieldhelp = help;
    }

    public static void NewFieldList()
    {
      // Replaces the whole registry and discards every field added before.
      _dicfields = new Dictionary<FieldList, Dictionary<string, IDataField>>();

      // Adds one empty inner table per enum value, so afterwards every FieldList key exists and
      // indexing by any value succeeds.
      IEnumerable<FieldList> items = Enum.GetValues( typeof( FieldList ) ).Cast<FieldList>();
      foreach ( FieldList item in items )
      {
        _dicfields.Add( item, new Dictionary<string, IDataField>() );
      }
    }

    /// <summary>
    /// Lässt fieldlist dieselben Felder wie source zeigen.
    /// </summary>
    public static void SetSameFieldList( FieldList fieldlist, FieldList source )
    {
      _dicfields[fieldlist] = _dicfields[source];
    }

    public static List<IDataField> GetFieldList( FieldList fieldlist )
    {
      if ( _dicfields == null )
        InitFieldLists.Load();

      // Each call returns a new list, but its elements are the registered objects themselves, so
      // edits to them change the registry.
      return _dicfields?[fieldlist].Select( l => l.Value ).ToList();
    }

    public static DataFieldType GetFieldTypeByString(string fieldtype)
    {
      // Matching is exact and case-sensitive, and each accepted string equals the name of the
      // DataFieldType member it returns: "TextboxDezi2" gives DataFieldType.TextboxDezi2.
      switch (fieldtype)
      {
        case "Textbox":
          return DataFieldType.Textbox;
        case "Combobox":
          return DataFieldType.Combobox;
        case "Checkbox":
          return DataFieldType.Checkbox;
        case "CheckboxNoSpace":
          return DataFieldType.CheckboxNoSpace;
        case "TextboxMuli":
          return DataFieldType.TextboxMuli;
        case "TextboxMuliBig":
          return DataFieldType.TextboxMuliBig;
        case "TextboxMuliUltra":
          return DataFieldType.TextboxMuliUltra;
        case "TextboxMuliSmall":
          return DataFieldType.TextboxMuliSmall;
        case "TextboxHtml":
          return DataFieldType.TextboxHtml;
        case "TextboxHtmlBig":
          return DataFieldType.TextboxHtmlBig;
        case "TextboxHtmlSmall":
          return DataFieldType.TextboxHtmlSmall;
        case "TextboxInt":
          return DataFieldType.TextboxInt;
        case "TextboxPercent":
          return DataFieldType.TextboxPercent;
        case "TextboxMask":
          return DataFieldType.TextboxMask;
        case "TextboxDezi1":
          return DataFieldType.TextboxDezi1;
        case "TextboxDezi2":
          return DataFieldType.TextboxDezi2;
        case "TextboxDezi3":
          return DataFieldType.TextboxDezi3;
        case "TextboxFile":
          return DataFieldType.TextboxFile;
        case "TextboxFileExe":
          return DataFieldType.TextboxFileExe;
        case "TextboxFileJpg":
          return DataFieldType.TextboxFileJpg;
        case "TextboxFilePdf":
          return DataFieldType.TextboxFilePdf;
        case "YesNo":
          return DataFieldType.YesNo;
        case "Anrede":
          return DataFieldType.Anrede;
        case "Sprache":
          return DataFieldType.Sprache;
        case "Schriften":
          return DataFieldType.Schriften;
        default:
          // Any other text, including null or a different letter case such as "textbox", throws.
          throw new Exception("Unbekannter FieldType '" + fieldtype + "'!");
      }
    }

    public static Type GetDynamicTypeFromFieldList( FieldList fieldlist )
    {
      // Every call builds a fresh dynamic assembly, so two calls return two distinct types.
      return DynamicAssembly.GetTypeByFieldList( fieldlist );
    }

    public static void SetExtraHeaderFields( ref ReportingDataSet ds )
    {
      List<DataRow> deletedata = new List<DataRow>();

      // In the decrypted file the keys are header names and each value holds two parts separated
      // by ';'.
      Dictionary<string, string> dic = DataAccess.Utilities.CryptFactory.GetCryptDataFile("ExtraHeaderFields.conf");
      foreach ( KeyValuePair<string, string> item in dic )
      {
        foreach ( ReportingDataSet.HeaderRow row in ds.Header )
        {
          // Names match while ignoring case and surrounding spaces, so a key " ABC " matches a row
          // named "abc".
          if ( row.Name.ToLower().Trim() == item.Key.ToLower().Trim() )
          {
            // For a value "2;x" the first part is read as Int16 2 and "x" is passed on unchanged.
            // A value without ';' makes parts[1] throw IndexOutOfRangeException, and a first part
            // that is not a number makes Convert.ToInt16 throw FormatException.
            string[] parts = item.Value.Split( new[] { ";" }, StringSplitOptions.None );
            ds.HeaderExtra.AddHeaderExtraRow( row.Name, row.Text, Convert.ToInt16( parts[ 0 ] ), parts[ 1 ] );
            // Rows are only collected here; deletion waits until the loops end so the Header table
            // isn't changed while it is being enumerated.
            deletedata.Add( row );
          }
        }
      }

      foreach ( DataRow row in deletedata )
      {
        // Delete removes rows that were not yet accepted and marks the others as deleted, so moved
        // rows no longer appear among the current Header rows.
        row.Delete();
      }
    }

    public static void SetUserFieldsData( string data, string field, ref ReportingDataSet ds, int spalte, string sprache )
    {
      // Blank or whitespace-only data, and field keys without a configured name, add no row.
      if ( !string.IsNullOrWhiteSpace( data ) )
      {
        if (InitFieldLists.UserFields.ContainsKey(field))
        {
          string name = InitFieldLists.UserFields[ field ].Trim();
          // A trailing colon is cut off, so "ABC :" becomes "ABC", before the name is translated
          // through SprachFactory into the given language.
          if ( name.EndsWith( ":" ) )
            name = name.Substring( 0, name.Length - 1 ).Trim();

          ReportingDataSet.HeaderRow row = ds.Header.NewHeaderRow();
          row.Name   = SprachFactory.Get( name, sprache );
          row.Text   = data.Trim();
          row.Spalte = spalte;
          ds.Header.AddHeaderRow( row );
        }
      }
    }

    public static void SetUserFields( string file )
    {
      Dictionary<string, string> dic = new Dictionary<string, string>();

      // Six prompts for quotes come first, then six for invoices; fields 1 to 4 are labelled
      // "Header rechts" and fields 5 and 6 "Header links".
      for ( int i = 1; i <= 6; i++ )
      {
        string extra = "Header rechts";
        if ( i == 5 || i == 6 )
          extra = "Header links";

        // A cancelled dialog or blank input leaves that field out of the file entirely.
        if ( Forms.InputForm.Show( "Name des UserField " + i + " der Offerte? " + extra, "OfferteUserField" + i, false ) == System.Windows.Forms.DialogResult.OK &&
             Forms.InputForm.InputText.Trim() != "" )
        {
          dic.Add( "OfferteUserField" + i, Forms.InputForm.InputText.Trim() );
        }
      }

      for ( int i = 1; i <= 6; i++ )
      {
        string extra = "Header rechts";
        if ( i == 5 || i == 6 )
          extra = "Header links";

        if ( Forms.InputForm.Show( "Name des UserField " + i + " der Rechnung? " + extra, "RechnungUserField" + i, false ) == System.Windows.Forms.DialogResult.OK && 
            Forms.InputForm.InputText.Trim() != "")
        {
          dic.Add("RechnungUserField" + i, Forms.InputForm.InputText.Trim());
        }
      }
      
      // Each entry becomes one "Key|Value" line, such as "OfferteUserField2|ABC", and the lines
      // are joined with Environment.NewLine.
      List<string> data = new List<string>();
      foreach ( KeyValuePair<string, string> item in dic )
      {
        data.Add( item.Key.Trim() + "|" + item.Value.Trim() );
      }

      string str = string.Join( Environment.NewLine, data );

      DataAccess.Utilities.CryptFactory factory = new DataAccess.Utilities.CryptFactory();
      // The whole text is encrypted as a single string and overwrites any existing file.
      File.WriteAllText(file, factory.Encrypt( str ) );
    }

    public static string GetUserFieldData( string field, string type, object data )
    {
      try
      {
        foreach ( KeyValuePair<string, string> item in InitFieldLists.UserFields )
        {
          // Keys are matched by prefix against type and values are matched against the configured
          // label, both ignoring case and surrounding spaces.
          if ( item.Key.Trim().ToLower().StartsWith( type.Trim().ToLower() ) && item.Value.Trim().ToLower() == field.Trim().ToLower() )
          {
            // The last ten characters of the key name the property read from data:
            // "RechnungUserField3" gives "UserField3".
            string name = item.Key.Substring(item.Key.Length - 10);
            // A missing property yields null. A property holding null, or a null data object,
            // throws here and ends in the catch, which returns "".
            return data.GetType().GetProperty( name )?.GetValue( data ).ToString();
          }
        }
        // No matching key also yields "".
        return "";
      }
      catch
      {
        return "";
      }
    }

    public static Dictionary<string, string> GetUserFields()
    {
      Dictionary<string, string> dic = new Dictionary<string, string>();

      // Reads eight names each for quote, invoice and contact fields from the BenutzerFelder
      // section and skips blank names, so the dictionary holds only configured fields.
      string value1 = Settings.SettingsFactory.Get(Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldOfferte1, "" );
      if ( !string.IsNullOrWhiteSpace( value1 ) ) dic.Add( "OfferteUserField1", value1 );

      string value2 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldOfferte2, "" );
      if ( !string.IsNullOrWhiteSpace( value2 ) ) dic.Add( "OfferteUserField2", value2 );

      string value3 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldOfferte3, "" );
      if ( !string.IsNullOrWhiteSpace( value3 ) )  dic.Add( "OfferteUserField3", value3 );

      string value4 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldOfferte4, "" );
      if ( !string.IsNullOrWhiteSpace( value4 ) )  dic.Add( "OfferteUserField4", value4 );

      string value5 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldOfferte5, "" );
      if ( !string.IsNullOrWhiteSpace( value5 ) ) dic.Add( "OfferteUserField5", value5 );

      string value6 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldOfferte6, "" );
      if ( !string.IsNullOrWhiteSpace( value6 ) ) dic.Add( "OfferteUserField6", value6 );

      string value7 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldOfferte7, "" );
      if ( !string.IsNullOrWhiteSpace( value7 ) ) dic.Add( "OfferteUserField7", value7 );

      string value8 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldOfferte8, "" );
      if ( !string.IsNullOrWhiteSpace( value8 ) ) dic.Add( "OfferteUserField8", value8 );

      // Keys follow the pattern "<Kind>UserField<n>" with a single digit, which the ten-character
      // cut in GetUserFieldData relies on.
      string value17 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldRechnung1, "" );
      if ( !string.IsNullOrWhiteSpace( value17 ) ) dic.Add( "RechnungUserField1", value17 );

      string value18 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldRechnung2, "" );
      if ( !string.IsNullOrWhiteSpace( value18 ) ) dic.Add( "RechnungUserField2", value18 );

      string value19 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldRechnung3, "" );
      if ( !string.IsNullOrWhiteSpace( value19 ) ) dic.Add( "RechnungUserField3", value19 );

      string value20 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldRechnung4, "" );
      if ( !string.IsNullOrWhiteSpace( value20 ) ) dic.Add( "RechnungUserField4", value20 );

      string value21 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldRechnung5, "" );
      if ( !string.IsNullOrWhiteSpace( value21 ) ) dic.Add( "RechnungUserField5", value21 );

      string value22 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldRechnung6, "" );
      if ( !string.IsNullOrWhiteSpace( value22 ) ) dic.Add( "RechnungUserField6", value22 );

      string value23 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldRechnung7, "" );
      if ( !string.IsNullOrWhiteSpace( value23 ) ) dic.Add( "RechnungUserField7", value23 );

      string value24 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldRechnung8, "" );
      if ( !string.IsNullOrWhiteSpace( value24 ) ) dic.Add( "RechnungUserField8", value24 );

      string value9 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt1, "" );
      if ( !string.IsNullOrWhiteSpace( value9 ) ) dic.Add( "KontaktUserField1", value9 );

      string value10 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt2, "" );
      if ( !string.IsNullOrWhiteSpace( value10 ) ) dic.Add( "KontaktUserField2", value10 );

      string value11 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt3, "" );
      if ( !string.IsNullOrWhiteSpace( value11 ) ) dic.Add( "KontaktUserField3", value11 );

      string value12 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt4, "" );
      if ( !string.IsNullOrWhiteSpace( value12 ) ) dic.Add( "KontaktUserField4", value12 );

      string value13 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt5, "" );
      if ( !string.IsNullOrWhiteSpace( value13 ) ) dic.Add( "KontaktUserField5", value13 );

      string value14 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt6, "" );
      if ( !string.IsNullOrWhiteSpace( value14 ) ) dic.Add( "KontaktUserField6", value14 );

      string value15 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt7, "" );
      if ( !string.IsNullOrWhiteSpace( value15 ) ) dic.Add( "KontaktUserField7", value15 );

      string value16 = Settings.SettingsFactory.Get( Settings.SettingsFactory.Tops.BenutzerFelder, Settings.SettingsFactory.Keys.BenutzerFeldKontakt8, "" );
      if ( !string.IsNullOrWhiteSpace( value16 ) ) dic.Add( "KontaktUserField8", value16 );

      return dic;
    }
  }
}
