/*
 * Holds one named record whose value is a decimal amount rather than text.
 */
namespace DataAccess.DAL
{
    /// <summary>
    /// Es handelt sich um das Datenbankmodell f√ºr die App-Prime-Schnelleingabe-Tabelle als Dezimalwert.
    /// </summary>

    public class PrimeDataDecimal
    {
        public string Name { get; set; }
        public decimal Value { get; set; }
    }
}
