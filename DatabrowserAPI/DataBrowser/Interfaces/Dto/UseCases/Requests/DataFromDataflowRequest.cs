namespace DataBrowser.Interfaces.Dto.UseCases.Requests
{
    using System.Collections.Generic;
    using DatabrowserAPI.Interfaces.Dto;
    using DatabrowserAPI.INF.Domain.Models;
    using MediatR;

    // The data of a dataflow of the context node, filtered by the criteria, through the data cache.
    public class DataFromDataflowRequest : IRequest<DataflowData>
    {
        public string DataflowId { get; set; }
        public List<FilterCriteria> DataCriterias { get; set; }
        public bool TryUseCompatibleKeyCache { get; set; }
        public int? LastNObservations { get; set; }
    }
}
