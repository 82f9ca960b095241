/*
 * Contract for caching dataflow data, with calls to read and write one entry, to clear a node's
 * expired entries, and to drop entries either for whole dataflows or for one exact key.
 */
namespace DataBrowser.Interfaces.Cache
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DatabrowserAPI.Interfaces.Dto;
    using DatabrowserAPI.INF.Domain.Models;

    // Dataflow data cached by node, dataflow, language and criteria.
    public interface IDataflowDataCache
    {
        Task<DataflowData> GetDataflowDataAsync(int nodeId, string dataflowId, string lang, List<FilterCriteria> criteria);
        Task SetDataflowDataAsync(int nodeId, string dataflowId, string lang, List<FilterCriteria> criteria, DataflowData data);
        Task ClearExpiredDataAsync(int nodeId);
        /// <summary>
        /// Drops the cached files of the listed dataflows of the node; no language or criteria
        /// narrows this.
        /// </summary>
        Task InvalidateCacheFilesForCurrentNode(int nodeId, List<string> dataflowIds);
        /// <summary>
        /// Narrower than the call above: the single entry for this dataset, language and criteria.
        /// </summary>
        Task InvalidateCacheFileForCurrentNodeAndLanguage(int nodeId, string datasetId, string lang, List<FilterCriteria> criteria);
    }
}
