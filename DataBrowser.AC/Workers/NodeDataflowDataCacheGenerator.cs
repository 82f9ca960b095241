/*
 * Rebuilds cached dataflow data for the node whose id is in the shared request context.
 * RefreshAllDataflowAsync reads the language list from the hub with id 1, loads the node, and
 * points the request context at that node. It then asks the catalog for its dataflows, invalidates
 * the node's cache files for those ids, and sends one data request per dataflow and language
 * through the mediator. CreateDataflowCacheAsync rewrites the node id, node code and language on
 * that same context before each send, so the handler of each request sees the values set just
 * before it. Each call is awaited before the next starts.
 */
using DatabrowserAPI.Interfaces.Dto;
using DatabrowserAPI.Interfaces.Mediator;
using DatabrowserAPI.Interfaces.RequestContext;

using DataBrowser.AC.Utility;
using DataBrowser.Domain.Entities.Hubs;
using DataBrowser.Domain.Entities.Nodes;
using DataBrowser.Domain.Interfaces.Repositories;
using DataBrowser.Interfaces.Cache;
using DataBrowser.Interfaces.Dto.UseCases.Requests;
using DataBrowser.Interfaces.Workers;

using Databrowser.Interfaces.CatalogGeoInfo;

using DatabrowserAPI.INF.Domain.Models;

using Microsoft.Extensions.Logging;

using System;

namespace DataBrowser.AC.Workers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using AutoMapper;

    /// <summary>
    ///  Helper to generate cache data for node dataflow.
    /// </summary>
    public class NodeDataflowDataCacheGenerator : INodeDataflowDataCacheGenerator
    {
        private readonly IDataflowDataCache _dataflowDataCache;

        private readonly ILogger<NodeDataflowDataCacheGenerator> _logger;
        private readonly IMediatorService _mediatorService;

        private readonly IRepository<Node> _repositoryNode;

        private readonly IRequestContext _requestContext;

        private readonly IDataBrowserCatalog _dataBrowserCatalog;
        private readonly IMapper _mapper;

        private readonly IRepository<Hub> _repositoryHub;

        public NodeDataflowDataCacheGenerator(
            IDataflowDataCache dataflowDataCache,
            IRepository<Node> repositoryNode,
            IRequestContext requestContext,
            IMediatorService mediatorService,
            IDataBrowserCatalog dataBrowserCatalog,
            ILogger<NodeDataflowDataCacheGenerator> logger,
            IMapper mapper,
            IRepository<DataBrowser.Domain.Entities.Hubs.Hub> repositoryHub)
        {
            this._dataflowDataCache = dataflowDataCache;
            this._repositoryNode = repositoryNode;
            this._requestContext = requestContext;
            this._mediatorService = mediatorService;
            this._dataBrowserCatalog = dataBrowserCatalog;
            this._logger = logger;
            this._mapper = mapper;
            this._repositoryHub = repositoryHub;
        }

        public async Task RefreshAllDataflowAsync()
        {
            this._logger.LogDebug($"Start to refresh all dataflow data cache for nodeId:{this._requestContext.NodeId}");
            var hub = await this._repositoryHub.GetByIdAsync(1).ConfigureAwait(true);
            // Used when no hub with id 1 exists. When the hub exists, its supported languages
            // replace this list; a null list from the conversion keeps it.
            var langs = new List<string> { "it", "en" };
            if (hub != null)
            {
                langs = hub.ConvertToHubDto(this._mapper)?.SupportedLanguages ?? langs;
            }

            var node = await this._repositoryNode.GetByIdAsync(this._requestContext.NodeId).ConfigureAwait(true);
            // A missing node ends the refresh after logging, before the context or any cache file
            // is touched.
            if (node == null)
            {
                this._logger.LogInformation($"Unable to find nodeId {this._requestContext.NodeId}");
                return;
            }

            // Clears the ignore-cache flag on the shared context before any request is sent, and
            // pins the context to the loaded node's id and code.
            this._requestContext.OverwriteIgnoreCache(false);
            this._requestContext.OverwriteNodeId(node.NodeId);
            this._requestContext.OverwriteNodeCode(node.Code);

            var artefacts = await this._dataBrowserCatalog.GetDataflows().ConfigureAwait(true);
            // A null result, null list or empty list ends the refresh before invalidation, so
            // existing cache files are left as they are.
            if (artefacts?.Dataflows == null || !artefacts.Dataflows.Any())
            {
                return;
            }

            // Cancel cache file compatibilities only for current node
            var datasetIds = artefacts.Dataflows.Select(d => d.Id).ToList();

            // All listed dataflow ids are invalidated in one call, before any of them is
            // regenerated.
            await this._dataflowDataCache.InvalidateCacheFilesForCurrentNode(this._requestContext.NodeId, datasetIds).ConfigureAwait(true);
            // One empty criteria list is shared by every request below, so no request carries
            // criteria.
            var dataCriterias = new List<FilterCriteria> { };
            foreach (var dataflow in artefacts.Dataflows)
            {
                // Every dataflow is requested once per language, for example 3 dataflows with
                // languages it and en give 6 sends.
                foreach (var lang in langs)
                {
                    await this.CreateDataflowCacheAsync(node, dataCriterias, dataflow, lang).ConfigureAwait(true);
                }
            }
        }

        private async Task CreateDataflowCacheAsync(Node node, List<FilterCriteria> dataCriterias, Dataflow dataflow, string lang)
        {
            // The language changes on each call, so the context is rewritten here rather than
            // relying on what the caller set.
            this._requestContext.OverwriteNodeId(node.NodeId);
            this._requestContext.OverwriteNodeCode(node.Code);
            this._requestContext.OverwriteUserLang(lang);
            try
            {
                this._logger.LogDebug(
                    $"Call dataflow data for dataflow {dataflow.Id}, nodeCode:{node.Code} Lang:{lang}");
                int? lastObservation = null;
                // Only the first entry's Value is used; a null or empty LastNObservations leaves
                // the request's value null.
                if (dataflow.LastNObservations != null && dataflow.LastNObservations.Any())
                {
                    lastObservation = dataflow.LastNObservations.First().Value;
                }

                var request = new DataFromDataflowRequest
                {
                    DataflowId = dataflow.Id,
                    DataCriterias = dataCriterias,
                    TryUseCompatibleKeyCache = false,
                    LastNObservations = lastObservation
                };
                // The returned DataflowData is not used here; the request is sent only for its
                // effect.
                await this._mediatorService.Send<DataflowData>(request).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so a failure for one dataflow and
                // language does not stop the remaining iterations.
                var msg =
                    $"Some error during refresh cache for dataflow {dataflow.Id}, nodeCode:{node.Code} Lang:{lang}";
                this._logger.LogError(e, msg);
            }
        }
    }
}
