/*
 * Maps item category templates to their table, listing the node, category, link and enable flags
 * as plain columns.
 */
using ItemContainers.Domain.Entities.ItemContainers;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations
{
    public class ItemCategoryTemplateConfig : Databrowse.API.EFCoreCommon.Configuration.Base.BaseConfig<ItemCategoryTemplateConfig, ItemCategoryTemplate>
    {
        public override string TableName => "ItemCategoryTemplates";
        public override void ConfigureMore(EntityTypeBuilder<ItemCategoryTemplate> entity)
        {
            //EF Core Fluent API
            entity.Property(e => e.NodeId);
            entity.Property(e => e.Category);
            entity.Property(e => e.EnableCatalogPortion);
            // BrowseDataLink is the only column here marked optional, so a template may have no
            // link.
            entity.Property(e => e.BrowseDataLink).IsRequired(false);
            entity.Property(e => e.EnableSDMXDownload);
            entity.Property(e => e.EnableMetadata);
        }
    }
}
