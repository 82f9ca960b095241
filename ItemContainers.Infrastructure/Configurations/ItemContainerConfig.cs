using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.Filters;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Entities.TransatableItems;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations
{
    /// <summary>
    /// Maps item containers: the title and filter links and the Weight default are set here; the
    /// other relations are configured on the other side.
    /// </summary>
    public class ItemContainerConfig : BaseConfig<ItemContainerConfig, ItemContainer>
    {
        public override string TableName => "ItemContainers";

        public override void ConfigureMore(EntityTypeBuilder<ItemContainer> entity)
        {
            entity.Property(e => e.Weight).HasDefaultValue(0);

            // One title per container; deleting the title deletes the container.
            entity.HasOne(e => e.Title)
                .WithOne()
                .HasForeignKey<ItemContainer>(e => e.TitleFK)
                .OnDelete(DeleteBehavior.Cascade);

            entity.HasOne(e => e.Filter)
                .WithMany(f => f.ItemContainers)
                .HasForeignKey(e => e.FilterFk);
        }
    }
}
