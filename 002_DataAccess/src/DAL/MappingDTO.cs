/*
 * Registers every AutoMapper mapping between the stored billing records and the flat objects used
 * for screens, lists, exports and imports, all inside the profile's constructor. Most maps copy
 * same-named properties by convention, and the ForMember calls replace a flattened field with a
 * value read from a related record, such as a status text, a contact field or a lookup name.
 * Several maps build display texts by joining contact and invoice values. Two maps run in reverse,
 * so imported article and contact rows can be turned back into stored records.
 */
using AutoMapper;
using DataAccess.DTO;
using DataAccess.Models;

namespace DataAccess.DAL
{
    /// <summary>
    /// Mapping aller DTO-Klassen
    /// </summary>
    public class MappingDTO : Profile
    {
        /// <summary>
        /// Definition der DTO-Mappings
        /// </summary>
        public MappingDTO()
        {
            // Status is split into two fields: RechnungStatus carries the status code and
            // RechnungStatusD the readable status text. Name joins first and last name with a
            // space and then trims, so a contact with an empty first name and the last name
            // "Meier" gives "Meier" rather than " Meier".
            CreateMap<Rechnung, RechnungDTO>()
                .ForMember(d => d.RechnungStatus, opt => opt.MapFrom(c => c.RechnungStatus.Code))
                .ForMember(d => d.RechnungStatusD, opt => opt.MapFrom(c => c.RechnungStatus.Status))
                .ForMember(d => d.LieferStatusD, opt => opt.MapFrom(c => c.LieferStatus.Status))
                .ForMember(d => d.KundenNr, opt => opt.MapFrom(c => c.Kontakt.KundenNr))
                .ForMember(d => d.Firma, opt => opt.MapFrom(c => c.Kontakt.Firmenname))
                .ForMember(d => d.Name, opt => opt.MapFrom(c => (c.Kontakt.Vorname + " " + c.Kontakt.Name).Trim()));

            // Uses the same field rules as the invoice display map, so the two have to be changed
            // together to keep open items and the invoice list consistent.
            CreateMap<Rechnung, RechnungOffenePostenDTO>()
                .ForMember(d => d.RechnungStatus, opt => opt.MapFrom(c => c.RechnungStatus.Code))
                .ForMember(d => d.RechnungStatusD, opt => opt.MapFrom(c => c.RechnungStatus.Status))
                .ForMember(d => d.LieferStatusD, opt => opt.MapFrom(c => c.LieferStatus.Status))
                .ForMember(d => d.KundenNr, opt => opt.MapFrom(c => c.Kontakt.KundenNr))
                .ForMember(d => d.Firma, opt => opt.MapFrom(c => c.Kontakt.Firmenname))
                .ForMember(d => d.Name, opt => opt.MapFrom(c => (c.Kontakt.Vorname + " " + c.Kontakt.Name).Trim()));

            // Display joins the invoice number and amount; number 1042 gives "Nr. 1042; Betrag: "
            // followed by the amount, which string concatenation formats in the current culture.
            CreateMap<Rechnung, RechnungSmallDTO>()
                .ForMember(d => d.Display, opt => opt.MapFrom(c => "Nr. " + c.RechnungsNr + "; Betrag: " + c.Betrag))
                .ForMember(d => d.Status, opt => opt.MapFrom(c => c.RechnungStatus.Status))
                .ForMember(d => d.Firma, opt => opt.MapFrom(c => c.Kontakt.Firmenname))
                .ForMember(d => d.Name, opt => opt.MapFrom(c => (c.Kontakt.Vorname + " " + c.Kontakt.Name).Trim()));

            // Maps only the status code, not the status text, and takes company and person name
            // from the linked contact.
            CreateMap<Rechnung, RechnungStatistikDTO>()
                .ForMember(d => d.RechnungStatus, opt => opt.MapFrom(c => c.RechnungStatus.Code))
                .ForMember(d => d.Firma, opt => opt.MapFrom(c => c.Kontakt.Firmenname))
                .ForMember(d => d.Name, opt => opt.MapFrom(c => (c.Kontakt.Vorname + " " + c.Kontakt.Name).Trim()));

            CreateMap<Offerte, OfferteDTO>()
                .ForMember(d => d.OffertenStatusD, opt => opt.MapFrom(c => c.OffertenStatus.Status))
                .ForMember(d => d.KundenNr, opt => opt.MapFrom(c => c.Kontakt.KundenNr))
                .ForMember(d => d.Firma, opt => opt.MapFrom(c => c.Kontakt.Firmenname))
                .ForMember(d => d.Name, opt => opt.MapFrom(c => (c.Kontakt.Vorname + " " + c.Kontakt.Name).Trim()));

            // Display joins customer number, company and trimmed full name with "; ", so an empty
            // company still leaves its separators, as in "17; ; Anna Meier".
            CreateMap<Kontakt, KontaktSmallDTO>()
                .ForMember(d => d.Display, opt => opt.MapFrom(c => c.KundenNr + "; " + c.Firmenname + "; " + (c.Vorname + " " + c.Name).Trim()))
                .ForMember(d => d.Firma, opt => opt.MapFrom(c => c.Firmenname))
                .ForMember(d => d.Zusatz, opt => opt.MapFrom(c => c.FirmaAdressZusatz));

            // Flattens the contact's full postal address and the readable status, delivery and
            // payment names into the export row, so the export needs no further lookups.
            CreateMap<Rechnung, RechnungExportDTO>()
                .ForMember(d => d.RechnungStatusD, opt => opt.MapFrom(c => c.RechnungStatus.Status))
                .ForMember(d => d.LieferStatusD, opt => opt.MapFrom(c => c.LieferStatus.Status))
                .ForMember(d => d.LieferArtD, opt => opt.MapFrom(c => c.LieferArt.Name))
                .ForMember(d => d.ZahlungsArtD, opt => opt.MapFrom(c => c.ZahlungsArt.Name))
                .ForMember(d => d.KundenNr, opt => opt.MapFrom(c => c.Kontakt.KundenNr))
                .ForMember(d => d.Firmenname, opt => opt.MapFrom(c => c.Kontakt.Firmenname))
                .ForMember(d => d.Anrede, opt => opt.MapFrom(c => c.Kontakt.Anrede))
                .ForMember(d => d.Vorname, opt => opt.MapFrom(c => c.Kontakt.Vorname))
                .ForMember(d => d.Name, opt => opt.MapFrom(c => c.Kontakt.Name))
                .ForMember(d => d.Adresse, opt => opt.MapFrom(c => c.Kontakt.Adresse))
                .ForMember(d => d.Postfach, opt => opt.MapFrom(c => c.Kontakt.Postfach))
                .ForMember(d => d.Plz, opt => opt.MapFrom(c => c.Kontakt.Plz))
                .ForMember(d => d.Ort, opt => opt.MapFrom(c => c.Kontakt.Ort))
                .ForMember(d => d.Land, opt => opt.MapFrom(c => c.Kontakt.Land));

            CreateMap<Offerte, OfferteExportDTO>()
                .ForMember(d => d.OffertenStatusD, opt => opt.MapFrom(c => c.OffertenStatus.Status))
                .ForMember(d => d.KundenNr, opt => opt.MapFrom(c => c.Kontakt.KundenNr))
                .ForMember(d => d.Firmenname, opt => opt.MapFrom(c => c.Kontakt.Firmenname))
                .ForMember(d => d.Anrede, opt => opt.MapFrom(c => c.Kontakt.Anrede))
                .ForMember(d => d.Vorname, opt => opt.MapFrom(c => c.Kontakt.Vorname))
                .ForMember(d => d.Name, opt => opt.MapFrom(c => c.Kontakt.Name))
                .ForMember(d => d.Adresse, opt => opt.MapFrom(c => c.Kontakt.Adresse))
                .ForMember(d => d.Postfach, opt => opt.MapFrom(c => c.Kontakt.Postfach))
                .ForMember(d => d.Plz, opt => opt.MapFrom(c => c.Kontakt.Plz))
                .ForMember(d => d.Ort, opt => opt.MapFrom(c => c.Kontakt.Ort))
                .ForMember(d => d.Land, opt => opt.MapFrom(c => c.Kontakt.Land));

            // Replaces the related VAT, unit and currency objects with plain values: the VAT
            // percentage and the unit and currency names.
            CreateMap<Artikel, ArtikelExportDTO>()
                .ForMember(d => d.Mwst, opt => opt.MapFrom(c => c.Mwst.Prozent))
                .ForMember(d => d.Einheit, opt => opt.MapFrom(c => c.Einheit.Name))
                .ForMember(d => d.Waehrung, opt => opt.MapFrom(c => c.Waehrung.Name));

            // The import row holds VAT, unit and currency only as the flat values from the export
            // map, so these three related objects are ignored here and left untouched by this map.
            CreateMap<ArtikelExportDTO, Artikel>()
                .ForMember(d => d.Mwst, opt => opt.Ignore())
                .ForMember(d => d.Einheit, opt => opt.Ignore())
                .ForMember(d => d.Waehrung, opt => opt.Ignore());

            // The list map and both directions of the contact export map rely only on matching
            // property names, so renaming a property on either side silently drops that field.
            CreateMap<Kontakt, KontaktListDTO>();
            CreateMap<Kontakt, KontaktExportDTO>();
            CreateMap<KontaktExportDTO, Kontakt>();
            CreateMap<Mitarbeiter, KontaktListDTO>();
            CreateMap<Mitarbeiter, MitarbeiterSmallDTO>();

            // Unlike the invoice maps, this checks for a missing contact or invoice and then
            // yields an empty string instead of a display text; otherwise the texts are built the
            // same way as the contact and small invoice displays.
            CreateMap<AboRechnung, AboRechnungDTO>()
                .ForMember(d => d.Empfänger, opt => opt.MapFrom(c => c.Kontakt != null ? (c.Kontakt.KundenNr + "; " + c.Kontakt.Firmenname + "; " + (c.Kontakt.Vorname + " " + c.Kontakt.Name).Trim()) : ""))
                .ForMember(d => d.RechnungDisplay, opt => opt.MapFrom(c => c.Rechnung != null ? ("Nr. " + c.Rechnung.RechnungsNr + "; Betrag: " + c.Rechnung.Betrag) : ""));

            // Invoice line items map both ways for the small and full objects, so edited lines can
            // be written back to the record.
            CreateMap<RechnungArtikel, RechnungArtikelSmallDTO>();
            CreateMap<RechnungArtikelSmallDTO, RechnungArtikel>();
            CreateMap<RechnungArtikel, RechnungArtikelDTO>();
            CreateMap<RechnungArtikelDTO, RechnungArtikel>();

            CreateMap<Artikel, ArtikelDTO>();
            CreateMap<Artikel, ArtikelListDTO>();

            CreateMap<Setting, SettingDTO>();
            CreateMap<Counter, CounterDTO>();
            // Copies imported base-data values onto a stored setting by matching property names.
            CreateMap<PrimeDataSetting, Setting>();

            CreateMap<Document, DocumentDTO>();

            CreateMap<Einheit, EinheitDTO>();

            CreateMap<Waehrung, WaehrungDTO>();

            CreateMap<Mwst, MwstDTO>();

            // A booking without a linked invoice gets invoice number 0, so 0 stands for "no
            // invoice" in the booking list.
            CreateMap<Buchung, BuchungDTO>()
                .ForMember(d => d.RechnungNr, opt => opt.MapFrom(c => c.Rechnung != null ? c.Rechnung.RechnungsNr : 0));

            // Lookup tables map one-to-one by property name for selection lists.
            CreateMap<LieferStatus, LieferStatusDTO>();
            CreateMap<RechnungStatus, RechnungStatusDTO>();
            CreateMap<OffertenStatus, OffertenStatusDTO>();
            CreateMap<LieferArt, LieferArtDTO>();
            CreateMap<ZahlungsArt, ZahlungsArtDTO>();
        }
    }
}
