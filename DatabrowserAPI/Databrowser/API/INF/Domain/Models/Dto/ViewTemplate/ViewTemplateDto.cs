namespace Databrowser.API.INF.Domain.Models.Dto.ViewTemplate
{
    using System.Collections.Generic;
    using DatabrowserAPI.INF.Domain.Models;

    // A saved view or workspace template of a node: the dataset, its criteria and display settings.
    public class ViewTemplateDto
    {
        public string DatasetId { get; set; }
        public Dictionary<string, string> Title { get; set; }
        public int NodeId { get; set; }
        public int UserId { get; set; }
        public List<FilterCriteria> Criteria { get; set; }
        public List<string> HiddenDimensions { get; set; }
        public Dictionary<string, string> DecimalSeparator { get; set; }
        public string RoundingStrategy { get; set; }
        public ViewTemplateType Type { get; set; }
        public HashSet<int> SharedOnNodes { get; set; }
    }
}
