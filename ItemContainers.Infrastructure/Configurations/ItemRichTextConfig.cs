/*
 * Maps ItemRichText to the ItemRichTexts table and links each row to exactly one RichText through
 * RichTextFK.
 */
using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.ItemContainers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

public class ItemRichTextConfig : BaseConfig<ItemRichTextConfig, ItemRichText>
{
	public override string TableName => "ItemRichTexts";
	
	public override void ConfigureMore(EntityTypeBuilder<ItemRichText> entity)
	{
		// This is a one-to-one relationship with no navigation back from RichText. Deleting the
		// RichText deletes the ItemRichText that points to it.
		entity.HasOne(b => b.RichText)
			.WithOne()
			.HasForeignKey<ItemRichText>(c => c.RichTextFK)
			.OnDelete(DeleteBehavior.Cascade);
	}
		
}
