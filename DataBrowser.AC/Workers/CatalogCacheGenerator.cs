/*
 * Rebuilds the catalog cache node by node. RefreshCatalogAsync loads every node and hub 1, settles
 * the language list, and passes both to RefreshCatalogDataAsync. For each active node, that method
 * clears the catalog cache for those languages and the memory cache for the node. Then, for each
 * language, it writes the node id, code and language into the shared request context before each
 * GetNodeCatalog call, so each call is made under that node and language. A failed clear is logged
 * and generation still goes on; any other failure ends work on that node only, and the loop moves
 * to the next one.
 */
using AutoMapper;
using DataBrowser.AC.Utility;
using DataBrowser.Domain.Entities.Hubs;
using DataBrowser.Domain.Entities.Nodes;
using DataBrowser.Domain.Interfaces.Repositories;
using DataBrowser.Interfaces;
using DataBrowser.Interfaces.Cache;
using DataBrowser.Interfaces.Workers;
using Databrowser.Interfaces.CatalogGeoInfo;
using DatabrowserAPI.Interfaces.RequestContext;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DataBrowser.AC.Workers
{
    public class CatalogCacheGenerator : ICatalogCacheGenerator
    {
        private readonly IDatabrowserCatalogCache _dataBrowserCatalogCache;
        private readonly IDatabrowserMemoryCache _dataBrowserMemoryCache;
        private readonly IDataBrowserCatalog _dataBrowserCatalog;
        private readonly IMapper _mapper;
        private readonly ILogger _logger;
        private readonly IRequestContext _requestContext;
        private readonly IRepository<Node> _repositoryNodes;
        private readonly IRepository<Hub> _repositoryHub;

        public CatalogCacheGenerator(
            IDatabrowserCatalogCache dataBrowserCatalogCache,
            IDatabrowserMemoryCache dataBrowserMemoryCache,
            IDataBrowserCatalog dataBrowserCatalog,
            IRequestContext requestContext,   
            IRepository<Node> repositoryNodes,
            IRepository<Hub> repositoryHub,
            ILogger<CatalogCacheGenerator> logger,
            IMapper mapper
            )
        {
            _dataBrowserCatalogCache = dataBrowserCatalogCache;
            _dataBrowserMemoryCache = dataBrowserMemoryCache;
            _dataBrowserCatalog = dataBrowserCatalog;
            _requestContext = requestContext;
           _logger  = logger; 
            _repositoryNodes = repositoryNodes;
            _repositoryHub = repositoryHub;
            _mapper = mapper;
        }

        public async Task RefreshCatalogAsync()
        {
            _logger.LogDebug("START RefreshCatalogAsync");
            var nodes = await _repositoryNodes.ListAllAsync().ConfigureAwait(true);
            // The hub is looked up by the fixed id 1, and its language list drives generation for
            // every node.
            var hub = await _repositoryHub.GetByIdAsync(1).ConfigureAwait(true);
            // The "it"/"en" default applies when hub 1 is missing or its conversion gives no list.
            // Otherwise its SupportedLanguages list replaces the default.
            List<string>? langs = new() { "it", "en"};
            if(hub is not null)
            {
                langs = hub.ConvertToHubDto(_mapper)?.SupportedLanguages ?? langs;
            }
            await RefreshCatalogDataAsync(nodes, langs).ConfigureAwait(true);
            _logger.LogDebug("END RefreshCatalogAsync"); 
        }

        private async Task RefreshCatalogDataAsync(IReadOnlyList<Node> nodes, List<string>? langs)
        {
            // Declared outside the loop so the outer catch can report it; it is set before
            // anything in the try can throw, so the logged id is the failing node's.
            var nodeId = -1;
            foreach (var node in nodes)
            {
                try
                {
                    // Null and inactive nodes are skipped before their caches are touched; this
                    // continue still runs inside the try and simply goes on to the next node.
                    if (node is null || !node.Active) continue;
                    nodeId = node.NodeId;
                    var nodeCode=node.Code;
                    try
                    {
                        // Cleared with the same language list that the loop below regenerates.
                        await _dataBrowserCatalogCache.ClearCacheAsync(new List<int> { nodeId },langs).ConfigureAwait(true);

                    }
                    catch (Exception ex)
                    {
                        _logger.LogError("Error during clear cache for node {nodeId}\t code:{nodeCode} : {e}", nodeId,nodeCode, ex);
                    }

                    try
                    {
                        // The memory cache is cleared by node id alone, whatever the languages.
                        await _dataBrowserMemoryCache.ClearCacheAsync(new List<int> { nodeId }).ConfigureAwait(true);

                    }
                    catch (Exception ex)
                    {
                        _logger.LogError("Error during clear memory cache: {e}",  ex);
                    }
                    
                    // langs is never null here, since RefreshCatalogAsync keeps the default when
                    // the hub gives none; an empty list clears the caches but generates nothing
                    // for the node.
                    foreach (var lang in langs)
                    {
                        // The context is set on every pass, right before the call, so the call
                        // sees this node with this pass's language; with langs it and en, the
                        // node's catalog is requested twice, once per language.
                        _requestContext.OverwriteNodeId(nodeId);
                        _requestContext.OverwriteNodeCode(nodeCode);
                        _requestContext.OverwriteUserLang(lang);


                        _logger.LogDebug("Begin process to generate catalogtree");
                        //get catalog
                        await _dataBrowserCatalog.GetNodeCatalog(
                            node.Type).ConfigureAwait(true);
                    }
                }
                catch (Exception e)
                {
                    // Reached for a failure while setting the context or in GetNodeCatalog; the
                    // remaining languages of this node are skipped.
                    _logger.LogError(e, $"Some error on RefreshCatalogDataAsync for node : {nodeId}\t");
                }
            }
        }
    }
}
