/*
 * Texts and fixed values of the main window: captions of the period choice and the values that
 * OfferteRepository, RechnungRepository and DocumentRepository.GetListView parse, the error and
 * question texts of the list buttons, the mail text of F11 and the condition that colours
 * cancelled and reminded invoices in the invoice list.
 */
namespace PrimeOffertenRechnungen
{
    internal static class SRD
    {
        // Zeitraum der Listen: Werte wie in GetListView und im Setting DataListTimeRange
        public const string PeriodeSearch7 = "7";
        public const string PeriodeSearch14 = "14";
        public const string PeriodeSearch30 = "30";
        public const string PeriodeSearch60 = "60";
        public const string PeriodeSearch90 = "90";
        public const string PeriodeSearch180 = "180";
        public const string PeriodeSearch360 = "365";
        public const string PeriodeSearch720 = "730";
        public const string PeriodeSearchAll = "all";

        public const string LblSearchfieldPeriodWeek = "1 Woche";
        public const string LblSearchfieldPeriodTwoWeeks = "2 Wochen";
        public const string LblSearchfieldPeriodMonth = "1 Monat";
        public const string LblSearchfieldPeriodTwoMonth = "2 Monate";
        public const string LblSearchfieldPeriodThreeMonth = "3 Monate";
        public const string LblSearchfieldPeriodHalfYear = "6 Monate";
        public const string LblSearchfieldPeriodYear = "1 Jahr";
        public const string LblSearchfieldPeriodTwoYears = "2 Jahre";
        public const string LblSearchfieldPeriodAll = "Alle";

        // Rechnungsliste: storniert (300) und Mahnung 1 bis 3 verschickt (500, 600, 700);
        // RechnungStatus ist der Code des Status in RechnungDTO
        public const string RechnungStornoMahnung = "[RechnungStatus] = 300 OR [RechnungStatus] = 500 OR [RechnungStatus] = 600 OR [RechnungStatus] = 700";

        // Fragen und Fehlermeldungen (ExceptionForm zeigt den Text in Klammern hinter der Meldung)
        public const string QueryMsgSureToDelete = "Wollen Sie wirklich löschen?";
        public const string QueryTitelSureToDelete = "Löschen";
        public const string QueryMsgVersionExists = "Diese Version der Offerte existiert bereits.";
        public const string QueryTitelVersionExists = "Version";
        public const string ErrorMsgDataPageSaveTitle = "beim Löschen";
        public const string ActionDataPageCopyError = "beim Kopieren";
        public const string ActionDataPageVersionError = "beim Erstellen der neuen Version";
        public const string InfoDocumentOpen = "beim Öffnen des Dokuments";
        public const string InfoDocumentExport = "beim Exportieren des Dokuments";

        // Mail an den Kontakt (F11): Sprache der Anrede und Text nach der Anrede
        public const string SalutionAnredeFamily = "DE";
        public const string StringMailText = "{nl}{nl}{nl}{nl}Freundliche Grüsse";
    }
}
