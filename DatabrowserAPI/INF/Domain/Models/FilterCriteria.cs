namespace DatabrowserAPI.INF.Domain.Models
{
    using System.Collections.Generic;

    // One filter on a dataflow component: the component id and the values kept.
    public class FilterCriteria
    {
        public string Id { get; set; }
        public List<string> FilterValues { get; set; }
    }
}
