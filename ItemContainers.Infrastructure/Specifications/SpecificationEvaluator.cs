/*
 * Turns a query specification into an IQueryable over a source set in a fixed order: filter,
 * includes, ordering, grouping, then paging. Nothing runs against the database here; the caller
 * executes the query.
 */
using Microsoft.EntityFrameworkCore;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Interfaces.Entities;
using ItemContainers.Domain.Specifications.Query;

namespace ItemContainers.Infrastructure.Specifications
{
    public static class SpecificationEvaluator<T> where T : class, IAggregateRoot
    {
        public static IQueryable<T> GetQuery(IQueryable<T> inputQuery, IQuerySpecification<T> specification)
        {
            var query = inputQuery;

            // With no specification, the input query is returned unchanged.
            if (specification is null)
            {
                return query;
            }

            // modify the IQueryable to include any filter expression from the specification
            if (specification.Criteria != null)
            {
                query = query.Where(specification.Criteria);
            }

            // Each include expression, then each include path string, is chained onto the query.
            query = specification.Includes.Aggregate(query,
                (current, include) => current.Include(include));

            query = specification.IncludeStrings.Aggregate(query,
                (current, include) => current.Include(include));

            // apply ordering if expressions are set
            if (specification.OrderBy != null)
            {
                // If both OrderBy and OrderByDescending are set, only OrderBy is applied.
                query = query.OrderBy(specification.OrderBy);
            }
            else if (specification.OrderByDescending != null)
            {
                query = query.OrderByDescending(specification.OrderByDescending);
            }
            // apply grouping if expression is set
            if (specification.GroupBy != null)
            {
                // Grouping is flattened straight back to elements, so the result stays
                // IQueryable<T>.
                query = query.GroupBy(specification.GroupBy).SelectMany(x => x);
            }
            // apply paging if enabled
            if (specification.IsPagingEnabled)
            {
                // Paging comes last, so it pages the filtered, ordered rows. For example, Skip 20
                // and Take 10 give rows 21 to 30.
                query = query.Skip(specification.Skip);
                query = query.Take(specification.Take);
            }

            return query;
        }
    }
}
