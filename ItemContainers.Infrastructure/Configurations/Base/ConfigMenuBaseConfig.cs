/*
 * Shared EF Core mapping for ConfigMenuBase entities: a one-to-one label keyed on the menu side,
 * with Config and ConfigFk kept out of the model.
 */
using ItemContainers.Domain.Entities.Configuration;
using Databrowse.API.EFCoreCommon.Configuration.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations.Base;

/// <inheritdoc/>
public abstract class ConfigMenuBaseConfig<TSelf, TConfigMenu> : BaseConfig<TSelf, TConfigMenu>
    where TSelf : Databrowser.API.EFCoreCommon.Configuration.Interfaces.IBaseConfig<TConfigMenu>, new()
    where TConfigMenu : ConfigMenuBase
{
    /// <inheritdoc/>
    public override void ConfigureMore(EntityTypeBuilder<TConfigMenu> entity)
    {
        // With NoAction, the database refuses to delete a label while a menu row still points to
        // it.
        entity.HasOne(b => b.Label)
            .WithOne()
            .HasForeignKey<TConfigMenu>(c => c.LabelFK)
            .OnDelete(DeleteBehavior.NoAction);

        entity.Ignore(e => e.Config);
        entity.Ignore(e => e.ConfigFk);
    }
}
