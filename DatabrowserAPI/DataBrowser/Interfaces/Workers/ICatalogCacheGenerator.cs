/*
 * Contract for a job that refreshes cached catalogs.
 */
namespace DataBrowser.Interfaces.Workers
{
    using System.Threading.Tasks;

    public interface ICatalogCacheGenerator
    {
        Task RefreshCatalogAsync();
    }
}
