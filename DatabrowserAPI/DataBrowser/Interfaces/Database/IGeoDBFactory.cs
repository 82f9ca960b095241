/*
 * Hands out the geometry store that callers query.
 */
namespace DataBrowser.Interfaces.Database
{
    public interface IGeoDBFactory
    {
        IGeoDB GetGeoDB();
    }
}
