/*
 * Picks external nodes whose NodeId is in the given set. Flags add include paths for the shared
 * containers, the categories and the assigned containers.
 */
namespace ItemContainers.Domain.Specifications.External
{
    using System.Collections.Generic;
    using System.Linq;

    using Entities.External;
    using Query;

    public class ExternalNodesByIdsSpecification : BaseSpecification<Node>
    {
        public ExternalNodesByIdsSpecification(
            IEnumerable<int> NodeIds,
            bool withSharedItemContainers = false,
            bool withSharedItems = false,
            bool withCategories = false,
            bool withAssignedItemContainers = false)
            : base(b => NodeIds.Contains(b.NodeId))
        {
            // withSharedItems also brings in the shared containers, because its path
            // SharedItemContainers.Item starts from them. For example, withSharedItems alone adds
            // three paths: the link, the containers and their Item.
            if (withSharedItemContainers || withSharedItems)
            {
                AddInclude(x => x.NodeSharedItemContainers);
                AddInclude(x => x.SharedItemContainers);
                if (withSharedItems)
                {
                    AddInclude("SharedItemContainers.Item");
                }
            }

            if (withCategories)
            {
                AddInclude(x => x.NodeCategories);
            }

            if (withAssignedItemContainers)
            {
                AddInclude(x => x.AssignedItemContainers);
                AddInclude(x => x.NodeAssignedItemContainers);
            }
        }
    }
}
