/*
 * Answers a structure-criteria request with one LastNObservations value of the resolved dataflow.
 * A value for the request language wins. Otherwise the first one found is used. With no values at
 * all, the answer is null.
 */
namespace DataBrowser.AC.UseCases
{
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using DataBrowser.Interfaces.Cache;
    using DataBrowser.Interfaces.Dto.UseCases.Requests;
    using DataBrowser.Interfaces.Dto.UseCases.Responses;
    using Databrowser.API.EndPointConnector.Interfaces;
    using DatabrowserAPI.Interfaces.Domain;
    using DatabrowserAPI.Interfaces.RequestContext;
    using MediatR;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// The structure settings of a dataflow of the context node: its LastNObservations in the
    /// context language, or its first one when that language has none.
    /// </summary>
    public class StructureCriteriaForDataflowHandler : DataflowRequestHandlerBase, IRequestHandler<StructureCriteriaForDataflowRequest, StructureCriteriaForDataflowResponse>
    {
        public StructureCriteriaForDataflowHandler(IRequestContext requestContext, INodeConfigService nodeConfigService,
            IEndPointConnectorFactory endPointConnectorFactory, IDatabrowserMemoryCache dataBrowserMemoryCache, ILoggerFactory loggerFactory)
            : base(requestContext, nodeConfigService, endPointConnectorFactory, dataBrowserMemoryCache, loggerFactory)
        {
        }

        public async Task<StructureCriteriaForDataflowResponse> Handle(StructureCriteriaForDataflowRequest request, CancellationToken cancellationToken)
        {
            var lastNObservations = (await GetRealDataflowAsync(request.DataflowId).ConfigureAwait(true)).Dataflow.LastNObservations;
            int? value = null;
            if (lastNObservations != null && lastNObservations.Any())
            {
                // Example: values it = 5 and en = 10 with language en give 10. With language fr,
                // the first entry in enumeration order is taken.
                value = lastNObservations.TryGetValue(_requestContext.UserLang, out var byLang) ? byLang : lastNObservations.First().Value;
            }
            return new StructureCriteriaForDataflowResponse { LastNObservations = value };
        }
    }
}
