/*
 * Contract for a worker clearing expired data cache, optionally cancellable.
 */
namespace DataBrowser.Interfaces.Workers
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface IExpiredCacheCleanerWorker
    {
        Task ClearExpiredDataCache(CancellationToken cancellationToken = default);
    }
}
