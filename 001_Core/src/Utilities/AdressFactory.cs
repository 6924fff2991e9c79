/*
 * Swiss address rules: the letter salutation and the person line of the postal address from the
 * contact's Anrede (the values of the Anrede list in EditControl), the ISO country code of a
 * country name, the name of the debtor on the payment slip, and street and house number split
 * apart. Texts are built in German and translated through SprachFactory into the given language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DataAccess.Models;

namespace Core.Utilities
{
    public static class AdressFactory
    {
        private const string DamenUndHerren = "Sehr geehrte Damen und Herren";

        /// <summary>
        /// Anreden that are a title of the person ("Herr", "Frau Dr.", "Familie" ...): the
        /// salutation is "Sehr geehrter/geehrte" + Anrede + name, the address line Anrede + name.
        /// </summary>
        private static readonly string[] _titel =
        {
            "Herr", "Frau", "Frau und Herr", "Herr und Frau", "Frau, Herr", "Herr, Frau", "Familie",
            "Herr Dr.", "Frau Dr.", "Herr Prof. Dr.", "Frau Prof. Dr."
        };

        /// <summary>
        /// Familiar greetings, followed by the first name.
        /// </summary>
        private static readonly string[] _duzen =
        {
            "Lieber", "Liebe", "Geschätzter", "Geschätzte", "Hallo", "Sali", "Hi", "Grüezi", "Ciao"
        };

        private static readonly Dictionary<string, string> _laender = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Schweiz", "CH" }, { "Suisse", "CH" }, { "Svizzera", "CH" }, { "Switzerland", "CH" },
            { "Liechtenstein", "LI" }, { "FL", "LI" },
            { "Deutschland", "DE" }, { "Allemagne", "DE" }, { "Germania", "DE" }, { "Germany", "DE" }, { "D", "DE" },
            { "Österreich", "AT" }, { "Oesterreich", "AT" }, { "Autriche", "AT" }, { "Austria", "AT" }, { "A", "AT" },
            { "Frankreich", "FR" }, { "France", "FR" }, { "Francia", "FR" }, { "F", "FR" },
            { "Italien", "IT" }, { "Italie", "IT" }, { "Italia", "IT" }, { "Italy", "IT" }, { "I", "IT" },
            { "Spanien", "ES" }, { "Portugal", "PT" }, { "Niederlande", "NL" }, { "Holland", "NL" },
            { "Belgien", "BE" }, { "Luxemburg", "LU" }, { "Grossbritannien", "GB" }, { "Großbritannien", "GB" },
            { "England", "GB" }, { "Vereinigtes Königreich", "GB" }, { "USA", "US" }, { "Vereinigte Staaten", "US" },
            { "Dänemark", "DK" }, { "Schweden", "SE" }, { "Norwegen", "NO" }, { "Finnland", "FI" },
            { "Polen", "PL" }, { "Tschechien", "CZ" }, { "Slowakei", "SK" }, { "Ungarn", "HU" },
            { "Slowenien", "SI" }, { "Kroatien", "HR" }, { "Serbien", "RS" }, { "Griechenland", "GR" },
            { "Türkei", "TR" }, { "Irland", "IE" }, { "Kanada", "CA" }
        };

        /// <summary>
        /// Salutation of a letter or mail, e.g. "Sehr geehrter Herr Muster" or "Liebe Anna"; without
        /// an Anrede or a name "Sehr geehrte Damen und Herren".
        /// </summary>
        public static string GetAnrede(string anrede, string vorname, string name, string sprache)
        {
            anrede = (anrede ?? "").Trim();
            vorname = (vorname ?? "").Trim();
            name = (name ?? "").Trim();
            var person = (vorname + " " + name).Trim();

            if (anrede.StartsWith("Sehr geehrte"))
                return SprachFactory.Get(anrede, sprache);
            if (anrede == "" || person == "")
                return SprachFactory.Get(DamenUndHerren, sprache);

            if (_titel.Contains(anrede))
            {
                var geehrt = anrede.StartsWith("Herr") ? "Sehr geehrter " : "Sehr geehrte ";
                return SprachFactory.Get(geehrt + anrede, sprache) + " " + (name != "" ? name : vorname);
            }
            if (_duzen.Contains(anrede))
                return SprachFactory.Get(anrede, sprache) + " " + (vorname != "" ? vorname : name);
            if (anrede == "Guten Tag")
                return SprachFactory.Get(anrede, sprache) + " " + person;
            if (anrede.StartsWith("Guten Tag") || anrede == "Liebe Familie")
                return SprachFactory.Get(anrede, sprache) + " " + (name != "" ? name : vorname);

            return SprachFactory.Get(DamenUndHerren, sprache);
        }

        /// <summary>
        /// Person line of the postal address. At a firm the title stands before the name ("Herr
        /// Hans Muster"); a private address, as the Swiss Post writes it, has the title on a line
        /// of its own above the name. Greetings are no titles: they give the name alone. Without a
        /// name the result is "".
        /// </summary>
        public static string GetPostAnrede(string anrede, string vorname, string name, string firmenname, string sprache)
        {
            anrede = (anrede ?? "").Trim();
            var person = ((vorname ?? "").Trim() + " " + (name ?? "").Trim()).Trim();
            if (person == "") return "";

            if (anrede.StartsWith("Guten Tag "))
                anrede = anrede.Substring("Guten Tag ".Length).Trim();
            if (!_titel.Contains(anrede))
                return person;

            var titel = SprachFactory.Get(anrede, sprache);
            if (_isFirma(firmenname))
                return titel + " " + person;
            return titel + Environment.NewLine + person;
        }

        /// <summary>
        /// ISO 3166 code of a country given by its name (German, French, Italian or English) or by
        /// its code; an empty or unknown country gives defaultIso.
        /// </summary>
        public static string GetIsoLandbyName(string land, string defaultIso)
        {
            land = (land ?? "").Trim();
            if (land == "") return defaultIso;
            if (_laender.TryGetValue(land, out var iso)) return iso;

            foreach (var culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo region;
                try
                {
                    region = new RegionInfo(culture.Name);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                if (string.Equals(region.TwoLetterISORegionName, land, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(region.EnglishName, land, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(region.NativeName, land, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(region.DisplayName, land, StringComparison.OrdinalIgnoreCase))
                {
                    return region.TwoLetterISORegionName.ToUpper();
                }
            }
            return defaultIso;
        }

        /// <summary>
        /// The firm of the contact, or for a private contact first and last name.
        /// </summary>
        public static string GetNameOderFirma(Kontakt kontakt)
        {
            if (_isFirma(kontakt.Firmenname))
                return kontakt.Firmenname.Trim();
            return ((kontakt.Vorname ?? "").Trim() + " " + (kontakt.Name ?? "").Trim()).Trim();
        }

        /// <summary>
        /// "Bahnhofstrasse 12a" gives "Bahnhofstrasse"; an address without a house number at its
        /// end is returned whole.
        /// </summary>
        public static string GetStrasseOhneNummer(string adresse)
        {
            var match = _matchStrasse(adresse);
            return match.Success ? match.Groups["strasse"].Value.Trim() : (adresse ?? "").Trim();
        }

        /// <summary>
        /// "Bahnhofstrasse 12a" gives "12a", "Route de Genève 7 - 9" gives "7 - 9"; without a house
        /// number "".
        /// </summary>
        public static string GetStrassenNummer(string adresse)
        {
            var match = _matchStrasse(adresse);
            return match.Success ? match.Groups["nummer"].Value.Trim() : "";
        }

        private static Match _matchStrasse(string adresse)
        {
            return Regex.Match((adresse ?? "").Trim(),
                @"^(?<strasse>.*?\D)\s*(?<nummer>\d+\s?[a-zA-Z]?(\s?[-/]\s?\d+\s?[a-zA-Z]?)?)$");
        }

        private static bool _isFirma(string firmenname)
        {
            var firma = (firmenname ?? "").Trim();
            return firma != "" && firma != "-" && firma.ToLower() != "privat";
        }
    }
}
