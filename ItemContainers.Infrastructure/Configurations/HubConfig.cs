using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Infrastructure.Configurations.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations
{
    public class HubConfig : AssignableBaseConfig<HubConfig, Hub>
    {
        public override string TableName => "Hubs";

        public override void ConfigureMore(EntityTypeBuilder<Hub> entity)
        {
            base.ConfigureMore(entity);

            entity.HasKey(i => i.HubId);
            // HubId is never generated, so callers must always supply it before saving.
            entity.Property(i => i.HubId).ValueGeneratedNever();
            

            // Many-to-many between hubs and item containers through ConfigHubs; one container can
            // sit in several hubs and one hub can serve several containers, each pairing being one
            // ConfigHubs row.
            entity.HasMany(e => e.AssignedItemContainers)
                .WithMany()
                .UsingEntity<ConfigHubs>(n => n
                    .HasOne(o => o.ItemContainer)   //moze imti jedan item container
                    .WithMany(o => o.ConfigHubs)    //ali item container moze pripadati više Hubova
                    .HasForeignKey(o => o.ItemContainerFk),
                    o => o
                    .HasOne(e => e.Hub)             //jedan hub
                    .WithMany(e => e.HubAssignedItemContainers)  //ima više configshubs zapisa jer je isti hub možda i koristen za više itemcontainersa  
                    .HasForeignKey(e => e.HubFk)
                );
                //             Ova dva bi bili (dakle što svaki može bit više)
                //             Hub - ItemContainers
                //             Hub - configshubs


            entity.HasMany(e => e.HubCategories)
                .WithOne(o => o.Hub)
                .HasForeignKey(o => o.HubFk)
                .IsRequired();
        }

    }

}
