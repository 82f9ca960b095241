/*
 * Maps hub configuration rows to the ConfigHubs table, linking each to an item container, a
 * required hub, an optional hub category and its own menu rows.
 */
using ItemContainers.Domain.Entities.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ItemContainers.Infrastructure.Configurations.Base;

namespace ItemContainers.Infrastructure.Configurations;

public class ConfigHubsConfig : ConfigBaseConfig<ConfigHubsConfig, ConfigHubs>
{
    public override string TableName => "ConfigHubs";

    public override void ConfigureMore(EntityTypeBuilder<ConfigHubs> entity)
    {
        base.ConfigureMore(entity);

        // Unique index: one configuration per item container and hub pair; a duplicate pair fails
        // on save.
        entity.HasIndex(cpn=>new { cpn.ItemContainerFk, cpn.HubFk }).IsUnique(true);
        
        // RELATIONS
        entity.HasOne(e => e.ItemContainer)
            .WithMany(o => o.ConfigHubs)
            .HasForeignKey(e=>e.ItemContainerFk);

        //CONFIG Ui Menu
        entity.HasMany(c => c.ConfigHubMenus).WithOne(cnm => cnm.ConfigHub)
            .HasForeignKey(cnm => cnm.ConfigHubFk)
            .OnDelete(DeleteBehavior.Cascade);

        // Required: a row cannot be saved without a HubFk.
        entity.HasOne(e => e.Hub).WithMany(o => o.HubAssignedItemContainers)
            .HasForeignKey(e => e.HubFk).IsRequired();

        // The composite principal key (Id, HubFk) lets only a category of the same hub be
        // referenced. The relation is optional, and NoAction leaves config rows untouched when a
        // category is deleted.
        entity.HasOne(e => e.HubCategory).WithMany(o => o.ConfigHubs)
            .HasForeignKey(e => new { e.HubCategoryFk, e.HubFk })
            .HasPrincipalKey(o => new { o.Id, o.HubFk })
            .IsRequired(false)
            .OnDelete(DeleteBehavior.NoAction);
    }
}
