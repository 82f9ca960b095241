/*
 * Maps hub categories, running the shared category setup first and then tying each category to a
 * required hub and to the config hub rows that use it.
 */
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Infrastructure.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations
{
    public class HubCategoryConfig : CategoryBaseConfig<HubCategoryConfig, HubCategory>
    {
        public override string TableName => "HubCategories";
        public override void ConfigureMore(EntityTypeBuilder<HubCategory> entity)
        {
            base.ConfigureMore(entity);

            entity.HasOne(e => e.Hub)
                .WithMany(o => o.HubCategories)
                .HasForeignKey(e => e.HubFk)
                .IsRequired();
            // The key pairs HubCategoryFk with HubFk against (Id, HubFk), so a config hub can only
            // point at a category of its own hub; the link is optional and not cascaded.
            entity.HasMany(e => e.ConfigHubs)
                .WithOne(o => o.HubCategory)
                .HasForeignKey(o =>new{ o.HubCategoryFk, o.HubFk })
                .HasPrincipalKey(e=>new {e.Id, e.HubFk})
                .IsRequired(false)
               .OnDelete(DeleteBehavior.NoAction);
        }
    }
}
