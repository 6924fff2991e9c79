/*
 * Reads a bank notification file in camt.054 XML form and turns its entries into incoming
 * payments. Load removes the default namespace, checks the text for the camt.054 marker, and walks
 * every entry. It keeps only payment entries of family RCDT or RRCT with sub-family VCOM. Each
 * transaction detail under such an entry becomes one payment, with the entry's value date, the
 * detail's amount and its creditor reference. GetZahlungsList hands out the collected list
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Core.Utilities;

namespace Core.ESR
{
    public class Camt054Factory
    {
        private XmlDocument _xml;
        /// <summary>
        /// Filled only by Load and never cleared, so a second Load on the same instance appends to
        /// the payments already held.
        /// </summary>
        private readonly List<ZahlungenFactory.Zahlung> _zahlungen = new List<ZahlungenFactory.Zahlung>();

        public Camt054Factory()
        {
        }

        public void Load(string file)
        {
            // With no resolver, external DTDs or entities referenced by the file are not fetched
            // while parsing.
            _xml = new XmlDocument { XmlResolver = null };

            // Renaming every " xmlns=" attribute removes the default namespace, so the unprefixed
            // XPath queries below can match. The marker test that follows is ordinal and therefore
            // case-sensitive.
            var text = Regex.Replace(File.ReadAllText(file), @" xmlns=", @" xmlnold=", RegexOptions.IgnoreCase);
            if (text.IndexOf("camt.054", StringComparison.Ordinal) == -1)
                throw new MsgException("Bitte verwenden Sie die Camt.054 Datei aus der Onlinebank.", "Fehler");

            _xml.LoadXml(text);
            var nodes = _xml.SelectNodes("/Document/BkToCstmrDbtCdtNtfctn/Ntfctn/Ntry");
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    var valutaString = node.SelectSingleNode("ValDt/Dt")?.InnerText;
                    // A missing value date passes null to DateTime.Parse, which throws and ends
                    // Load; payments added from earlier entries stay in the list.
                    var valuta = DateTime.Parse(valutaString);
                    var bkTxCdDomnCd = node.SelectSingleNode("BkTxCd/Domn/Cd")?.InnerText;
                    var bkTxCdDomnFamlyCd = node.SelectSingleNode("BkTxCd/Domn/Fmly/Cd")?.InnerText;
                    var bkTxCdDomnFamlySubFmlyCd = node.SelectSingleNode("BkTxCd/Domn/Fmly/SubFmlyCd")?.InnerText;

                    // allgemeiner Filter (Zahlungen allgemein)
                    if (bkTxCdDomnCd == "PMNT")
                    {
                        // Bare Incoming Credit Transfer (ECO)
                        // Bare Reversed Outgoing Credit Transfer debit (ECO)

                        if (bkTxCdDomnFamlyCd == "RCDT" || bkTxCdDomnFamlyCd == "RRCT")
                        {
                            if (bkTxCdDomnFamlySubFmlyCd == "VCOM")
                            {
                                var ntryDtlsNodes = node.SelectNodes("NtryDtls");
                                if (ntryDtlsNodes != null)
                                {
                                    foreach (XmlNode ntryDtlsNode in ntryDtlsNodes)
                                    {
                                        var txDtlsNodes = ntryDtlsNode.SelectNodes("TxDtls");
                                        if (txDtlsNodes != null)
                                        {
                                            foreach (XmlNode txDtlsNode in txDtlsNodes)
                                            {
                                                // The amount is parsed with the de-CH culture. If
                                                // the Amt node is missing, the ?. chain yields null
                                                // and decimal.Parse throws.
                                                var betrag = decimal.Parse(txDtlsNode.SelectSingleNode("Amt")?.InnerText.Trim(), CultureInfo.GetCultureInfo("de-CH"));
                                                // A detail without a structured creditor reference
                                                // produces a payment whose Referenznummer is null.
                                                var referenznummer = txDtlsNode.SelectSingleNode("RmtInf/Strd/CdtrRefInf/Ref")?.InnerText;

                                                _zahlungen.Add(new ZahlungenFactory.Zahlung { Valuta = valuta, Betrag = betrag, Referenznummer = referenznummer });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public List<ZahlungenFactory.Zahlung> GetZahlungsList()
        {
            // Returns the live list rather than a copy, so later Load calls and caller changes
            // affect the same object.
            return _zahlungen;
        }
    }
}
