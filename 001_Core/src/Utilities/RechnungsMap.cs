/*
 * Turns invoice export records into CSV columns. Each Map call binds one property to a fixed
 * German heading, and the columns come out in the order of the calls, so moving a line moves its
 * column.
 */
using CsvHelper.Configuration;
using DataAccess.DTO;

namespace Core.Utilities
{
    public sealed class RechnungsMap : ClassMap<RechnungExportDTO>
    {
        public RechnungsMap()
        {           
            // Both number columns use PrimeLongConverter and fall back to 0 when a field is empty
            // on reading. The date columns go through PrimeDateToStringConverter, and all other
            // fields use CsvHelper's default conversion.
            Map(m => m.RechnungsNr, true).Name("RechnungsNr").Default(0).TypeConverter<PrimeLongConverter>();
            Map(m => m.Datum, true).Name("Datum").TypeConverter<PrimeDateToStringConverter>();
            // Valuta is written under the heading Zahlungsdatum, so here the heading does not
            // match the property name.
            Map(m => m.Valuta, true).Name("Zahlungsdatum").TypeConverter<PrimeDateToStringConverter>();
            Map(m => m.RechnungStatusD, true).Name("Rechnungsstatus");
            Map(m => m.ZahlungsArtD, true).Name("Zahlungsart");
            Map(m => m.LieferStatusD, true).Name("Lieferstatus");
            
            Map(m => m.Betrag, true).Name("Betrag inkl MWST");
            Map(m => m.Waehrung, true).Name("Währung");

            Map(m => m.KundenNr, true).Name("KundenNr").Default(0).TypeConverter<PrimeLongConverter>();
            Map(m => m.Firmenname, true).Name("Firma");
            Map(m => m.Anrede, true).Name("Anrede");
            Map(m => m.Vorname, true).Name("Vorname");
            Map(m => m.Name, true).Name("Name");
            Map(m => m.Adresse, true).Name("Adresse");
            Map(m => m.Postfach, true).Name("Postfach");
            Map(m => m.Plz, true).Name("Plz");
            Map(m => m.Ort, true).Name("Ort");
            Map(m => m.Land, true).Name("Land");

            Map(m => m.Objekt, true).Name("Objekt");
            Map(m => m.IhreReferenz, true).Name("Ihre Referenz");
            Map(m => m.UnsereReferenz, true).Name("Unsere Referenz");
            Map(m => m.LieferArtD, true).Name("Lieferart");
            Map(m => m.PaketNr, true).Name("PaketNr");

            Map(m => m.Notiz, true).Name("Rechnungs Notiz");

        }
    }
}
