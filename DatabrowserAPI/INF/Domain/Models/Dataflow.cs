namespace DatabrowserAPI.INF.Domain.Models
{
    using System.Collections.Generic;

    public enum DataflowType
    {
        Standard,
        Linked
    }

    // A dataflow with its structure reference and per-language settings. A linked dataflow
    // stands for the dataflow LinkedDataflowId of the node LinkedNodeId.
    public class Dataflow
    {
        public string Id { get; set; }
        public Dictionary<string, string> Names { get; set; }
        public Dictionary<string, string> Sources { get; set; }
        public ArtefactRef DataStructureRef { get; set; }
        public Dictionary<string, string> CriteriaSelectionMode { get; set; }
        public DataflowType DataflowType { get; set; }
        public List<Criteria> NotDisplay { get; set; }
        public Dictionary<string, int?> LastNObservations { get; set; }
        public int? LinkedNodeId { get; set; }
        public string LinkedDataflowId { get; set; }
    }
}
