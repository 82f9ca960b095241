/*
 * Holds the set of item containers assigned to an owner, plus an optional default dashboard and a
 * category-tree expansion flag. Subclasses expose their own configuration links and categories
 * through the two abstract collections. ClearDashboardAssignments here removes only dashboard-type
 * containers from the base set and ignores andCategories, which overrides can act on.
 */
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Enumerations;
using System.Collections.Generic;

namespace ItemContainers.Domain.Entities.External
{
    public abstract class AssignableBase
    {
        private readonly HashSet<ItemContainer> _assignedItemContainers = new HashSet<ItemContainer>();

        public virtual IReadOnlySet<ItemContainer> AssignedItemContainers => _assignedItemContainers;

        public abstract IReadOnlyCollection<ConfigBase> ConfigAssignedItemContainers { get; }

        public int? DefaultDashboardFk { get; set; }

        public virtual ItemContainer DefaultDashboard { get; set; }

        public bool ExpandCategoryTree { get; set; }

        public abstract IReadOnlyCollection<CategoryBase> Categories { get; }

        public virtual void ClearDashboardAssignments(bool andCategories = false)
        {
            _assignedItemContainers.RemoveWhere(x => x.Type == ItemContainerType.Dashboard);
        }
    }
}
