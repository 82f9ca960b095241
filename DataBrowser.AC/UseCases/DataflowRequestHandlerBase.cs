/*
 * Base for the dataflow request handlers. It keeps the context and the services they need, and
 * passes them all to DataflowUtility in one call. Subclasses read the request context through the
 * protected field.
 */
namespace DataBrowser.AC.UseCases
{
    using System.Threading.Tasks;
    using DataBrowser.AC.DataflowDsdUtility;
    using DataBrowser.AC.Utility;
    using DataBrowser.Interfaces.Cache;
    using Databrowser.API.EndPointConnector.Interfaces;
    using DataBrowserAPI.AC.Utility;
    using DatabrowserAPI.Interfaces.Domain;
    using DatabrowserAPI.Interfaces.RequestContext;
    using DatabrowserAPI.INF.Domain.Models;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// Finds a dataflow of the node of the request context, following a linked dataflow to the
    /// node that holds it.
    /// </summary>
    public abstract class DataflowRequestHandlerBase
    {
        /// <summary>
        /// Protected so the subclasses can read the node, language and cache flag of the same
        /// request.
        /// </summary>
        protected readonly IRequestContext _requestContext;
        private readonly INodeConfigService _nodeConfigService;
        private readonly IEndPointConnectorFactory _endPointConnectorFactory;
        private readonly IDatabrowserMemoryCache _dataBrowserMemoryCache;
        private readonly ILoggerFactory _loggerFactory;

        protected DataflowRequestHandlerBase(IRequestContext requestContext, INodeConfigService nodeConfigService,
            IEndPointConnectorFactory endPointConnectorFactory, IDatabrowserMemoryCache dataBrowserMemoryCache, ILoggerFactory loggerFactory)
        {
            _requestContext = requestContext;
            _nodeConfigService = nodeConfigService;
            _endPointConnectorFactory = endPointConnectorFactory;
            _dataBrowserMemoryCache = dataBrowserMemoryCache;
            _loggerFactory = loggerFactory;
        }

        protected async Task<DataflowEndPoint> GetRealDataflowAsync(string dataflowId)
        {
            // The id is first converted with ConvertDataflowUriToDataflowId. Cached artefacts may
            // be used only when the request does not ask to ignore the cache. No reference detail
            // is requested.
            return await DataflowUtility.GetDataflowAndRelatedArtefacts(_nodeConfigService, _endPointConnectorFactory, _requestContext,
                dataflowId.ConvertDataflowUriToDataflowId(), _dataBrowserMemoryCache, _loggerFactory, !_requestContext.IgnoreCache,
                ArtefactType.ReferenceDetailEnumType.None).ConfigureAwait(true);
        }
    }
}
