/*
 * Builds a query specification that picks the item containers whose Filter has the given id, adds
 * the title translations and the filter as include paths, and sorts the results by Weight.
 */
namespace ItemContainers.Domain.Specifications.CustomPages
{
    using System.Linq.Expressions;
    using Entities.ItemContainers;
    using Enumerations;
    using Specifications.Query;

    public class ItemContainersByFilterIdSpecification : BaseSpecification<ItemContainer>
    {
        public ItemContainersByFilterIdSpecification(int filterId)
            : base(b => filterId == b.Filter.Id)
        {

            AddInclude("Title.TransatableItemValues");

            AddInclude("Filter");

            ApplyOrderBy(p => p.Weight);
        }
    }
}
