/*
 * Maps config node rows, which link an item container to a node, along with the filter tables
 * whose rows form a chain under each filter. ConfigNodesConfig first lets ConfigBaseConfig apply
 * its shared setup and then adds the node-specific keys and relations. Each of the three filter
 * configurations sets its own key and cascades down the chain, so deleting a filter removes its
 * levels and, through them, their values.
 */
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Infrastructure.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace ItemContainers.Infrastructure.Configurations
{
    public class ConfigNodesConfig : ConfigBaseConfig<ConfigNodesConfig, ConfigNodes>
    {
        public override string TableName => "ConfigNodes";

        public override void ConfigureMore(EntityTypeBuilder<ConfigNodes> entity)
        {
            //PK
            //two keys: id and (ItemContainerFk, NodeId)

            //FKS
            base.ConfigureMore(entity);

            // A container can be linked to a given node at most once; the unique index rejects a
            // second row with the same ItemContainerFk and NodeId.
            entity.HasIndex(cpn => new { cpn.ItemContainerFk, cpn.NodeId })
                .IsUnique(); ;


            entity.HasOne(e => e.ItemContainer)            //jedna item container
                .WithMany(o => o.ConfigNodes)              //moze imat više ConfigNodes
                .HasForeignKey(e => e.ItemContainerFk);

            // ClientCascade deletes only the menus EF Core has loaded when a config node is
            // removed; the database itself is not told to cascade.
            entity.HasMany(c => c.ConfigNodeMenus)
                .WithOne(cnm => cnm.ConfigNode)
                .HasForeignKey(cnm => cnm.ConfigNodeFk)
                .OnDelete(DeleteBehavior.ClientCascade);

            entity.HasOne(e => e.Node)                      //jedan node
                .WithMany(o => o.NodeAssignedItemContainers)       //moze imat više ItemContainers
                .HasForeignKey(e => e.NodeId)
                .IsRequired();
            // The foreign key pairs NodeCategoryFk with the row's own NodeId and targets (Id,
            // NodeFk) on the category, so a linked category has to belong to the same node. The
            // link is optional, and deleting a category does not touch these rows.
            entity.HasOne(e => e.NodeCategory)
                 .WithMany(o => o.ConfigNodes)
                 .HasForeignKey(e => new { e.NodeCategoryFk, e.NodeId })
                 .HasPrincipalKey(o => new { o.Id, o.NodeFk })
                 .IsRequired(false)
                .OnDelete(DeleteBehavior.NoAction);
        }
    }
    public class FilterConfig : Databrowse.API.EFCoreCommon.Configuration.Base.BaseConfig<FilterConfig, ItemContainers.Domain.Entities.Filters.Filter>
    {

        public override String TableName => "Filters";     
        public override void ConfigureMore(EntityTypeBuilder<ItemContainers.Domain.Entities.Filters.Filter> entity)
        {
            entity.HasKey(i => i.Id);
            entity.Property(i => i.Code);

            entity.HasOne(e => e.Name);

            // Levels have no navigation back to their filter; FilterId alone ties them to it, and
            // deleting a filter deletes its levels.
            entity.HasMany(f=> f.FilterLevels)
                .WithOne().HasForeignKey(fl=>fl.FilterId)
                .OnDelete(DeleteBehavior.Cascade);

        }
    }

    public class FilterLevelsConfig : Databrowse.API.EFCoreCommon.Configuration.Base.BaseConfig<FilterLevelsConfig, ItemContainers.Domain.Entities.Filters.FilterLevels>
    {
        public override String TableName => "FilterLevels";
        public override void ConfigureMore(EntityTypeBuilder<ItemContainers.Domain.Entities.Filters.FilterLevels> entity)
        {
            entity.HasKey(i => i.Id);
            entity.Property(i => i.Id).ValueGeneratedOnAdd();

            entity.Property(i => i.Level);


            entity.HasOne(e => e.Label);
            
            entity.HasMany(f => f.FiltersValues)
                .WithOne().HasForeignKey(fv => fv.FilterLevelsId)
                .OnDelete(DeleteBehavior.Cascade);

        }

    }

    public class FilterValuesConfig : Databrowse.API.EFCoreCommon.Configuration.Base.BaseConfig<FilterValuesConfig, ItemContainers.Domain.Entities.Filters.FiltersValues>
    {
        public override String TableName => "FilterValues";
        public override void ConfigureMore(EntityTypeBuilder<ItemContainers.Domain.Entities.Filters.FiltersValues> entity)
        {
            entity.HasKey(i => i.Id);
            entity.Property(i => i.Id).ValueGeneratedOnAdd();

            entity.Property(i => i.FilterLevelsId);
            entity.Property(i => i.Language);
            entity.Property(i => i.Value);
        }

    }
}
