/*
 * Maps the geometry entity for Entity Framework Core. It sets the table name, adding a prefix when
 * one is set, a composite key and a unique index. It also sets column names and stores the
 * alternative id list as one pipe-joined string.
 */
using Databrowser.API.EFCoreCommon.Configuration.Interfaces;
using DataBrowser.INF.GeometryDb.Configuration.Base;
using DataBrowser.INF.GeometryDb.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DataBrowser.INF.GeometryDb.Configuration;

public class GeometryConfig : IBaseConfig<GeometryConfig, Model.Geometry>, IEntityTypeConfiguration<Model.Geometry>
{
    public void Configure(EntityTypeBuilder<Model.Geometry> entity)
    {
        entity.ToTable(PrefixedTableName);
        
        // Id alone is not unique: one Id can have rows for several start years.
        entity.HasKey(p => new { p.Id, p.YearStart });
        entity.HasIndex(p => p.UniqueId).IsUnique();
        
        entity.Property(p => p.Wkt).HasColumnName("WKT");
        entity.Property(p => p.YearStart).HasColumnName("year_start");
        entity.Property(p => p.YearEnd).HasColumnName("year_end");
        // A null or empty list is stored as null and read back as null, so an empty list becomes
        // null after a round trip. The list ["a","b"] is stored as "a|b" and split back into two
        // items. The comparer's snapshot copies the list, so edits made in place are seen as
        // changes.
        entity.Property(p => p.AlternativeIds).HasConversion(
            x => x == null || x.Any() == false ? null : string.Join('|', x),
            x => x == null ? null : x.Split('|', StringSplitOptions.None).ToList(),
            new ValueComparer<List<string>>(
                (c1, c2) => c1 != null && c2 != null && c1.SequenceEqual(c2),
                c => c != null ? c.Aggregate(0, (a, v) => HashCode.Combine(a, v.GetHashCode())) : 0,
                c => c != null ? c.ToList() : null));
    }
    public virtual string TableName => TableNames.Geometry;
    /// <summary>
    /// With Prefix "x_" this gives "x_Geometry"; with no prefix it is plain "Geometry".
    /// </summary>
    public string PrefixedTableName => Prefix != null ? Prefix + TableName : TableName;
    public string? Prefix { private get; set; }
    
    public virtual void ConfigureMore(EntityTypeBuilder<Model.Geometry> entity) { }
}
