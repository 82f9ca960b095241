/*
 * Picks dashboard-type item containers whose ItemContainerId is in a given set. Flags add optional
 * include paths for the container's item, its config nodes and hubs with their menus, the filter
 * tree, and the sharing links. Title translations and the ordering by Weight are always added, so
 * results come back sorted by Weight whatever flags are set.
 */
namespace ItemContainers.Domain.Specifications.Dashboards
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using Entities.ItemContainers;

    using Enumerations;

    using Query;

    public class DashboardsByIdsSpecification : BaseSpecification<ItemContainer>
    {
        /// <summary>
        /// Both conditions must hold: a container of another type is left out even when its id is
        /// in ItemContainerIds, and an empty id set matches nothing.
        /// </summary>
        public DashboardsByIdsSpecification(
            IEnumerable<int> ItemContainerIds, 
            bool withItemContainerItem = false,
            bool withConfigNodes = false,
            bool withFilter = false,
            bool withShareNodes = false
            )
            : base(b => b.Type == ItemContainerType.Dashboard
                        && ItemContainerIds.Contains(b.ItemContainerId))
        {
            if (withItemContainerItem)
            {
                AddInclude("Item");
            }

            if (withConfigNodes)
            {
                AddInclude("ConfigNodes");
                AddInclude("ConfigNodes.ConfigNodeMenus");
                AddInclude("ConfigHubs");
                AddInclude("ConfigHubs.ConfigHubMenus");

            }

            if (withFilter)
            {
                AddInclude("Filter");
                AddInclude("Filter.FilterLevels");
                AddInclude("Filter.FilterLevels.FiltersValues");

            }

            if (withShareNodes)
            {
                AddInclude(x=>x.NodeSharedItemContainers);
                AddInclude(x=>x.SharedOnNodes);
            }

            AddInclude("Title.TransatableItemValues");

 

            ApplyOrderBy(p => p.Weight);
        }
    }
}
