/*
 * Configures Node as an assignable entity with a caller-supplied key and three links: item
 * containers shared on it, item containers assigned through ConfigNodes, and its categories. The
 * join entities for both many-to-many links are configured inline here.
 */
using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Infrastructure.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

public class NodeConfig : AssignableBaseConfig<NodeConfig, Node>
{
	public override string TableName => "Nodes";

	public override void ConfigureMore(EntityTypeBuilder<Node> entity)
	{
		// The assignable base setup runs before the Node-specific key and relationships.
		base.ConfigureMore(entity);
		
		entity.HasKey(i => i.NodeId);
		// The database never generates NodeId, so each Node must be given its id before it is
		// saved.
		entity.Property(i => i.NodeId).ValueGeneratedNever();
		
		// This is a many-to-many link through NodeSharedItemContainer, with Restrict set on both
		// sides of the join entity.
		entity.HasMany(e => e.SharedItemContainers)
			.WithMany(o => o.SharedOnNodes)
			.UsingEntity<NodeSharedItemContainer>(n =>
				n.HasOne(e => e.ItemContainer)
					.WithMany(o => o.NodeSharedItemContainers)
					.HasForeignKey(e => e.ItemContainerFk)
					.OnDelete(DeleteBehavior.Restrict),
				n => n.HasOne(e => e.Node)
					.WithMany(e => e.NodeSharedItemContainers)
					.HasForeignKey(e => e.NodeFk)
					.OnDelete(DeleteBehavior.Restrict)
			);
		
		// AssignedItemContainers has no inverse collection on ItemContainer. ConfigNodes rows use
		// NodeId, which is the same column NodeCategoryConfig pairs with NodeCategoryFk.
		entity.HasMany(e => e.AssignedItemContainers)
			.WithMany()
			.UsingEntity<ConfigNodes>(n =>
				n.HasOne(e => e.ItemContainer)
					.WithMany(o => o.ConfigNodes)
					.HasForeignKey(e => e.ItemContainerFk),
				n => n.HasOne(e => e.Node)
					.WithMany(e => e.NodeAssignedItemContainers)
					.HasForeignKey(e => e.NodeId)
			);

		// This is the same required relationship set up in NodeCategoryConfig, seen from the Node
		// side.
		entity.HasMany(e => e.NodeCategories)
			.WithOne(o => o.Node)
			.HasForeignKey(o => o.NodeFk)
			.IsRequired(true);
		
	}
}
