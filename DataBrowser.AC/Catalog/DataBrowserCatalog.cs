/*
 * Builds the catalog JSON for the context node and language. It first tries the catalog cache and
 * otherwise asks the node's endpoint for all category schemes, categorisations and dataflows.
 * Dataflows are split into those named by at least one categorisation and the rest. Categories are
 * built recursively from each scheme's items. The serialized result goes to the catalog cache.
 * Dataflow lists are read through GetDataflows, which keeps them in the shared memory cache per
 * node.
 */
namespace DataBrowser.AC.Catalog
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DataBrowser.Interfaces.Cache;
    using Databrowser.API.EndPointConnector.Interfaces;
    using Databrowser.Interfaces.CatalogGeoInfo;
    using DatabrowserAPI.AC.Serialization;
    using DataBrowserAPI.AC.Utility.Helpers.ExtMethod;
    using DatabrowserAPI.Interfaces.Domain;
    using DatabrowserAPI.Interfaces.RequestContext;
    using DatabrowserAPI.INF.Domain.Models;
    using DatabrowserAPI.INF.Domain.Models.Dto;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// The catalog of the node and language of the request context, built from the category
    /// schemes, categorisations and dataflows of the node's endpoint and kept in the catalog cache.
    /// The node's dataflows are kept in the memory cache.
    /// </summary>
    public class DataBrowserCatalog : IDataBrowserCatalog
    {
        /// <summary>
        /// The memory cache is keyed by node id, so this name holds one dataflow list per node.
        /// </summary>
        private const string DataflowsKey = "dataflows";
        private readonly IRequestContext _requestContext;
        private readonly INodeConfigService _nodeConfigService;
        private readonly IEndPointConnectorFactory _endPointConnectorFactory;
        private readonly IDatabrowserCatalogCache _catalogCache;
        private readonly IDatabrowserMemoryCache _memoryCache;
        private readonly ILoggerFactory _loggerFactory;

        public DataBrowserCatalog(IRequestContext requestContext, INodeConfigService nodeConfigService,
            IEndPointConnectorFactory endPointConnectorFactory, IDatabrowserCatalogCache catalogCache,
            IDatabrowserMemoryCache memoryCache, ILoggerFactory loggerFactory)
        {
            _requestContext = requestContext;
            _nodeConfigService = nodeConfigService;
            _endPointConnectorFactory = endPointConnectorFactory;
            _catalogCache = catalogCache;
            _memoryCache = memoryCache;
            _loggerFactory = loggerFactory;
        }

        public async Task<string> GetNodeCatalog(string nodeType)
        {
            var nodeId = _requestContext.NodeId;
            var lang = _requestContext.UserLang;
            // The request's IgnoreCache flag is not consulted, so a cached catalog is returned
            // whenever one exists.
            var catalogJson = await _catalogCache.GetCatalogAsync(nodeId, lang).ConfigureAwait(true);
            // A whitespace-only cached value counts as a miss and the catalog is rebuilt.
            if (!string.IsNullOrWhiteSpace(catalogJson))
            {
                return catalogJson;
            }

            var endPointConnector = await CreateEndPointConnectorAsync().ConfigureAwait(true);
            if (endPointConnector == null)
            {
                // No node configuration means no connector, so the caller gets null and nothing is
                // cached.
                return null;
            }
            // A null response or list becomes an empty list, so a failing artefact call yields an
            // empty section instead of an exception.
            var categorySchemes = (await endPointConnector.GetArtefactAsync(ArtefactType.ArtefactEnumType.CategoryScheme, "all").ConfigureAwait(true))?.CategorySchemes ?? new();
            var categorisations = (await endPointConnector.GetArtefactAsync(ArtefactType.ArtefactEnumType.Categorisation, "all").ConfigureAwait(true))?.Categorisations ?? new();
            var dataflows = (await GetDataflows().ConfigureAwait(true))?.Dataflows ?? new();
            // A dataflow counts as categorised if any categorisation of any scheme names its id.
            var categorised = dataflows.Where(d => categorisations.Any(c => c.DataflowId == d.Id)).ToList();

            var catalog = new NodeCatalogModelView
            {
                CategoryGroups = categorySchemes.Select(s => new CategoryGroupModelView
                {
                    Id = s.Id,
                    Label = s.Names?.GetTranslateItem(lang),
                    Categories = GetCategories(s, null, categorisations, lang)
                }).ToList(),
                DatasetMap = categorised.ToDictionary(d => d.Id, d => GetDataset(d, lang)),
                DatasetUncategorized = dataflows.Except(categorised).Select(d => GetDataset(d, lang)).ToList()
            };
            catalogJson = catalog.SerializeObject(false);
            await _catalogCache.SetCatalogAsync(nodeId, lang, catalogJson).ConfigureAwait(true);
            return catalogJson;
        }

        public async Task<ArtefactContainer> GetDataflows()
        {
            // The cached list has no expiry. It is refreshed only after the memory cache is
            // cleared for this node.
            var dataflows = _memoryCache.Get<ArtefactContainer>(_requestContext.NodeId, DataflowsKey);
            if (dataflows == null)
            {
                var endPointConnector = await CreateEndPointConnectorAsync().ConfigureAwait(true);
                dataflows = endPointConnector == null ? null
                    : await endPointConnector.GetArtefactAsync(ArtefactType.ArtefactEnumType.Dataflow, "all").ConfigureAwait(true);
                // A null result is not stored, so the next call tries the endpoint again.
                if (dataflows != null)
                {
                    _memoryCache.Set(_requestContext.NodeId, DataflowsKey, dataflows);
                }
            }
            return dataflows;
        }

        private async Task<IEndPointConnector> CreateEndPointConnectorAsync()
        {
            var nodeConfig = await _nodeConfigService.GenerateNodeConfigAsync(_requestContext.NodeId).ConfigureAwait(true);
            // Without a node configuration, null is returned instead of a connector. Both callers
            // check for that.
            return nodeConfig == null ? null
                : await _endPointConnectorFactory.Create(nodeConfig, _requestContext, _loggerFactory, true).ConfigureAwait(true);
        }

        /// <summary>
        /// Called first with a null parent id to get the top-level items, then once per item with
        /// its id. Example: items A (no parent) and B (parent A) give A with the single child B.
        /// Items whose parent never appears in the scheme are left out.
        /// </summary>
        private static List<CategoryModelView> GetCategories(CategoryScheme scheme, string parentId, List<Categorisation> categorisations, string lang)
        {
            return (scheme.Items ?? new()).Where(i => i.ParentId == parentId).Select(i => new CategoryModelView
            {
                Id = i.Id,
                Label = i.Names?.GetTranslateItem(lang),
                DatasetIdentifiers = categorisations.Where(c => c.CategorySchemeId == scheme.Id && c.CategoryId == i.Id).Select(c => c.DataflowId).ToList(),
                ChildrenCategories = GetCategories(scheme, i.Id, categorisations, lang)
            }).ToList();
        }

        private static DatasetModelView GetDataset(Dataflow dataflow, string lang)
        {
            // Title and source both use the request language, and are null when the dataflow has
            // no names or sources.
            return new DatasetModelView { Identifier = dataflow.Id, Title = dataflow.Names?.GetTranslateItem(lang), Source = dataflow.Sources?.GetTranslateItem(lang) };
        }
    }
}
