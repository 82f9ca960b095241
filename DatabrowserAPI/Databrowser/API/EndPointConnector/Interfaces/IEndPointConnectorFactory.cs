/*
 * Builds, asynchronously, the connector for one node's endpoint from its configuration, the
 * request context and a logger factory, with or without cache.
 */
namespace Databrowser.API.EndPointConnector.Interfaces
{
    using System.Threading.Tasks;
    using DatabrowserAPI.Interfaces.Domain;
    using DatabrowserAPI.Interfaces.RequestContext;
    using Microsoft.Extensions.Logging;

    public interface IEndPointConnectorFactory
    {
        Task<IEndPointConnector> Create(INodeConfiguration nodeConfiguration, IRequestContext requestContext, ILoggerFactory loggerFactory, bool useCache);
    }
}
