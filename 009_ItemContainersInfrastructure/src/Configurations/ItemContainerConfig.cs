using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Common;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.Filters;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Entities.TransatableItems;
using ItemContainers.Domain.Entities.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations
{
    /// <summary>
    /// Maps item containers with only the table name set here; everything else comes from the base
    /// configuration and relations configured on the other side.
    /// </summary>
    public class ItemContainerConfig : BaseConfig<ItemContainerConfig, ItemContainer>
    {
        public override string TableName => "ItemContainers";

  
    }
}
