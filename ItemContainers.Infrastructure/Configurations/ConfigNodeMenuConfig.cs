/*
 * Maps node menu rows to the ConfigNodeMenus table on top of the shared menu mapping, keyed by
 * node configuration and menu id.
 */
using ItemContainers.Domain.Entities.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ItemContainers.Infrastructure.Configurations.Base;

namespace ItemContainers.Infrastructure.Configurations
{
    public class ConfigNodeMenuConfig : ConfigMenuBaseConfig<ConfigNodeMenuConfig, ConfigNodeMenu>
    {
        public override string TableName => "ConfigNodeMenus";

        /// <summary>
        /// Relations are ClientCascade, so EF deletes only the tracked menu rows of a deleted node
        /// configuration. Rows that are not loaded are left to the database's own rules.
        /// </summary>
        public override void ConfigureMore(EntityTypeBuilder<ConfigNodeMenu> entity)
        {
            base.ConfigureMore(entity);

            //Primary key
            entity.HasKey(i => new {ConfigNodeFk = i.ConfigNodeFk, MenuId = i.MenuId });

            //Relations
            entity.HasOne(e=>e.ConfigNode).WithMany(o=>o.ConfigNodeMenus)
                .HasForeignKey(e=>e.ConfigNodeFk)
                .OnDelete(DeleteBehavior.ClientCascade);
        }
    }
}
