/*
 * Lookup row for an Offerte's status, whose Status text Offerte.OffertenStatusD shows. Code has a
 * non-unique index, so the database does not reject duplicate codes.
 */
using DataAccess.DAL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataAccess.Models
{
    [Table("OffertenStatus")]
    public class OffertenStatus : BaseEntity, IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Index("IX_OID")]
        public Guid OID { get; set; }

        [Index("IX_Code")]
        public int Code { get; set; }
        public string Status { get; set; }
        public string Beschreibung { get; set; }
    }
}
