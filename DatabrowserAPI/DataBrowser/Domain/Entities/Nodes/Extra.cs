namespace DataBrowser.Domain.Entities.Nodes
{
    using DataBrowser.Domain.Entities.TransatableItems;

    // A named setting of a node, public or not, with optional texts by language.
    public class Extra
    {
        public int ExtraId { get; set; }
        public int NodeId { get; set; }
        public string Key { get; set; }
        public string? ValueType { get; set; }
        public string? Value { get; set; }
        public bool IsPublic { get; set; }
        public TransatableItem? TransatableItem { get; set; }
    }
}
