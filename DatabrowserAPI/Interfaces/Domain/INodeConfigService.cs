namespace DatabrowserAPI.Interfaces.Domain
{
    using System.Threading.Tasks;

    public interface INodeConfigService
    {
        // Null when the node does not exist.
        Task<INodeConfiguration> GenerateNodeConfigAsync(int nodeId);
    }
}
