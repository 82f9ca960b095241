/*
 * Shared EF Core mapping for CategoryBase entities: it sets the key, a one-to-one label, a default
 * position and three unmapped members.
 */
using ItemContainers.Domain.Entities.Categorization;
using Databrowse.API.EFCoreCommon.Configuration.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations.Base;

/// <inheritdoc/>
public abstract class CategoryBaseConfig<TSelf, TCategory> : BaseConfig<TSelf, TCategory>
    where TSelf : Databrowser.API.EFCoreCommon.Configuration.Interfaces.IBaseConfig<TCategory>, new()
    where TCategory : CategoryBase
{
    /// <inheritdoc/>
    public override void ConfigureMore(EntityTypeBuilder<TCategory> entity)
    {
        entity.HasKey(e => e.Id);
        // In this one-to-one the foreign key sits on the category side, so each category row holds
        // LabelFk.
        entity.HasOne(e => e.Label)
            .WithOne()
            .HasForeignKey<TCategory>(e => e.LabelFk);

        // A row inserted with Position left at 0 gets 0 from the database default.
        entity.Property(e => e.Position)
            .HasDefaultValue(0);

        // Ignored members are neither stored nor loaded by EF through this mapping.
        entity.Ignore(x => x.Assignable);
        entity.Ignore(x => x.AssignableFk);
        entity.Ignore(x => x.Configs);
    }
}
