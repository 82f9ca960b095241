namespace DataBrowser.AC.Utility
{
    using Databrowser.API.EndPointConnector.Interfaces;
    using DatabrowserAPI.Interfaces.Domain;
    using DatabrowserAPI.INF.Domain.Models;

    // A dataflow with the node configuration and connector of the node that holds it.
    public class DataflowEndPoint
    {
        public Dataflow Dataflow { get; set; }
        public IEndPointConnector EndPointConnector { get; set; }
        public INodeConfiguration NodeConfiguration { get; set; }
    }

    public class DataflowEndPointWithRelatedArtefacts : DataflowEndPoint
    {
        public ArtefactContainer RelatedArtefacts { get; set; }
    }
}
