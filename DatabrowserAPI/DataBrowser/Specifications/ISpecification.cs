/*
 * A filter kept as an expression tree, so query providers can translate it.
 */
namespace DataBrowser.Specifications
{
    using System;
    using System.Linq.Expressions;

    public interface ISpecification<T>
    {
        Expression<Func<T, bool>> Criteria { get; }
    }
}
