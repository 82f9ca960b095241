namespace Databrowser.API.EndPointConnector.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DatabrowserAPI.Interfaces.Dto;
    using DatabrowserAPI.INF.Domain.Models;

    // The SDMX web service of one node: its artefacts and its data.
    public interface IEndPointConnector
    {
        bool TryUseCache { get; set; }

        Task<ArtefactContainer?> GetArtefactAsync(ArtefactType.ArtefactEnumType type, string id,
            ArtefactType.ReferenceDetailEnumType refDetail = ArtefactType.ReferenceDetailEnumType.None,
            ArtefactType.ResponseDetailEnumType respDetail = ArtefactType.ResponseDetailEnumType.Full,
            bool full = false, bool useStubArtefacts = false, ArtefactType.ArtefactEnumType? children = null);

        // The observations of the dataflow that match every criterion; with lastNObservations,
        // only the last periods of each series.
        Task<DataflowData> GetDataflowDataAsync(Dataflow dataflow, Dsd dsd, List<FilterCriteria> criteria, int? lastNObservations);

        // The values that the component componentId takes in the data matching the criteria, as
        // Criterias[0] (named from codelist when given); a time dimension's as the codes
        // StartPeriod and EndPeriod, whose ids are the first and the last date.
        Task<ArtefactContainer> GetCodeListConstraintFilterAsync(Dataflow dataflow, Dsd dsd, Codelist? codelist, string componentId, List<FilterCriteria> criteria, bool useCache);
    }
}
