/*
 * A hub version of the assignable owner that keeps its own configuration links and categories
 * alongside the base set of assigned containers. Clearing works in layers: base dashboards first,
 * then hub dashboard links, and then, on request, categories. SetDashboardCategoryTree only merges
 * into these sets and removes nothing.
 */
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Interfaces.Entities;
using System.Collections.Generic;

namespace ItemContainers.Domain.Entities.External
{
    public class Hub : AssignableBase, IAggregateRoot
    {
        private readonly HashSet<ConfigHubs> _hubAssignedItemContainers = new HashSet<ConfigHubs>();

        private readonly HashSet<HubCategory> _hubCategories = new HashSet<HubCategory>();

        public int HubId { get; set; }

        public virtual IReadOnlySet<ConfigHubs> HubAssignedItemContainers =>
            _hubAssignedItemContainers;

        public virtual IReadOnlySet<HubCategory> HubCategories => _hubCategories;

        /// <summary>
        /// The hub-specific sets are what the base class sees through its abstract collections, so
        /// base callers read hub data.
        /// </summary>
        public override IReadOnlyCollection<ConfigBase> ConfigAssignedItemContainers => HubAssignedItemContainers;
        public override IReadOnlyCollection<CategoryBase> Categories => HubCategories;

        public override void ClearDashboardAssignments(bool andCategories = false)
        {
            // The base call clears dashboards from the shared assigned set before the hub's own
            // dashboard links are dropped.
            base.ClearDashboardAssignments(andCategories);
            _hubAssignedItemContainers.RemoveWhere(x =>
                x.ItemContainer.Type == Enumerations.ItemContainerType.Dashboard);
            if (andCategories)
            {
                _hubCategories.Clear();
            }
        }

        /// <summary>
        /// UnionWith keeps existing entries and skips ones already present by set equality, so
        /// replacing the tree needs ClearDashboardAssignments(true) beforehand.
        /// </summary>
        public void SetDashboardCategoryTree(IEnumerable<HubCategory> categories,
            IEnumerable<ConfigHubs> uncategorized)
        {
            _hubCategories.UnionWith(categories);
            _hubAssignedItemContainers.UnionWith(uncategorized);
        }
    }
}
