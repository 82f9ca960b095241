/*
 * Base for query specifications. A subclass passes its filter expression to the constructor and
 * registers eager loads and an ordering through the protected helpers. The resulting properties
 * are read when the query is built.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ItemContainers.Domain.Specifications.Query
{
    /// <summary>
    /// Holds the criteria, includes and ordering that SpecificationEvaluator applies.
    /// </summary>
    public abstract class BaseSpecification<T> : IQuerySpecification<T>
    {
        protected BaseSpecification(Expression<Func<T, bool>> criteria)
        {
            Criteria = criteria;
        }

        public Expression<Func<T, bool>> Criteria { get; }
        public List<Expression<Func<T, object>>> Includes { get; } = new List<Expression<Func<T, object>>>();
        public List<string> IncludeStrings { get; } = new List<string>();
        public Expression<Func<T, object>> OrderBy { get; private set; }
        public Expression<Func<T, object>> OrderByDescending { get; }
        public Expression<Func<T, object>> GroupBy { get; }
        public int Take { get; }
        public int Skip { get; }
        public bool IsPagingEnabled { get; }

        protected void AddInclude(Expression<Func<T, object>> includeExpression)
        {
            Includes.Add(includeExpression);
        }

        /// <summary>
        /// String include paths are kept in their own list, apart from the typed expressions in
        /// Includes.
        /// </summary>
        protected void AddInclude(string includeString)
        {
            IncludeStrings.Add(includeString);
        }

        protected void ApplyOrderBy(Expression<Func<T, object>> orderByExpression)
        {
            // A later call replaces an earlier ordering, since only one OrderBy expression is
            // held.
            OrderBy = orderByExpression;
        }
    }
}
