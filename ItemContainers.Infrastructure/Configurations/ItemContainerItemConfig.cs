/*
 * Maps the Item entity to the ItemContainerItems table using table-per-type inheritance, so each
 * derived item type gets its own table that shares this table's key.
 */
using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.ItemContainers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

public class ItemContainerItemConfig : BaseConfig<ItemContainerItemConfig, Item>
{
	public override string TableName => "ItemContainerItems";

	public override void ConfigureMore(EntityTypeBuilder<Item> entity)
	{
		entity.UseTptMappingStrategy();
		
		entity.HasKey(i => i.ItemId);
            // The database generates ItemId on insert, so new items are added with the default key
            // value and receive their real id when saved.
            entity.Property(i => i.ItemId).ValueGeneratedOnAdd();
            entity.Property(e => e.ItemContainerId);
            entity.Property(e => e.Type);
			entity.Property(e => e.WidthPercentage);
			entity.Property(e => e.ShowTitle);
			entity.Property(e => e.Extra);
	}
}
