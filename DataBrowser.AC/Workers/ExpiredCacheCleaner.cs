/*
 * Clears expired dataflow data for each node by listing all nodes and calling
 * ClearExpiredDataAsync with each node id, whether the node is active or not. One catch surrounds
 * the whole loop, so the first failing node stops the remaining ones and the error is only logged,
 * never thrown to the caller.
 */
using DataBrowser.Domain.Entities.Nodes;
using DataBrowser.Domain.Interfaces.Repositories;
using DataBrowser.Interfaces.Cache;
using DataBrowser.Interfaces.Workers;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace DataBrowser.AC.Workers
{
    public class ExpiredCacheCleaner : IExpiredCacheCleaner
    {

        private readonly ILogger _logger;
        private readonly IRepository<Node> _repositoryNode;
        private readonly IDataflowDataCache _dataflowDataCache;

        public ExpiredCacheCleaner(
            ILogger<ExpiredCacheCleaner> logger,
            IRepository<Node> repositoryNode,
            IDataflowDataCache dataflowDataCache)
        {
            _logger = logger;
            _repositoryNode = repositoryNode;
            _dataflowDataCache = dataflowDataCache;
        }
        public async Task ClearExpiredCache()
        {
            try
            {
                var nodeList = await _repositoryNode.ListAllAsync().ConfigureAwait(true);

                foreach (var node in nodeList)
                {
                    await _dataflowDataCache.ClearExpiredDataAsync(node.NodeId).ConfigureAwait(true);

                }
            }
            catch (Exception ex)
            {
                // Failures stop here, so a caller always sees the task complete normally.
                _logger.LogError(ex, "Some error on ExpiredCacheCleaner ");
            }
        }
    }
}
