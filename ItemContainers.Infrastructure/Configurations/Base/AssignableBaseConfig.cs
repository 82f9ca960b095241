/*
 * Shared EF Core mapping for AssignableBase entities: it drops two collections from the model and
 * maps an optional link to a default dashboard.
 */
using ItemContainers.Domain.Entities.External;
using Databrowse.API.EFCoreCommon.Configuration.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations.Base;

/// <inheritdoc/>
public abstract class AssignableBaseConfig<TSelf, TAssignable> : BaseConfig<TSelf, TAssignable>
    where TSelf : Databrowser.API.EFCoreCommon.Configuration.Interfaces.IBaseConfig<TAssignable>, new()
    where TAssignable : AssignableBase
{
    /// <inheritdoc/>
    public override void ConfigureMore(EntityTypeBuilder<TAssignable> entity)
    {
        // Ignored members get no column or relationship, so EF neither loads nor saves them.
        entity.Ignore(x => x.Categories);
        entity.Ignore(x => x.ConfigAssignedItemContainers);

        // The link is optional, and deleting the dashboard sets DefaultDashboardFk to null instead
        // of removing these rows.
        entity.HasOne(e => e.DefaultDashboard)
            .WithMany()
            .HasForeignKey(e => e.DefaultDashboardFk)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
