/*
 * Runs the expired-data cleanup as a background job that at most one caller at a time can run in
 * the process. ClearExpiredDataCache guards entry with a static counter shared by all instances,
 * checks cancellation once, and then calls DoWork. DoWork resolves the node repository and the
 * dataflow cache from a new DI scope and clears expired data for each node id. Every error is
 * logged, not thrown.
 */
using DataBrowser.Domain.Entities.Nodes;
using DataBrowser.Domain.Interfaces.Repositories;
using DataBrowser.Interfaces.Cache;
using DataBrowser.Interfaces.Workers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DataBrowser.AC.Workers
{
    public class ExpiredCacheCleanerWorker : IExpiredCacheCleanerWorker
    {
        private readonly ILogger _logger;
        private readonly IRepository<Node> _repositoryNode;
        private readonly IDataflowDataCache _dataflowDataCache;
        private readonly IServiceScopeFactory _serviceScopeFactory;
        /// <summary>
        /// Only its static members are used; they hold the counter shared by every instance of the
        /// worker in the process.
        /// </summary>
        private struct State
        {
            public static int numberOfActiveJobs = 0;
            /// <summary>
            /// With a limit of 1, a second concurrent caller raises the counter to 2, fails the
            /// check and decrements it back to 1.
            /// </summary>
            public const int maxNumberOfActiveJobs = 1;
        }

        public ExpiredCacheCleanerWorker(
            ILogger<ExpiredCacheCleanerWorker> logger,
            IRepository<Node> repositoryNode,
            IDataflowDataCache dataflowDataCache, IServiceScopeFactory serviceScopeFactory)
        {
            _logger = logger;
            _repositoryNode = repositoryNode;
            _dataflowDataCache= dataflowDataCache;
            _serviceScopeFactory= serviceScopeFactory;
        }
        public async Task ClearExpiredDataCache(CancellationToken cancellationToken = default)
        {
            // When a job is already running, this call is dropped rather than queued. The check
            // and the increment are one step, so two calls cannot both pass it. The decrement in
            // finally, or in the else branch, always balances it.
            if (Interlocked.Increment(ref State.numberOfActiveJobs) <= State.maxNumberOfActiveJobs)
            {
                _logger.LogInformation("ExpiredCacheCleanerWorker Service running.");
               try
                {
                    // The token is checked only here and is not passed to DoWork, so a run that
                    // has started goes on to the end.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        _logger.LogError("Received cancellation request for ExpiredCacheCleanerWorker.");
                        // The thrown OperationCanceledException lands in the catch below and is
                        // logged as an error; finally still releases the slot.
                        cancellationToken.ThrowIfCancellationRequested();
                    }
                    await DoWork().ConfigureAwait(true);

                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "ExpiredCacheCleanerWorker has error");
                }

                finally
                {
                    // Releases the slot on every path out of the try, so a failed or cancelled run
                    // does not block later runs.
                    Interlocked.Decrement(ref State.numberOfActiveJobs);
                }
            }
            else
            {
                Interlocked.Decrement(ref State.numberOfActiveJobs);
                _logger.LogDebug("Job ExpiredCacheCleanerWorker skipped since max number of active processes reached.");
            }

        }

        public async Task DoWork()
        {
            _logger.LogDebug("ExpiredCacheCleanerWorker run.");
            try
            {
                // A fresh scope per run gives the loop its own scoped repository and cache
                // instances, which are disposed when the try block ends.
                using var scope = _serviceScopeFactory.CreateScope();
                // GetService returns null for an unregistered service; the call that follows would
                // then throw, and the error is logged below.
                var repositoryNode = scope.ServiceProvider.GetService<IRepository<Node>>();
                var dataflowDataCache = scope.ServiceProvider.GetService<IDataflowDataCache>();
                var nodeList = await repositoryNode.ListAllAsync().ConfigureAwait(true);

                foreach (var node in nodeList)
                {
                    await dataflowDataCache.ClearExpiredDataAsync(node.NodeId).ConfigureAwait(true);

                }
                _logger.LogDebug("ExpiredCacheCleanerWorker END.");
            }
            catch (Exception ex)
            {
                // Errors of the run stop here, so they never reach the catch in
                // ClearExpiredDataCache; the first failing node also ends the loop for the rest.
                _logger.LogError(ex, "ExpiredCacheCleanerWorker has error");
            }


        }
    }
}
