/*
 * Base of every stored record: the audit stamps of IEntity, which
 * PrimeOffertenRechnungenModel.SaveChanges fills, the UserView that separates the data of the
 * cloud user groups, and the RowVersion concurrency token. RowVersion is filled by the database
 * (binary(8), set by triggers on insert and update, see DbConfigurations), so a null RowVersion
 * marks an entity that was never stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    public abstract class BaseEntity
    {
        public DateTime? DateCreated { get; set; }

        [MaxLength(100)]
        public string UserCreated { get; set; }

        public DateTime? DateModified { get; set; }

        [MaxLength(100)]
        public string UserModified { get; set; }

        [Index("IX_UserView")]
        public Guid UserView { get; set; }

        [ConcurrencyCheck]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
    }
}
