/*
 * Configures NodeCategory on top of the shared category setup, tying each category to one Node and
 * its optional ConfigNodes.
 */
using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Infrastructure.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

public class NodeCategoryConfig : CategoryBaseConfig<NodeCategoryConfig, NodeCategory>
{
	public override string TableName => "NodeCategories";
	public override void ConfigureMore(EntityTypeBuilder<NodeCategory> entity)
	{
		// The shared setup from CategoryBaseConfig runs first, and the node links are added after
		// it.
		base.ConfigureMore(entity);

		entity.HasOne(e => e.Node)
			.WithMany(o => o.NodeCategories)
			.HasForeignKey(e => e.NodeFk)
			.IsRequired();
		
		
		// A ConfigNode points at a category through the pair (Id, NodeFk), so it can only
		// reference a category of its own node. This makes {Id, NodeFk} an alternate key. NoAction
		// adds no cascade to the constraint.
		entity.HasMany(e => e.ConfigNodes)
			.WithOne(o => o.NodeCategory)
			.HasForeignKey(o => new {o.NodeCategoryFk, o.NodeId})
			.HasPrincipalKey(e => new {e.Id, e.NodeFk})
			.IsRequired(false)
			.OnDelete(DeleteBehavior.NoAction);
		
	}
}
