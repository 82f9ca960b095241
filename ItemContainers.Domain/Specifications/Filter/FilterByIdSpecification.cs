/*
 * Picks the filter with the given Id, and can also include its levels and the values under each
 * level.
 */
namespace ItemContainers.Domain.Specifications.Filter
{
    using Entities.Filters;
    using Specifications.Query;

    public class FilterByIdSpecification : BaseSpecification<Filter>
    {
        public FilterByIdSpecification(int  filterId, bool withFilterLevel = false, bool WithFilterValues = false) : base(b=>filterId == b.Id)
        {

            
            if (withFilterLevel)
            {
                AddInclude("FilterLevels");
            }

            // This flag adds the dotted path by itself, whether or not withFilterLevel is set.
            if (WithFilterValues)
            {
                AddInclude("FilterLevels.FiltersValues");
            }
        }
    }
}
