/*
 * Picks the item container with the given ItemContainerId. Flags add include paths for its item,
 * config nodes, filter tree and sharing links, and the title translations and the ordering by
 * Weight are always added.
 */
namespace ItemContainers.Domain.Specifications.ItemContainers
{
    using System.Linq.Expressions;
    using Entities.ItemContainers;
    using Enumerations;
    using Specifications.Query;

    public class ItemContainersByIdSpecification : BaseSpecification<ItemContainer>
    {
        /// <summary>
        /// Unlike the dashboard specification, this one has no Type condition, so a container of
        /// any type matches on its id.
        /// </summary>
        public ItemContainersByIdSpecification(int ItemContainerId, 
            bool withItemContainerItem = false, bool withNodes = false, 
            bool withFilter = false,
            bool withShareNodes = false) 
            : base(b=>ItemContainerId == b.ItemContainerId)
        {

            if (withItemContainerItem)
            {
                AddInclude("Item");
            }

            if (withNodes)
            {
                AddInclude("ConfigNodes");
                AddInclude("ConfigNodes.ConfigNodeMenus");

            }

            if (withFilter)
            {
                AddInclude("Filter");
                AddInclude("Filter.FilterLevels");
                AddInclude("Filter.FilterLevels.FiltersValues");

            }

            // Sharing uses expression-based includes for both the SharedOnNodes side and the
            // NodeSharedItemContainers link.
            if (withShareNodes)
            {
                AddInclude(x => x.SharedOnNodes);
                AddInclude(x => x.NodeSharedItemContainers);
            }

            AddInclude("Title.TransatableItemValues");

            ApplyOrderBy(p => p.Weight);
        }
    }

   
}
