/*
 * The method resolves a dataflow that points to one on another node. It loads the source node's
 * configuration through INodeConfigService, builds a connector for that node with the caller's
 * request context, and asks the connector for the dataflow by its linked id. The connector and
 * configuration are returned along with the dataflow, so the caller can send later requests to the
 * source node.
 */
namespace DataBrowser.AC.Utility
{
    using System.Linq;
    using System.Threading.Tasks;
    using Databrowser.API.EndPointConnector.Interfaces;
    using DatabrowserAPI.Interfaces.Domain;
    using DatabrowserAPI.Interfaces.RequestContext;
    using DatabrowserAPI.INF.Domain.Models;
    using Microsoft.Extensions.Logging;

    // Follows a linked dataflow to the dataflow of its source node.
    public static class LinkedDataflowUtility
    {
        // Null when the link names no source, or the source node does not exist; a null Dataflow
        // when the source node does not hold the dataflow.
        public static async Task<DataflowEndPoint?> GetRealDataflowEndPointFromLinked(Dataflow dataflow,
            IRequestContext requestContext, IEndPointConnectorFactory endPointConnectorFactory,
            INodeConfiguration nodeConfig, ILoggerFactory loggerFactory, INodeConfigService nodeConfigService)
        {
            // A null dataflow also ends here through the ?. operator. A linked id made only of
            // whitespace counts as no link.
            if (dataflow?.LinkedNodeId == null || string.IsNullOrWhiteSpace(dataflow.LinkedDataflowId))
            {
                return null;
            }

            var sourceNodeConfig = await nodeConfigService.GenerateNodeConfigAsync(dataflow.LinkedNodeId.Value).ConfigureAwait(true);
            if (sourceNodeConfig == null)
            {
                loggerFactory.CreateLogger(typeof(LinkedDataflowUtility).FullName)
                    .LogDebug("Source node {nodeId} of linked dataflow {dataflowId} not found", dataflow.LinkedNodeId, dataflow.Id);
                return null;
            }

            var endPointConnector = await endPointConnectorFactory.Create(sourceNodeConfig, requestContext, loggerFactory, true).ConfigureAwait(true);
            // A missing result or an empty Dataflows list gives a null Dataflow instead of an
            // exception. When several dataflows come back, only the first is kept.
            var sourceDataflow = (await endPointConnector.GetArtefactAsync(ArtefactType.ArtefactEnumType.Dataflow, dataflow.LinkedDataflowId)
                .ConfigureAwait(true))?.Dataflows?.FirstOrDefault();
            return new DataflowEndPoint { NodeConfiguration = sourceNodeConfig, EndPointConnector = endPointConnector, Dataflow = sourceDataflow };
        }
    }
}
