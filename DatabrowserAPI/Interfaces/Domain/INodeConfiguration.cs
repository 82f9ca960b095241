namespace DatabrowserAPI.Interfaces.Domain
{
    // The settings of one node that the endpoint and the dataflow helpers read.
    public interface INodeConfiguration
    {
        string EndPoint { get; }
        string CriteriaSelectionMode { get; }
    }
}
