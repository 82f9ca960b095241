/*
 * Maps ItemViewTemplate to the ItemViewTemplates table and declares its three scalar columns. No
 * key or relationship is set here.
 */
using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.ItemContainers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

public class ItemViewTemplateConfig : BaseConfig<ItemViewTemplateConfig, ItemViewTemplate>
{
	public override string TableName => "ItemViewTemplates";

	public override void ConfigureMore(EntityTypeBuilder<ItemViewTemplate> entity)
	{
		// These calls only ensure the properties are mapped as columns, with EF's default types
		// and nullability.
		entity.Property(e => e.ViewTemplateId);
		entity.Property(e => e.NodeId);
		entity.Property(e => e.FilterDimension);
	}
}
