namespace DatabrowserAPI.INF.Domain.Authorization
{
    /// <summary>
    /// A permission name on a node, as sent to and returned by the core service.
    /// </summary>
    public class NodeAuthorization
    {
        public int? NodeId { get; set; }
        public string Authorization { get; set; }
    }
}
