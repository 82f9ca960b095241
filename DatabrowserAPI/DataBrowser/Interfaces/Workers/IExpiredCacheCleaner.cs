/*
 * Contract for a job that removes expired cache.
 */
namespace DataBrowser.Interfaces.Workers
{
    using System.Threading.Tasks;

    public interface IExpiredCacheCleaner
    {
        Task ClearExpiredCache();
    }
}
