/*
 * Serves a data request by trying the data cache first, unless the context ignores it. On a miss
 * it resolves the dataflow through the base class and fetches its data structure when referenced.
 * It then asks that dataflow's connector for the data and stores the result back under the context
 * node, language and request filters.
 */
namespace DataBrowser.AC.UseCases
{
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using DataBrowser.Interfaces.Cache;
    using DataBrowser.Interfaces.Dto.UseCases.Requests;
    using Databrowser.API.EndPointConnector.Interfaces;
    using DatabrowserAPI.Interfaces.Domain;
    using DatabrowserAPI.Interfaces.Dto;
    using DatabrowserAPI.Interfaces.RequestContext;
    using DatabrowserAPI.INF.Domain.Models;
    using MediatR;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// The data of a dataflow for the node and language of the request context: from the data
    /// cache when it holds them (and the context does not ignore the cache), else from the
    /// endpoint of the node that holds the dataflow, then stored in the cache.
    /// </summary>
    public class DataFromDataflowHandler : DataflowRequestHandlerBase, IRequestHandler<DataFromDataflowRequest, DataflowData>
    {
        private readonly IDataflowDataCache _dataflowDataCache;

        public DataFromDataflowHandler(IRequestContext requestContext, INodeConfigService nodeConfigService,
            IEndPointConnectorFactory endPointConnectorFactory, IDatabrowserMemoryCache dataBrowserMemoryCache,
            ILoggerFactory loggerFactory, IDataflowDataCache dataflowDataCache)
            : base(requestContext, nodeConfigService, endPointConnectorFactory, dataBrowserMemoryCache, loggerFactory)
        {
            _dataflowDataCache = dataflowDataCache;
        }

        public async Task<DataflowData> Handle(DataFromDataflowRequest request, CancellationToken cancellationToken)
        {
            var nodeId = _requestContext.NodeId;
            var lang = _requestContext.UserLang;
            // With IgnoreCache set, the read is skipped but the fresh data is still written below,
            // replacing any cached copy.
            if (!_requestContext.IgnoreCache)
            {
                var cached = await _dataflowDataCache.GetDataflowDataAsync(nodeId, request.DataflowId, lang, request.DataCriterias).ConfigureAwait(true);
                if (cached != null)
                {
                    return cached;
                }
            }

            // The resolved dataflow may live on another node's endpoint. The cache key still uses
            // the context node and the dataflow id exactly as requested.
            var dataflowEndPoint = await GetRealDataflowAsync(request.DataflowId).ConfigureAwait(true);
            var dataflow = dataflowEndPoint.Dataflow;
            Dsd dsd = null;
            // Without a structure reference, the connector gets a null dsd.
            if (dataflow.DataStructureRef != null)
            {
                dsd = (await dataflowEndPoint.EndPointConnector.GetArtefactAsync(ArtefactType.ArtefactEnumType.Dsd, dataflow.DataStructureRef.Id)
                    .ConfigureAwait(true))?.Dsds?.FirstOrDefault();
            }
            var data = await dataflowEndPoint.EndPointConnector.GetDataflowDataAsync(dataflow, dsd, request.DataCriterias, request.LastNObservations).ConfigureAwait(true);
            // The same filters and language as the lookup are used, so the next identical request
            // finds this entry.
            await _dataflowDataCache.SetDataflowDataAsync(nodeId, request.DataflowId, lang, request.DataCriterias, data).ConfigureAwait(true);
            return data;
        }
    }
}
