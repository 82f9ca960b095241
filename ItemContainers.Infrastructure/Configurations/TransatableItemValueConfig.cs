/*
 * Stores one translated value per item and language. Each value belongs to its TransatableItem and
 * is deleted along with it.
 */
using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.TransatableItems;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

public class TransatableItemValueConfig : BaseConfig<TransatableItemValueConfig, TransatableItemValue>
{
    public override string TableName => "TransatableItemValues";

    public override void ConfigureMore(EntityTypeBuilder<TransatableItemValue> entity)
    {
        // The composite key allows an item at most one value per Language, so saving a second
        // value for the same item and language fails.
        entity.HasKey(p => new { TransatableItemFk = p.TransatableItemFk, p.Language });

        entity.Ignore(b => b.DomainEvents);

        // Deleting a TransatableItem deletes all of its values.
        entity.HasOne(a => a.TransatableItem)
            .WithMany(b => b.TransatableItemValues)
            .HasForeignKey(c => c.TransatableItemFk)
            .OnDelete(DeleteBehavior.Cascade);

    }
}
