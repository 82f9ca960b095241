namespace DatabrowserAPI.Interfaces.Domain
{
    // The settings of one node that the endpoint and the dataflow helpers read.
    public interface INodeConfiguration
    {
        int NodeId { get; }
        string Code { get; }
        string EndPoint { get; }
        string CriteriaSelectionMode { get; }
    }
}
