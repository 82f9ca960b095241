namespace DataBrowser.Interfaces.Configuration
{
    using System.Collections.Generic;

    // The codes of the nodes to export, the headers by language and value key, and the dimension
    // ids taken as the measure dimension when a structure has none.
    public class DataflowVariablesGeneratorWorkerConfig
    {
        public List<string> Nodes { get; set; }
        public Dictionary<string, Dictionary<string, FileHeader>> Headers { get; set; }
        public List<string> Dimensions { get; set; }
    }
}
