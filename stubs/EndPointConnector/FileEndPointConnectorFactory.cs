// Stand-in for the SDMX web service of the nodes (see README): the connector of a node reads the
// JSON files of the folder that the node's endpoint setting names.
namespace Databrowser.API.EndPointConnector.Stub
{
    using System.IO;
    using System.Threading.Tasks;
    using Databrowser.API.EndPointConnector.Interfaces;
    using DatabrowserAPI.Interfaces.Domain;
    using DatabrowserAPI.Interfaces.RequestContext;
    using Microsoft.Extensions.Logging;

    public class FileEndPointConnectorFactory : IEndPointConnectorFactory
    {
        public Task<IEndPointConnector> Create(INodeConfiguration nodeConfiguration, IRequestContext requestContext, ILoggerFactory loggerFactory, bool useCache)
        {
            IEndPointConnector connector = new FileEndPointConnector(Path.GetFullPath(nodeConfiguration.EndPoint)) { TryUseCache = useCache };
            return Task.FromResult(connector);
        }
    }
}
