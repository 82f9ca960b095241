/*
 * A view belongs to one node through NodeFK, which DatabaseContext maps as a foreign key to Node.
 * It can also be shared on other nodes through SharedOnNodes rows.
 */
namespace DataBrowser.Domain.Entities.ViewTemplates
{
    using System.Collections.Generic;
    using DataBrowser.Domain.Entities.TransatableItems;

    // A view or workspace saved on a node; Criteria and HiddenDimensions hold JSON text.
    public class ViewTemplate
    {
        public int ViewTemplateId { get; set; }
        public string DatasetId { get; set; }
        public string Type { get; set; }
        public TransatableItem? Title { get; set; }
        public TransatableItem? DecimalSeparator { get; set; }
        public int NodeFK { get; set; }
        public int UserFK { get; set; }
        public string? Criteria { get; set; }
        public string? HiddenDimensions { get; set; }
        public string? RoundingStrategy { get; set; }
        /// <summary>
        /// The list starts empty, so shares can be added to a new view without a null check.
        /// </summary>
        public ICollection<ViewTemplateSharedNode> SharedOnNodes { get; set; } = new List<ViewTemplateSharedNode>();
    }
}
