/*
 * Describes a query over T as data: a filter expression, eager-load includes given as expressions
 * or as strings, ascending or descending ordering, a grouping key, and Take/Skip paging with an
 * IsPagingEnabled flag.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ItemContainers.Domain.Specifications.Query
{
    public interface IQuerySpecification<T>
    {
        Expression<Func<T, bool>> Criteria { get; }
        List<Expression<Func<T, object>>> Includes { get; }

        List<string> IncludeStrings { get; }

        Expression<Func<T, object>> OrderBy { get; }
        Expression<Func<T, object>> OrderByDescending { get; }

        Expression<Func<T, object>> GroupBy { get; }
        int Take { get; }
        int Skip { get; }
        bool IsPagingEnabled { get; }
    }
}
