/*
 * Models the data of a Swiss QR payment slip and renders it as the line-based text a QR code
 * carries. Iban, Contact and Reference each check their input in their constructors and throw
 * their own exception type, so a SwissQrCode is only built from parts that passed those checks.
 * Its own constructor adds rules that span parts, such as a QR-IBAN needing a reference type other
 * than NON. ToString then writes the header, IBAN, creditor, ultimate creditor, amount, currency,
 * debtor, reference and closing EPD line, each ended by CRLF.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Numerics;

namespace Core.ESR
{
    public class SwissQrCode
    {
        /// <summary>
        /// The numeric values never reach the payload, because ToString writes the member name
        /// "CHF" or "EUR".
        /// </summary>
        public enum Currency
        {
            CHF = 756,
            EUR = 978
        }

        private readonly string _alternativeProcedure1;
        private readonly string _alternativeProcedure2;
        private readonly Iban _iban;
        private readonly decimal? _amount;
        private readonly Contact _creditor;
        private readonly Contact _ultimateCreditor;
        private readonly Contact _debitor;
        private readonly Currency _currency;
        private readonly DateTime? _requestedDateOfPayment;
        private readonly Reference _reference;

        /// <summary>
        /// Every field ends with CRLF, and empty fields still get their line break, so each field
        /// keeps a fixed line position.
        /// </summary>
        private readonly string _br = "\r\n";

        public SwissQrCode(Iban iban, Currency currency, Contact creditor, Reference reference, Contact debitor = null, decimal? amount = null, DateTime? requestedDateOfPayment = null, Contact ultimateCreditor = null, string alternativeProcedure1 = null, string alternativeProcedure2 = null)
        {
            _iban = iban;
            _creditor = creditor;
            _ultimateCreditor = ultimateCreditor;

            // The amount as written to the payload, with the point and two decimals, may have at
            // most 12 characters. For example, 123456789.50 has 12 and passes, while 1234567890
            // is written as 1234567890.00 with 13 and throws.
            if (amount.HasValue && string.Format(CultureInfo.InvariantCulture, "{0:0.00}", amount.Value).Length > 12)
            {
                throw new SwissQrCodeException("Amount (including decimals) must be shorter than 13 places.");
            }

            _amount = amount;
            _currency = currency;
            _requestedDateOfPayment = requestedDateOfPayment;
            _debitor = debitor;

            // A QR-IBAN needs a structured reference, so only the reference type NON is refused
            // here.
            if (iban.IsQrIban && reference.RefType.Equals(Reference.ReferenceType.NON))
            {
                throw new SwissQrCodeException("If QR-IBAN is used, you have to choose \"QRR\" or \"SCOR\" as reference type!");
            }

            _reference = reference;

            if (alternativeProcedure1 != null && alternativeProcedure1.Length > 100)
            {
                throw new SwissQrCodeException("Alternative procedure information block 1 must be shorter than 101 chars.");
            }

            _alternativeProcedure1 = alternativeProcedure1;

            if (alternativeProcedure2 != null && alternativeProcedure2.Length > 100)
            {
                throw new SwissQrCodeException("Alternative procedure information block 2 must be shorter than 101 chars.");
            }

            _alternativeProcedure2 = alternativeProcedure2;
        }

        public override string ToString()
        {
            // These are the header lines of the QR-bill format: type, version and coding type,
            // written as constant texts.
            string str = "SPC" + _br;
            str += "0200" + _br;
            str += "1" + _br;
            str += _iban?.ToString() + _br;
            str += _creditor.ToString();
            // Without an ultimate creditor, seven empty lines are written, the same count
            // Contact.ToString produces, so later fields keep their positions; a missing debtor
            // below is handled the same way.
            str += _ultimateCreditor != null ? _ultimateCreditor.ToString() : string.Concat(Enumerable.Repeat(_br, 7));
            // Always two decimals with a point, so 50 becomes "50.00" and 1234.5 becomes
            // "1234.50"; without an amount the line stays empty.
            str += (_amount.HasValue ? string.Format(CultureInfo.InvariantCulture, "{0:0.00}", _amount) : string.Empty) + _br;
            str += _currency + _br;
            str += _debitor != null ? _debitor.ToString() : string.Concat(Enumerable.Repeat(_br, 7));
            // The reference type name is followed by the reference and the unstructured message,
            // each written as an empty line when absent.
            str += _reference.RefType + _br;
            str += (!string.IsNullOrEmpty(_reference.ReferenceText) ? _reference.ReferenceText : string.Empty) + _br;
            str += (!string.IsNullOrEmpty(_reference.UnstructureMessage) ? _reference.UnstructureMessage : string.Empty) + _br;
            // "EPD" closes the payment data and is followed by an empty line and the alternative
            // procedure lines, the first written as an empty line when absent.
            str += "EPD" + _br;
            str += _br;
            str += (_alternativeProcedure1 ?? string.Empty) + _br;
            if (_alternativeProcedure2 != null) str += _alternativeProcedure2 + _br;

            return str;
        }

        public class SwissQrCodeException : Exception
        {
            public SwissQrCodeException()
            {
            }

            public SwissQrCodeException(string message)
                : base(message)
            {
            }

            public SwissQrCodeException(string message, Exception inner)
                : base(message, inner)
            {
            }
        }

        public class Reference
        {
            public enum ReferenceType
            {
                QRR,
                SCOR,
                NON
            }

            public enum ReferenceTextType
            {
                QrReference,
                CreditorReferenceIso11649
            }

            public class SwissQrCodeReferenceException : Exception
            {
                public SwissQrCodeReferenceException()
                {
                }

                public SwissQrCodeReferenceException(string message)
                    : base(message)
                {
                }

                public SwissQrCodeReferenceException(string message, Exception inner)
                    : base(message, inner)
                {
                }
            }

            private readonly string _reference;
            private readonly string _unstructuredMessage;
            private readonly ReferenceTextType? _referenceTextType;

            public Reference(ReferenceType referenceType, string reference = null, ReferenceTextType? referenceTextType = null, string unstructuredMessage = null)
            {
                RefType = referenceType;
                _referenceTextType = referenceTextType;

                // Checks run in this order: a reference under NON is refused, a reference under
                // QRR or SCOR needs a text type, and the format rules below apply only to the text
                // type given.
                if (referenceType.Equals(ReferenceType.NON) && reference != null)
                {
                    throw new SwissQrCodeReferenceException("Reference is only allowed when referenceType not equals \"NON\"");
                }

                if (!referenceType.Equals(ReferenceType.NON) && reference != null && referenceTextType == null)
                {
                    throw new SwissQrCodeReferenceException("You have to set an ReferenceTextType when using the reference text.");
                }

                // When referenceTextType is null, Equals on the nullable returns false, so the
                // length, digit and checksum tests below are all skipped.
                if (referenceTextType.Equals(ReferenceTextType.QrReference) && reference != null && reference.Length > 27)
                {
                    throw new SwissQrCodeReferenceException("QR-references have to be shorter than 28 chars.");
                }

                // The digit test runs before the checksum, so ChecksumMod10 only ever sees digit
                // strings from here.
                if (referenceTextType.Equals(ReferenceTextType.QrReference) && reference != null && !Regex.IsMatch(reference, @"^[0-9]+$"))
                {
                    throw new SwissQrCodeReferenceException("QR-reference must exist out of digits only.");
                }

                if (referenceTextType.Equals(ReferenceTextType.QrReference) && reference != null && !ChecksumMod10(reference))
                {
                    throw new SwissQrCodeReferenceException("QR-references is invalid. Checksum error.");
                }

                if (referenceTextType.Equals(ReferenceTextType.CreditorReferenceIso11649) && reference != null && reference.Length > 25)
                {
                    throw new SwissQrCodeReferenceException("Creditor references (ISO 11649) have to be shorter than 26 chars.");
                }

                _reference = reference;

                if (unstructuredMessage != null && unstructuredMessage.Length > 140)
                {
                    throw new SwissQrCodeReferenceException("The unstructured message must be shorter than 141 chars.");
                }

                _unstructuredMessage = unstructuredMessage;
            }

            /// <summary>
            /// Computes the mod-10 check digit of all characters except the last and compares it
            /// with the last one. A carry starts at 0 and, for each digit, becomes A[(digit +
            /// carry) % 10]; the expected check digit is (10 - carry) % 10. For "11", the digit 1
            /// gives carry A[1] = 9, so the check digit is (10 - 9) % 10 = 1, which matches and
            /// returns true; "10" returns false.
            /// </summary>
            public static bool ChecksumMod10(string digits)
            {
                // Input shorter than two characters returns false, since at least one digit must
                // precede the check digit.
                if (string.IsNullOrEmpty(digits) || digits.Length < 2) return false;

                int[] A = new[] {0, 9, 4, 6, 8, 2, 7, 1, 3, 5};
                int x;
                int c = 0;

                for (int i = 0; i < digits.Length - 1; i++)
                {
                    // Convert.ToInt32 on a char yields its character code, so subtracting '0'
                    // gives the digit value 0 to 9.
                    int v = Convert.ToInt32(digits[i]) - '0';
                    c = A[((v + c) % 10)];
                }

                x = (10 - c) % 10;

                return (x == Convert.ToInt32(digits[digits.Length - 1]) - '0');
            }

            public ReferenceType RefType { get; }

            /// <summary>
            /// Returns null for a missing or empty reference, and strips line feeds so the text
            /// cannot spill onto the next payload line.
            /// </summary>
            public string ReferenceText
            {
                get
                {
                    if (string.IsNullOrEmpty(_reference)) return null;
                    return _reference.Replace("\n", "");
                }
            }

            public string UnstructureMessage
            {
                get
                {
                    if (string.IsNullOrEmpty(_unstructuredMessage)) return null;
                    return _unstructuredMessage.Replace("\n", "");
                }
            }
        }

        public class Iban
        {
            public class SwissQrCodeIbanException : Exception
            {
                public SwissQrCodeIbanException()
                {
                }

                public SwissQrCodeIbanException(string message)
                    : base(message)
                {
                }

                public SwissQrCodeIbanException(string message, Exception inner)
                    : base(message, inner)
                {
                }
            }

            public enum IbanType
            {
                Iban,
                QrIban
            }

            private readonly string _iban;
            private readonly IbanType _ibanType;

            public Iban(string iban, IbanType ibanType)
            {
                // For this literal value all checks are skipped and the value is stored unchanged.
                if (iban.Trim().Replace(" ", "").ToUpper() != "CH0000000000000000000")
                {
                    // Checks run in order: format, then mod-97 checksum, then the CH or LI prefix.
                    if (!isValidIban(iban)) throw new SwissQrCodeIbanException("Das QR-IBAN Format ist nicht korrekt, bitte prüfen Sie diese in den Einstellungen.");
                    if (!IbanChecksumCheck(iban)) throw new SwissQrCodeIbanException("Die QR-IBAN Checksumme ist nicht korrekt, bitte prüfen Sie diese in den Einstellungen.");
                    if (!iban.ToUpper().StartsWith("CH") && !iban.ToUpper().StartsWith("LI")) throw new SwissQrCodeIbanException("The QR-IBAN muss mit CH oder LI starten, bitte prüfen Sie diese in den Einstellungen.");

                    if (ibanType == IbanType.QrIban)
                    {
                        // For a QR-IBAN, the five characters after country code and check digits
                        // are read as institutsNummer and must lie between 30000 and 31999. A
                        // compacted IBAN starting "CH1231000" gives 31000 and passes; a
                        // non-numeric part makes int.Parse throw.
                        var institutsNummer = int.Parse(iban.Replace(" ", "").Trim().Substring(4, 5));
                        if (institutsNummer < 30000 || institutsNummer > 31999)
                            throw new SwissQrCodeIbanException("Die QR-IBAN von den Einstellungen ist nicht korrekt, diese bekommen Sie von Ihrer Bank.");
                    }
                }

                _iban = iban;
                _ibanType = ibanType;
            }

            private static bool isValidIban(string iban)
            {
                // After spaces are removed, the value must be two letters, two digits, then 11 to
                // 27 letters or digits, giving a total length of 15 to 31.
                return Regex.IsMatch(iban.Replace(" ", ""), @"^[a-zA-Z]{2}[0-9]{2}[a-zA-Z0-9]{4}[a-zA-Z0-9]{7}([a-zA-Z0-9]?){0,16}$");
            }

            /// <summary>
            /// Applies the ISO 13616 mod-97 test. It moves the first four characters to the end and
            /// replaces each letter by its code minus 55 (A=10, C=12, H=17, Z=35). The digit string
            /// is parsed as a BigInteger because it far exceeds 64 bits, and the IBAN is accepted
            /// when the remainder is 1.
            /// </summary>
            public static bool IbanChecksumCheck(string iban)
            {
                var ibanUpper = iban.ToUpper().Replace(" ", "").Replace("-", "").Trim();
                var rearange = ibanUpper.Substring(4) + ibanUpper.Substring(0, 4);

                var numberConvert = rearange.Aggregate("", (current, c) => current + (char.IsLetter(c) ? (c - 55).ToString() : c.ToString()));

                var bigInt = BigInteger.Parse(numberConvert);
                return bigInt % 97 == 1;
            }

            public bool IsQrIban => _ibanType.Equals(IbanType.QrIban);

            public override string ToString()
            {
                return _iban.Replace("\n", "").Replace(" ", "").ToUpper();
            }
        }

        public class Contact
        {
            public class SwissQrCodeContactException : Exception
            {
                public SwissQrCodeContactException()
                {
                }

                public SwissQrCodeContactException(string message)
                    : base(message)
                {
                }

                public SwissQrCodeContactException(string message, Exception inner)
                    : base(message, inner)
                {
                }
            }

            private readonly string _name;
            private readonly string _street;
            private readonly string _houseNumber;
            private readonly string _zipCode;
            private readonly string _city;
            private readonly string _country;
            private readonly string _br = "\r\n";

            public Contact(string name, string zipCode, string city, string country, string streetandnr, bool absender)
            {
                // The combined street line is split first, so length limits apply to each part
                // separately; "Bahnhofstrasse 12a" yields street "Bahnhofstrasse" and house number
                // "12a". The absender flag only chooses the message prefix.
                var adr = ParseAddress(streetandnr);
                string street = adr.Item1;
                string houseNumber = adr.Item2;
                var msg = "QR-Einzahlungsschein Absender: " + Environment.NewLine;
                if (absender == false) msg = "QR-Einzahlungsschein Empfänger: " + Environment.NewLine;

                if (string.IsNullOrEmpty(name))
                {
                    throw new SwissQrCodeContactException(msg + "Der Name darf nicht leer sein.");
                }

                if (name.Length > 70)
                {
                    throw new SwissQrCodeContactException(msg + "Der Name darf nicht länger als 70 Zeichen haben.");
                }

                _name = name;

                if (!string.IsNullOrEmpty(street) && street.Length > 70)
                {
                    throw new SwissQrCodeContactException(msg + "Die Strasse darf nicht länger als 70 Zeichen haben.");
                }

                _street = street;

                if (!string.IsNullOrEmpty(houseNumber) && houseNumber.Length > 16)
                {
                    throw new SwissQrCodeContactException("House number must be shorter than 17 chars.");
                }

                _houseNumber = houseNumber;

                if (string.IsNullOrEmpty(zipCode))
                {
                    throw new SwissQrCodeContactException(msg + "Die PLZ darf nicht leer sein und nur Zahlen sind erlaubt.");
                }

                // Postal codes must be 1 to 16 digits, so letters or a country prefix are
                // rejected.
                if (zipCode.Length > 16 || !Regex.IsMatch(zipCode, @"^[0-9]+$"))
                {
                    throw new SwissQrCodeContactException(msg + "Die PLZ muss kleiner als 17 Zeichen sein. Es sind nur Zahlen erlaubt.");
                }

                _zipCode = zipCode;

                if (string.IsNullOrEmpty(city))
                {
                    throw new SwissQrCodeContactException(msg + "Der Ort darf nicht leer sein.");
                }

                if (city.Length > 35)
                {
                    throw new SwissQrCodeContactException(msg + "Der Ort muss kleiner als 36 Zeichen sein.");
                }

                _city = city;

                // The country must equal, ignoring case, the two-letter region of some specific
                // culture known to the system. It is stored as given, so "ch" is written in lower
                // case.
                if (!CultureInfo.GetCultures(CultureTypes.SpecificCultures).Any(x => new RegionInfo(x.Name).TwoLetterISORegionName.ToUpper() == country.ToUpper()))
                {
                    throw new SwissQrCodeContactException(msg + "Country must be a valid \"two letter\" country code as defined by  ISO 3166-1, but it isn't.");
                }

                _country = country;
            }

            /// <summary>
            /// Always writes exactly seven lines: address type "S", then name, street, house
            /// number, postal code, city and country, with empty fields kept as empty lines.
            /// </summary>
            public override string ToString()
            {
                string str = "S" + _br;
                str += _name.Replace("\n", "") + _br;
                str += (!string.IsNullOrEmpty(_street) ? _street.Replace("\n", "") : string.Empty) + _br;
                str += (!string.IsNullOrEmpty(_houseNumber) ? _houseNumber.Replace("\n", "") : string.Empty) + _br;
                str += (!string.IsNullOrEmpty(_zipCode) ? _zipCode.Replace("\n", "") : string.Empty) + _br;
                str += (!string.IsNullOrEmpty(_city) ? _city.Replace("\n", "") : string.Empty) + _br;
                str += _country + _br;

                return str;
            }

            public (string, string) ParseAddress(string address)
            {
                address = address.Trim();
                // Replacing "str," with "str." makes "Hauptstr, 5" read as street "Hauptstr." with
                // number "5"; afterwards one trailing period and one trailing comma are dropped.
                address = address.Replace("str,", "str.");
                if (address.EndsWith("."))
                    address = address.Substring(0, address.Length - 1);
                if (address.EndsWith(","))
                    address = address.Substring(0, address.Length - 1);

                // Accepts a leading number, so "12 Main Street" gives "12" and "Main Street". It
                // also accepts a trailing number that may carry a range or letter ("Weg 3-5",
                // "Gasse 7 b") or follow the street without a space ("Weg12").
                var re = @"^(?:(?<number>\d+[a-zA-Z]?)\s+(?<street>.+)$)|(?:(?<street>.+?)\s*[,]?\s*(?<number>\d+(?:\s*[-+_/]\s*\d+)?(?:\s*[a-zA-Z])?)$)|(?:(?<street>.+?)(?<number>\d+)$)|(?:(?<street>.+?)(?<number>\d+(?:\s*/\s*[a-zA-Z\d]+)?)$)";
                var r = Regex.Match(address, re);
                if (r.Success)
                {
                    var street = r.Groups["street"].Value.Trim();
                    string housenumber = r.Groups["number"].Value.Trim();
                    if (street.EndsWith(","))
                        street = street.TrimEnd(',');
                    return (street, housenumber);
                }

                // An address with no number, such as "Postfach", is returned whole with an empty
                // house number.
                return (address, "");
            }
        }
    }
}
