/*
 * Builds a code-match filter for nodes once, when constructed, and exposes it as the query
 * criterion.
 */
namespace DataBrowser.Specifications.Nodes
{
    using System;
    using System.Linq.Expressions;
    using DataBrowser.Domain.Entities.Nodes;

    // Nodes whose code equals the given one, ignoring case.
    public class NodeByCodeSpecification : ISpecification<Node>
    {
        public NodeByCodeSpecification(string nodeCode)
        {
            // Upper-cased once here; a null code throws, since ToUpper is called on it.
            var code = nodeCode.ToUpper();
            Criteria = node => node.Code.ToUpper() == code;
        }

        public Expression<Func<Node, bool>> Criteria { get; }
    }
}
