namespace DataBrowser.Domain.Dtos
{
    using System.Collections.Generic;

    // What a node list shows of a NodeDto.
    public class NodeMinimalInfoDto
    {
        public int NodeId { get; set; }
        public string Code { get; set; }
        public Dictionary<string, string> Title { get; set; }
    }
}
