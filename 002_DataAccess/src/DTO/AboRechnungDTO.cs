/*
 * One row of the recurring invoice list. Empfänger and RechnungDisplay are filled by MappingDTO
 * from the linked contact and invoice. RepeatTypeD gives the stored repeat value the name the
 * repeat type combo box shows for it (AboRechnungRepository.GetRepeatTyps), or "Unbekannt".
 */
using System;

namespace DataAccess.DTO
{
    public class AboRechnungDTO
    {
        public Guid OID { get; set; }
        public DateTime? NextDatum { get; set; }
        public DateTime? ExecDatum { get; set; }
        public string Name { get; set; }
        public DateTime StartDatum { get; set; }
        public DateTime? EndDatum { get; set; }
        public string RepeatType { get; set; }
        public string Empfänger { get; set; }
        public string RechnungDisplay { get; set; }

        public string RepeatTypeD
        {
            get
            {
                switch (RepeatType)
                {
                    case "daily": return "Täglich";
                    case "weekly": return "Wöchentlich";
                    case "monthly": return "Monatlich";
                    case "monthlyfirst": return "Monatlich am Ersten";
                    case "monthlylast": return "Monatlich am Letzten";
                    case "yearly": return "Jährlich";
                    case "2yearly": return "Alle 2 Jahre";
                    case "3yearly": return "Alle 3 Jahre";
                    case "4yearly": return "Alle 4 Jahre";
                    case "5yearly": return "Alle 5 Jahre";
                    case "10yearly": return "Alle 10 Jahre";
                    case "2monthly": return "Alle 2 Monate";
                    case "3monthly": return "Alle 3 Monate";
                    case "6monthly": return "Alle 6 Monate";
                    case "9monthly": return "Alle 9 Monate";
                }
                return "Unbekannt";
            }
        }
    }
}
