/*
 * Picks external hubs whose HubId is in the given set, and can also include their categories and
 * their assigned item containers.
 */
namespace ItemContainers.Domain.Specifications.External
{
    using System.Collections.Generic;
    using System.Linq;
    using Entities.External;
    using Query;

    public class ExternalHubsByIdsSpecification : BaseSpecification<Hub>
    {
        public ExternalHubsByIdsSpecification(IEnumerable<int> HubIds, bool withCategories = false, bool withAssignedItemContainers = false)
            :base(b=>HubIds.Contains(b.HubId))
        {
            if (withCategories)
            {
                AddInclude(x=>x.HubCategories);
            }

            if (withAssignedItemContainers)
            {
                // One flag adds both the assigned containers and the HubAssignedItemContainers
                // link entries, so the two sides of the assignment are always requested together.
                AddInclude(x=>x.AssignedItemContainers);
                AddInclude(x=>x.HubAssignedItemContainers);
            }
        }
    }
}
