namespace DataBrowser.Domain.Entities.Nodes
{
    using System.Collections.Generic;
    using DataBrowser.Domain.Entities.TransatableItems;

    // A data node: its code, whether it is served, its endpoint type and address, its texts, its
    // extras, and the semicolon lists of excluded category schemes and dimension labels.
    public class Node
    {
        public int NodeId { get; set; }
        public string Code { get; set; }
        public bool Active { get; set; }
        public string? Type { get; set; }
        public string? EndPoint { get; set; }
        public string? CriteriaSelectionMode { get; set; }
        public TransatableItem? Title { get; set; }
        public TransatableItem? Description { get; set; }
        public TransatableItem? Slogan { get; set; }
        public TransatableItem? DecimalSeparator { get; set; }
        public string? CategorySchemaExcludes { get; set; }
        public string? LabelDimensionTemporal { get; set; }
        public string? LabelDimensionTerritorial { get; set; }
        public ICollection<Extra> Extras { get; set; } = new List<Extra>();
    }
}
