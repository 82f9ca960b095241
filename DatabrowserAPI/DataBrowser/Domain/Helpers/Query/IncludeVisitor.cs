namespace DataBrowser.Domain.Helpers.Query
{
    /// <summary>
    /// The visitor of an include query (IIncludeQuery.Visitor); nothing calls it yet.
    /// </summary>
    public class IncludeVisitor
    {
    }
}
