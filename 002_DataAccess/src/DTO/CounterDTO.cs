/*
 * Flat copy of one Counters row, as CounterFactory reads it to draw the next number. Key is only
 * filtered on in the query, so it is not carried here.
 */
using System;

namespace DataAccess.DTO
{
    public class CounterDTO
    {
        public Guid OID { get; set; }
        public long Value { get; set; }
        public long Increment { get; set; }
        public long MinValue { get; set; }
        public long MaxValue { get; set; }
        public long? InitValue { get; set; }
    }
}
