/*
 * Node id and code with a nullable integer Visible value.
 */
namespace ItemContainers.Domain.Users
{
    public class ExternalNodeInfo
    {
        public int NodeId { get; set; }
        public string NodeCode { get; set; }
        
        public int? Visible { get; set; }

    }
}
