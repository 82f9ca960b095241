namespace DataBrowser.Domain.Entities.DataflowDataCaches
{
    using System;

    // Index entry of one cached data file: node, dataflow, language and criteria key, the file
    // and its size, and when it expires.
    public class DataflowDataCacheInfo
    {
        public int Id { get; set; }
        public int NodeId { get; set; }
        public string DataflowId { get; set; }
        public string Language { get; set; }
        public string? CriteriaKey { get; set; }
        public string? FileName { get; set; }
        public long Size { get; set; }
        public DateTime Expiration { get; set; }
    }
}
