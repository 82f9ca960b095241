/*
 * Maps the composite-keyed menu rows that belong to a hub configuration to the ConfigHubMenus
 * table, adding the key and the parent relation to the shared menu setup.
 */
using ItemContainers.Domain.Entities.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ItemContainers.Infrastructure.Configurations.Base;

namespace ItemContainers.Infrastructure.Configurations
{
    public class ConfigHubMenuConfig : ConfigMenuBaseConfig<ConfigHubMenuConfig, ConfigHubMenu>
    {
        public override string TableName => "ConfigHubMenus";

        public override void ConfigureMore(EntityTypeBuilder<ConfigHubMenu> entity)
        {
            // The shared menu mapping runs first; the key and relation below are added after it.
            base.ConfigureMore(entity);

            // Primary key
            entity.HasKey(i => new {ConfigHubFk = i.ConfigHubFk, MenuId = i.MenuId });

            //Relations
            entity.HasOne(e=>e.ConfigHub).WithMany(o=>o.ConfigHubMenus)
                .HasForeignKey(e=>e.ConfigHubFk);
        }
    }
}
