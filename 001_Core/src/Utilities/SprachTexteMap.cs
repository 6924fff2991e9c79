/*
 * Maps language text rows to the CSV columns Key, TextDE, TextFR, TextIT and TextEN. Each text
 * column falls back to an empty string when its field is empty.
 */
using CsvHelper.Configuration;
using DataAccess.Models;

namespace Core.Utilities
{
    public sealed class SprachTexteMap : ClassMap<SprachText>
    {
        public SprachTexteMap()
        {
            Map(m => m.Key, true).Name("Key");
            Map(m => m.TextDE, true).Name("TextDE").Default("");
            Map(m => m.TextFR, true).Name("TextFR").Default("");
            Map(m => m.TextIT, true).Name("TextIT").Default("");
            Map(m => m.TextEN, true).Name("TextEN").Default("");
        }
    }
}
