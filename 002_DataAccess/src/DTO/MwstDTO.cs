/*
 * VAT rate for combo boxes and the article import. ProzentD, the text the combo boxes show, is
 * worked out here from Prozent as Mwst.ProzentD does, so the query reads only Prozent.
 */
using System;

namespace DataAccess.DTO
{
    public class MwstDTO
    {
        public Guid OID { get; set; }
        public decimal Prozent { get; set; }
        public string ProzentD { get { return Prozent.ToString("N1") + "%"; } }
        public string Beschreibung { get; set; }
    }
}
