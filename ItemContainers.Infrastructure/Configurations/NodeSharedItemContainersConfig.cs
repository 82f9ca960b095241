/*
 * Configures the NodeSharedItemContainer join table so that its rows are removed when either the
 * Node or the ItemContainer they link is deleted.
 */
using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

public class NodeSharedItemContainersConfig : BaseConfig<NodeSharedItemContainersConfig, NodeSharedItemContainer>
{
	public override string TableName => "NodeSharedItemContainers";

	public override void ConfigureMore(EntityTypeBuilder<NodeSharedItemContainer> entity)
	{
		// Deleting a Node removes its share rows.
		entity.HasOne(e => e.Node)
			.WithMany(o => o.NodeSharedItemContainers)
			.HasForeignKey(e => e.NodeFk)
			.OnDelete(DeleteBehavior.Cascade);

		// Deleting an ItemContainer removes every row sharing it. NodeConfig sets up these same
		// two relationships through UsingEntity, so changes here must be kept in step with that
		// file.
		entity.HasOne(e => e.ItemContainer)
			.WithMany(o => o.NodeSharedItemContainers)
			.HasForeignKey(e => e.ItemContainerFk)
			.OnDelete(DeleteBehavior.Cascade);
	}
}
