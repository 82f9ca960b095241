/*
 * Picks item view templates whose ItemId is in the given set, using the same optional include
 * layout as the snapshot specification: the ItemContainer first, then the paths under it.
 */
namespace ItemContainers.Domain.Specifications.Items
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Entities.ItemContainers;

    using Query;

    public class ItemViewTemplatesByIdsSpecification : BaseSpecification<ItemViewTemplate>
    {

        public ItemViewTemplatesByIdsSpecification(
            IEnumerable<int> itemIds,
            bool withItemContainers=false,
            bool withSharedOnNodes = false,
            bool withAssignedOnNodes = false,
            bool withAssignedOnHubs = false
            )
            : base(b => itemIds.Contains(b.ItemId))
        {
            // The nested flags are only checked inside this block, so with withItemContainers
            // false and the other three flags true, the specification has no includes and only the
            // id filter.
            if (withItemContainers)
            {
                AddInclude(x => x.ItemContainer);
                if (withSharedOnNodes)
                {
                    AddInclude("ItemContainer.SharedOnNodes");
                }
                if (withAssignedOnNodes)
                {
                    AddInclude("ItemContainer.ConfigNodes");
                }
                if (withAssignedOnHubs)
                {
                    AddInclude("ItemContainer.ConfigHubs");
                }
            }

            
        }
    }
}
