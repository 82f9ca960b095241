namespace DataBrowser.Domain.Dtos
{
    using System.Collections.Generic;
    using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;
    using DatabrowserAPI.INF.Domain.Models;

    // A view as read from an import file.
    public class ImportViewDto
    {
        public Dictionary<string, string> Title { get; set; }
        public int NodeId { get; set; }
        public int UserId { get; set; }
        public List<FilterCriteria> Criteria { get; set; }
        public List<string> HiddenDimensions { get; set; }
        public Dictionary<string, string> DecimalSeparator { get; set; }
        public string RoundingStrategy { get; set; }
        public ViewTemplateType Type { get; set; }
    }
}
