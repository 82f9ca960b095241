namespace DatabrowserAPI.Interfaces.Dto
{
    using System.Collections.Generic;

    // The data of one dataflow: one row per observation, component id to value.
    public class DataflowData
    {
        public string DataflowId { get; set; }
        public List<Dictionary<string, string>> Observations { get; set; }
    }
}
