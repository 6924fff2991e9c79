/*
 * Typed DataSet that carries the data of one document or report: PdfFactory and ReportingFactory
 * read it, the repositories fill it. Twelve tables; each table has NewXRow, AddXRow, an indexer
 * and Count, each row one property per column. The columns of a table are the properties of its
 * row class, in their order. An unset string column reads as "", an unset value column as its
 * default.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Core.Document
{
    public class ReportingDataSet : DataSet
    {
        public AbsenderDataTable Absender { get; } = new AbsenderDataTable();
        public AdressenDataTable Adressen { get; } = new AdressenDataTable();
        public ArtikelDataTable Artikel { get; } = new ArtikelDataTable();
        public DokumentDataTable Dokument { get; } = new DokumentDataTable();
        public EmpfängerDataTable Empfänger { get; } = new EmpfängerDataTable();
        public EsrDataTable Esr { get; } = new EsrDataTable();
        public HeaderDataTable Header { get; } = new HeaderDataTable();
        public HeaderExtraDataTable HeaderExtra { get; } = new HeaderExtraDataTable();
        public MwstDataTable Mwst { get; } = new MwstDataTable();
        public QrEsrDataTable QrEsr { get; } = new QrEsrDataTable();
        public TexteDataTable Texte { get; } = new TexteDataTable();
        public UnterschriftDataTable Unterschrift { get; } = new UnterschriftDataTable();

        public ReportingDataSet()
        {
            DataSetName = "ReportingDataSet";
            Tables.AddRange(new DataTable[] { Absender, Adressen, Artikel, Dokument, Empfänger, Esr, Header, HeaderExtra, Mwst, QrEsr, Texte, Unterschrift });
        }

        /// <summary>
        /// Basis der Tabellen: legt je Property der Row-Klasse eine Spalte an.
        /// </summary>
        public abstract class ReportingTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            private readonly Func<DataRowBuilder, TRow> _newRow;

            protected ReportingTable(string name, Func<DataRowBuilder, TRow> newRow)
            {
                TableName = name;
                _newRow = newRow;
                foreach (var property in typeof(TRow).GetProperties().Where(p => p.DeclaringType == typeof(TRow)))
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    Columns.Add(property.Name, type);
                }
            }

            public TRow this[int index] => (TRow)Rows[index];

            public int Count => Rows.Count;

            protected TRow NewTypedRow() => (TRow)NewRow();

            protected override Type GetRowType() => typeof(TRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => _newRow(builder);
        }

        /// <summary>
        /// Basis der Rows: liest und schreibt die Spalte mit dem Namen der Property.
        /// </summary>
        public abstract class ReportingRow : DataRow
        {
            protected ReportingRow(DataRowBuilder builder) : base(builder)
            {
            }

            protected string S([CallerMemberName] string column = null) => IsNull(column) ? "" : (string)this[column];

            protected T V<T>([CallerMemberName] string column = null) => IsNull(column) ? default(T) : (T)this[column];

            protected void Set(object value, [CallerMemberName] string column = null) => this[column] = value ?? DBNull.Value;
        }

        public class AbsenderDataTable : ReportingTable<AbsenderRow>
        {
            public AbsenderDataTable() : base("Absender", b => new AbsenderRow(b)) { }
            public AbsenderRow NewAbsenderRow() => NewTypedRow();
            public void AddAbsenderRow(AbsenderRow row) => Rows.Add(row);
        }

        public class AbsenderRow : ReportingRow
        {
            internal AbsenderRow(DataRowBuilder builder) : base(builder) { }
            public string Firma { get => S(); set => Set(value); }
            public string Adresse { get => S(); set => Set(value); }
            public string Postfach { get => S(); set => Set(value); }
            public string Plz { get => S(); set => Set(value); }
            public string Ort { get => S(); set => Set(value); }
            public string Land { get => S(); set => Set(value); }
            public string Fax { get => S(); set => Set(value); }
            public string Telefon { get => S(); set => Set(value); }
            public string Mobile { get => S(); set => Set(value); }
            public string Email { get => S(); set => Set(value); }
            public string Webseite { get => S(); set => Set(value); }
            public string AdressBlock { get => S(); set => Set(value); }
            public string KontaktBlock { get => S(); set => Set(value); }
            public string PostText { get => S(); set => Set(value); }
        }

        public class AdressenDataTable : ReportingTable<AdressenRow>
        {
            public AdressenDataTable() : base("Adressen", b => new AdressenRow(b)) { }
            public AdressenRow NewAdressenRow() => NewTypedRow();
            public void AddAdressenRow(AdressenRow row) => Rows.Add(row);
        }

        public class AdressenRow : ReportingRow
        {
            internal AdressenRow(DataRowBuilder builder) : base(builder) { }
            public string KundenNr { get => S(); set => Set(value); }
            public string Firma { get => S(); set => Set(value); }
            public string Name { get => S(); set => Set(value); }
            public string Vorname { get => S(); set => Set(value); }
            public string Adresse { get => S(); set => Set(value); }
            public string Telefon { get => S(); set => Set(value); }
            public string Email { get => S(); set => Set(value); }
            public string Webseite { get => S(); set => Set(value); }
            public string Rabatt { get => S(); set => Set(value); }
            public string Notiz { get => S(); set => Set(value); }
        }

        public class ArtikelDataTable : ReportingTable<ArtikelRow>
        {
            public ArtikelDataTable() : base("Artikel", b => new ArtikelRow(b)) { }
            public ArtikelRow NewArtikelRow() => NewTypedRow();
            public void AddArtikelRow(ArtikelRow row) => Rows.Add(row);
        }

        public class ArtikelRow : ReportingRow
        {
            internal ArtikelRow(DataRowBuilder builder) : base(builder) { }
            public string Nummer { get => S(); set => Set(value); }
            public string Titel { get => S(); set => Set(value); }
            public string Text { get => S(); set => Set(value); }
            public string Menge { get => S(); set => Set(value); }
            public string Einheit { get => S(); set => Set(value); }
            public string Preis { get => S(); set => Set(value); }
            public string Rabatt { get => S(); set => Set(value); }
            public string MWST { get => S(); set => Set(value); }
            public string Betrag { get => S(); set => Set(value); }
            public string EinkauftsPreis { get => S(); set => Set(value); }
        }

        public class DokumentDataTable : ReportingTable<DokumentRow>
        {
            public DokumentDataTable() : base("Dokument", b => new DokumentRow(b)) { }
            public DokumentRow NewDokumentRow() => NewTypedRow();
            public void AddDokumentRow(DokumentRow row) => Rows.Add(row);
        }

        public class DokumentRow : ReportingRow
        {
            internal DokumentRow(DataRowBuilder builder) : base(builder) { }
            public string DocID { get => S(); set => Set(value); }
            public string Firma { get => S(); set => Set(value); }
            public string Logo { get => S(); set => Set(value); }
            public string LogoAbstand { get => S(); set => Set(value); }
            public string Slogan { get => S(); set => Set(value); }
            public string Sprache { get => S(); set => Set(value); }
            public string Titel { get => S(); set => Set(value); }
            public string Ort { get => S(); set => Set(value); }
            public string Datum { get => S(); set => Set(value); }
            public string Lieferdatum { get => S(); set => Set(value); }
            public string Paletten { get => S(); set => Set(value); }
            public string Kontakt { get => S(); set => Set(value); }
            public string Funktion { get => S(); set => Set(value); }
            public string TextStart { get => S(); set => Set(value); }
            public string TextEnd { get => S(); set => Set(value); }
            public string Unterschrift { get => S(); set => Set(value); }
            public string Waehrung { get => S(); set => Set(value); }
            public string TotalOhneMwst { get => S(); set => Set(value); }
            public string TotalInklMwst { get => S(); set => Set(value); }
            public bool ShowColPosition { get => V<bool>(); set => Set(value); }
            public bool ShowColPreis { get => V<bool>(); set => Set(value); }
            public bool ShowColRabatt { get => V<bool>(); set => Set(value); }
            public bool ShowColMwst { get => V<bool>(); set => Set(value); }
            public bool ShowColBetrag { get => V<bool>(); set => Set(value); }
        }

        public class EmpfängerDataTable : ReportingTable<EmpfängerRow>
        {
            public EmpfängerDataTable() : base("Empfänger", b => new EmpfängerRow(b)) { }
            public EmpfängerRow NewEmpfängerRow() => NewTypedRow();
            public void AddEmpfängerRow(EmpfängerRow row) => Rows.Add(row);
        }

        public class EmpfängerRow : ReportingRow
        {
            internal EmpfängerRow(DataRowBuilder builder) : base(builder) { }
            public string Firma { get => S(); set => Set(value); }
            public string Name { get => S(); set => Set(value); }
            public string Vorname { get => S(); set => Set(value); }
            public string Adresse { get => S(); set => Set(value); }
            public string Postfach { get => S(); set => Set(value); }
            public string Plz { get => S(); set => Set(value); }
            public string Ort { get => S(); set => Set(value); }
            public string Land { get => S(); set => Set(value); }
            public string Telefon { get => S(); set => Set(value); }
            public string Mobile { get => S(); set => Set(value); }
            public string AdressBlock { get => S(); set => Set(value); }
            public string AdressBlockRechnung { get => S(); set => Set(value); }
            public string AdressBlockLieferung { get => S(); set => Set(value); }
        }

        public class EsrDataTable : ReportingTable<EsrRow>
        {
            public EsrDataTable() : base("Esr", b => new EsrRow(b)) { }
            public EsrRow NewEsrRow() => NewTypedRow();
            public void AddEsrRow(EsrRow row) => Rows.Add(row);
        }

        public class EsrRow : ReportingRow
        {
            internal EsrRow(DataRowBuilder builder) : base(builder) { }
            public string BankBlock { get => S(); set => Set(value); }
            public string AbsenderBlock { get => S(); set => Set(value); }
            public string EmpfangerBlock { get => S(); set => Set(value); }
            public string BetragFr { get => S(); set => Set(value); }
            public string BetragRp { get => S(); set => Set(value); }
            public string KontoNr { get => S(); set => Set(value); }
            public string ReferenzNr { get => S(); set => Set(value); }
            public string CodeZeile { get => S(); set => Set(value); }
        }

        public class HeaderDataTable : ReportingTable<HeaderRow>
        {
            public HeaderDataTable() : base("Header", b => new HeaderRow(b)) { }
            public HeaderRow NewHeaderRow() => NewTypedRow();
            public void AddHeaderRow(HeaderRow row) => Rows.Add(row);
        }

        public class HeaderRow : ReportingRow
        {
            internal HeaderRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get => S(); set => Set(value); }
            public string Text { get => S(); set => Set(value); }
            public int Spalte { get => V<int>(); set => Set(value); }
        }

        public class HeaderExtraDataTable : ReportingTable<HeaderExtraRow>
        {
            public HeaderExtraDataTable() : base("HeaderExtra", b => new HeaderExtraRow(b)) { }

            public HeaderExtraRow AddHeaderExtraRow(string name, string text, short textSize, string textStyle)
            {
                var row = NewTypedRow();
                row.Name = name;
                row.Text = text;
                row.TextSize = textSize;
                row.TextStyle = textStyle;
                Rows.Add(row);
                return row;
            }
        }

        public class HeaderExtraRow : ReportingRow
        {
            internal HeaderExtraRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get => S(); set => Set(value); }
            public string Text { get => S(); set => Set(value); }
            public short TextSize { get => V<short>(); set => Set(value); }
            public string TextStyle { get => S(); set => Set(value); }
        }

        public class MwstDataTable : ReportingTable<MwstRow>
        {
            public MwstDataTable() : base("Mwst", b => new MwstRow(b)) { }
            public MwstRow NewMwstRow() => NewTypedRow();
            public void AddMwstRow(MwstRow row) => Rows.Add(row);
        }

        public class MwstRow : ReportingRow
        {
            internal MwstRow(DataRowBuilder builder) : base(builder) { }
            public string Total { get => S(); set => Set(value); }
            public string Mwst { get => S(); set => Set(value); }
            public string Betrag { get => S(); set => Set(value); }
        }

        public class QrEsrDataTable : ReportingTable<QrEsrRow>
        {
            public QrEsrDataTable() : base("QrEsr", b => new QrEsrRow(b)) { }
            public QrEsrRow NewQrEsrRow() => NewTypedRow();
            public void AddQrEsrRow(QrEsrRow row) => Rows.Add(row);
        }

        public class QrEsrRow : ReportingRow
        {
            internal QrEsrRow(DataRowBuilder builder) : base(builder) { }
            public decimal Betrag { get => V<decimal>(); set => Set(value); }
            public string Wahrung { get => S(); set => Set(value); }
            public DateTime? DatumBis { get => IsNull("DatumBis") ? (DateTime?)null : (DateTime)this["DatumBis"]; set => Set(value); }
            public string Iban { get => S(); set => Set(value); }
            public string QrIban { get => S(); set => Set(value); }
            public string ReferenzNr { get => S(); set => Set(value); }
            public string Info { get => S(); set => Set(value); }
            public string EmpfName { get => S(); set => Set(value); }
            public string EmpfStrasse { get => S(); set => Set(value); }
            public string EmpfPlz { get => S(); set => Set(value); }
            public string EmpfOrt { get => S(); set => Set(value); }
            public string EmpfLand { get => S(); set => Set(value); }
            public string PflichtName { get => S(); set => Set(value); }
            public string PflichtStrasse { get => S(); set => Set(value); }
            public string PflichtPlz { get => S(); set => Set(value); }
            public string PflichtOrt { get => S(); set => Set(value); }
            public string PflichtLand { get => S(); set => Set(value); }
        }

        public class TexteDataTable : ReportingTable<TexteRow>
        {
            public TexteDataTable() : base("Texte", b => new TexteRow(b)) { }
            public TexteRow NewTexteRow() => NewTypedRow();
            public void AddTexteRow(TexteRow row) => Rows.Add(row);
        }

        public class TexteRow : ReportingRow
        {
            internal TexteRow(DataRowBuilder builder) : base(builder) { }
            public string Tabelle1Col1 { get => S(); set => Set(value); }
            public string Tabelle1Col2 { get => S(); set => Set(value); }
            public string Tabelle1Col3 { get => S(); set => Set(value); }
            public string Tabelle1Col4 { get => S(); set => Set(value); }
            public string Tabelle1Col5 { get => S(); set => Set(value); }
            public string Tabelle1Col6 { get => S(); set => Set(value); }
            public string Tabelle1Col7 { get => S(); set => Set(value); }
            public string Tabelle1Col8 { get => S(); set => Set(value); }
            public string Tabelle1Col9 { get => S(); set => Set(value); }
            public string TotalExklMwst { get => S(); set => Set(value); }
            public string TotalInklMwst { get => S(); set => Set(value); }
            public string TextGruss { get => S(); set => Set(value); }
            public string TextDatum { get => S(); set => Set(value); }
            public string TextOrt { get => S(); set => Set(value); }
            public string TextUnterschrift { get => S(); set => Set(value); }
            public string TextSeite { get => S(); set => Set(value); }
            public string TextVon { get => S(); set => Set(value); }
        }

        public class UnterschriftDataTable : ReportingTable<UnterschriftRow>
        {
            public UnterschriftDataTable() : base("Unterschrift", b => new UnterschriftRow(b)) { }
            public UnterschriftRow NewUnterschriftRow() => NewTypedRow();
            public void AddUnterschriftRow(UnterschriftRow row) => Rows.Add(row);
        }

        public class UnterschriftRow : ReportingRow
        {
            internal UnterschriftRow(DataRowBuilder builder) : base(builder) { }
            public string Text { get => S(); set => Set(value); }
            public string Name { get => S(); set => Set(value); }
        }
    }
}
