/*
 * [DecimalPrecision(15, 2)] on a decimal property sets the precision and scale of its column;
 * the convention is registered in OnModelCreating of each context.
 */
using System;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace DataAccess.Models
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class DecimalPrecisionAttribute : Attribute
    {
        public DecimalPrecisionAttribute(byte precision, byte scale)
        {
            Precision = precision;
            Scale = scale;
        }

        public byte Precision { get; set; }
        public byte Scale { get; set; }
    }

    public class DecimalPrecisionAttributeConvention : PrimitivePropertyAttributeConfigurationConvention<DecimalPrecisionAttribute>
    {
        public override void Apply(ConventionPrimitivePropertyConfiguration configuration, DecimalPrecisionAttribute attribute)
        {
            configuration.HasPrecision(attribute.Precision, attribute.Scale);
        }
    }

    /// <summary>
    /// [Column(TypeName = "ntext")] is a SQL Server type; on MariaDB the same column is longtext.
    /// Replaces EF's ColumnAttributeConvention in OnModelCreating.
    /// </summary>
    public class NtextAsLongtextColumnAttributeConvention : PrimitivePropertyAttributeConfigurationConvention<System.ComponentModel.DataAnnotations.Schema.ColumnAttribute>
    {
        public override void Apply(ConventionPrimitivePropertyConfiguration configuration, System.ComponentModel.DataAnnotations.Schema.ColumnAttribute attribute)
        {
            if (!string.IsNullOrWhiteSpace(attribute.Name)) configuration.HasColumnName(attribute.Name);
            if (!string.IsNullOrWhiteSpace(attribute.TypeName))
                configuration.HasColumnType(string.Equals(attribute.TypeName, "ntext", StringComparison.OrdinalIgnoreCase) ? "longtext" : attribute.TypeName);
            if (attribute.Order >= 0) configuration.HasColumnOrder(attribute.Order);
        }
    }
}
