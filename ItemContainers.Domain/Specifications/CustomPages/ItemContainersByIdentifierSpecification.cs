/*
 * Picks item containers by their Guid Identifier and adds include paths chosen by three flags. The
 * title translations and the ordering by Weight are added whatever the flags are.
 */
namespace ItemContainers.Domain.Specifications.CustomPages
{
    using System;
    using System.Linq.Expressions;
    using Entities.ItemContainers;
    using Enumerations;
    using Specifications.Query;

    public class ItemContainersByIdentifierSpecification : BaseSpecification<ItemContainer>
    {
        public ItemContainersByIdentifierSpecification(
            Guid Identifier, 
            bool withItemContainerItem = false, 
            bool withNodes = false,
            bool withFilter = false
            )
            :base(b=>Identifier == b.Identifier)
        {

            if (withItemContainerItem)
            {
                AddInclude("Item");
            }

            if (withNodes)
            {
                // The containers' nodes and those nodes' menus are added together, and the second,
                // dotted path reaches one level below ConfigNodes.
                AddInclude("ConfigNodes");
                AddInclude("ConfigNodes.ConfigNodeMenus");

            }

            if (withFilter)
            {
                // These three paths go down from Filter to its levels and then to the values under
                // each level.
                AddInclude("Filter");
                AddInclude("Filter.FilterLevels");
                AddInclude("Filter.FilterLevels.FiltersValues");

            }

            AddInclude("Title.TransatableItemValues");

            ApplyOrderBy(p => p.Weight);
        }
    }
}
