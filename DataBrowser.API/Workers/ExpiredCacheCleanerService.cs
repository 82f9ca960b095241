/*
 * Hosts a background loop that, when a positive interval is configured, waits on a periodic timer
 * and on each tick resolves the cache cleaner worker from a fresh DI scope and awaits its cleanup
 * run.
 */
namespace DataBrowser.API.Workers
{
    using DataBrowser.Interfaces.Workers;

    /// <summary>
    /// Runs the expired data cache cleaner every "ExpiredCacheCleanerWorker:IntervalMinutes"
    /// minutes; 0 turns it off.
    /// </summary>
    public class ExpiredCacheCleanerService : BackgroundService
    {
        private readonly IServiceScopeFactory _serviceScopeFactory;
        private readonly int _intervalMinutes;

        public ExpiredCacheCleanerService(IServiceScopeFactory serviceScopeFactory, IConfiguration configuration)
        {
            _serviceScopeFactory = serviceScopeFactory;
            _intervalMinutes = configuration.GetValue("ExpiredCacheCleanerWorker:IntervalMinutes", 0);
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // A missing key reads as 0; zero or a negative value ends the service at once, without
            // creating a timer.
            if (_intervalMinutes <= 0)
            {
                return;
            }
            // The first cleanup runs one full interval after startup, not at startup.
            using var timer = new PeriodicTimer(TimeSpan.FromMinutes(_intervalMinutes));
            while (await timer.WaitForNextTickAsync(stoppingToken))
            {
                using var scope = _serviceScopeFactory.CreateScope();
                await scope.ServiceProvider.GetRequiredService<IExpiredCacheCleanerWorker>().ClearExpiredDataCache(stoppingToken);
            }
        }
    }
}
