/*
 * Holds one named record whose value is plain text.
 */
namespace DataAccess.DAL
{
    public class PrimeData
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
