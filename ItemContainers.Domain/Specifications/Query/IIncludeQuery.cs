/*
 * Contract for an include path graph: a map from each include to its path string, a visitor, and
 * the collected path set.
 */
using DataBrowser.Domain.Helpers.Query;
using System.Collections.Generic;

namespace ItemContainers.Domain.Specifications.Query
{
    public interface IIncludeQuery
    {
        Dictionary<IIncludeQuery, string> PathMap { get; }
        IncludeVisitor Visitor { get; }
        HashSet<string> Paths { get; }
    }
}
