/*
 * Builds a node configuration from the node's repository row, copying only the endpoint and
 * criteria selection mode. The result is stored in the memory cache under the node id. Later calls
 * return that copy without touching the repository until the node's memory entries are cleared.
 */
namespace DataBrowser.AC.Nodes
{
    using System.Threading.Tasks;
    using DataBrowser.Domain.Entities.Nodes;
    using DataBrowser.Domain.Interfaces.Repositories;
    using DataBrowser.Interfaces.Cache;
    using DatabrowserAPI.Interfaces.Domain;

    /// <summary>
    /// The configuration of a node, read from its row and kept in the memory cache.
    /// </summary>
    public class NodeConfigService : INodeConfigService
    {
        private const string NodeConfigKey = "nodeConfig";
        private readonly IRepository<Node> _repositoryNode;
        private readonly IDatabrowserMemoryCache _memoryCache;

        public NodeConfigService(IRepository<Node> repositoryNode, IDatabrowserMemoryCache memoryCache)
        {
            _repositoryNode = repositoryNode;
            _memoryCache = memoryCache;
        }

        public async Task<INodeConfiguration> GenerateNodeConfigAsync(int nodeId)
        {
            // Only a NodeConfiguration stored under this key is found. Any other type reads as a
            // miss.
            var nodeConfig = _memoryCache.Get<NodeConfiguration>(nodeId, NodeConfigKey);
            if (nodeConfig != null)
            {
                return nodeConfig;
            }
            var node = await _repositoryNode.GetByIdAsync(nodeId).ConfigureAwait(true);
            // A missing node is not cached, so every call for an unknown id queries the repository
            // again.
            if (node == null)
            {
                return null;
            }
            nodeConfig = new NodeConfiguration
            {
                EndPoint = node.EndPoint,
                CriteriaSelectionMode = node.CriteriaSelectionMode
            };
            // Later edits to the node row are not seen until ClearCacheAsync removes this node's
            // entries.
            _memoryCache.Set(nodeId, NodeConfigKey, nodeConfig);
            return nodeConfig;
        }
    }

    public class NodeConfiguration : INodeConfiguration
    {
        public string EndPoint { get; set; }
        public string CriteriaSelectionMode { get; set; }
    }
}
