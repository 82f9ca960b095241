/*
 * Maps TransatableItem to the TransatableItems table, keyed by TransatableItemId.
 */
using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.TransatableItems;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

public class TransatableItemConfig : BaseConfig<TransatableItemConfig, TransatableItem>
{
    public override string TableName => "TransatableItems";
    
    public override void ConfigureMore(EntityTypeBuilder<TransatableItem> entity)
    {
        entity.HasKey(p => p.TransatableItemId);
        // DomainEvents is held in memory only. Ignoring it stops EF from trying to map it as a
        // column or relationship.
        entity.Ignore(b => b.DomainEvents);
    }
}
