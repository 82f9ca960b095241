/*
 * Pairs a cache file with a database row per request. The row holds node, dataflow, language, a
 * key built from the filters, the file name, its size and an expiry time. A read looks up an
 * unexpired row and loads its file. A write first removes rows for the same request, then saves
 * the file, then adds the row. Removals share RemoveAsync, which deletes the files only when data
 * is kept on file.
 */
namespace DataBrowser.AC.Caches
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DataBrowser.Domain.Entities.DataflowDataCaches;
    using DataBrowser.Entities.SQLite;
    using DataBrowser.Interfaces.Cache;
    using DatabrowserAPI.Interfaces.Dto;
    using DatabrowserAPI.INF.Domain.Models;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Configuration;

    /// <summary>
    /// Dataflow data cached in the files of <see cref="ICacheFile"/> (under
    /// "DataBrowserCache:SavedDataFilePath", or inline when "DataBrowserCache:SaveDataOnFile" is
    /// false) and indexed in <see cref="DatabaseContext"/> by node, dataflow, language and criteria.
    /// An entry lives "DataBrowserCache:DataflowDataExpirationMinutes".
    /// </summary>
    public class DataflowDataCache : IDataflowDataCache
    {
        private readonly DatabaseContext _dbContext;
        private readonly ICacheFile _cacheFile;
        private readonly string _savedDataFilePath;
        private readonly bool _saveDataOnFile;
        private readonly int _expirationMinutes;

        public DataflowDataCache(DatabaseContext dbContext, ICacheFile cacheFile, IConfiguration configuration)
        {
            _dbContext = dbContext;
            _cacheFile = cacheFile;
            _savedDataFilePath = configuration.GetValue("DataBrowserCache:SavedDataFilePath", "Cache");
            _saveDataOnFile = configuration.GetValue("DataBrowserCache:SaveDataOnFile", true);
            // 1440 minutes is one day.
            _expirationMinutes = configuration.GetValue("DataBrowserCache:DataflowDataExpirationMinutes", 1440);
        }

        public async Task<DataflowData> GetDataflowDataAsync(int nodeId, string dataflowId, string lang, List<FilterCriteria> criteria)
        {
            var criteriaKey = GetCriteriaKey(criteria);
            var now = DateTime.UtcNow;
            // Rows past their expiry are skipped here but stay in the table until
            // ClearExpiredDataAsync or a later write for the same request removes them.
            var entry = await _dbContext.DataflowDataCaches.FirstOrDefaultAsync(c => c.NodeId == nodeId && c.DataflowId == dataflowId
                && c.Language == lang && c.CriteriaKey == criteriaKey && c.Expiration > now).ConfigureAwait(true);
            return entry == null ? null : _cacheFile.GetCacheFile(_savedDataFilePath, _saveDataOnFile, entry.FileName, nodeId, lang);
        }

        public async Task SetDataflowDataAsync(int nodeId, string dataflowId, string lang, List<FilterCriteria> criteria, DataflowData data)
        {
            // Clearing the same node, dataflow, language and filter key first leaves at most one
            // row per request, so the FirstOrDefault lookup cannot pick a stale duplicate.
            await InvalidateCacheFileForCurrentNodeAndLanguage(nodeId, dataflowId, lang, criteria).ConfigureAwait(true);
            // The file is written before the row is added, so a failing save leaves a file with no
            // row pointing to it.
            var file = _cacheFile.SaveCacheFile(_savedDataFilePath, _saveDataOnFile, data, nodeId, lang);
            _dbContext.DataflowDataCaches.Add(new DataflowDataCacheInfo
            {
                NodeId = nodeId,
                DataflowId = dataflowId,
                Language = lang,
                CriteriaKey = GetCriteriaKey(criteria),
                FileName = file.FileName,
                Size = file.Size,
                Expiration = DateTime.UtcNow.AddMinutes(_expirationMinutes)
            });
            await _dbContext.SaveChangesAsync().ConfigureAwait(true);
        }

        public async Task ClearExpiredDataAsync(int nodeId)
        {
            var now = DateTime.UtcNow;
            await RemoveAsync(nodeId, c => c.NodeId == nodeId && c.Expiration <= now).ConfigureAwait(true);
        }

        public async Task InvalidateCacheFilesForCurrentNode(int nodeId, List<string> dataflowIds)
        {
            await RemoveAsync(nodeId, c => c.NodeId == nodeId && dataflowIds.Contains(c.DataflowId)).ConfigureAwait(true);
        }

        public async Task InvalidateCacheFileForCurrentNodeAndLanguage(int nodeId, string datasetId, string lang, List<FilterCriteria> criteria)
        {
            var criteriaKey = GetCriteriaKey(criteria);
            await RemoveAsync(nodeId, c => c.NodeId == nodeId && c.DataflowId == datasetId && c.Language == lang && c.CriteriaKey == criteriaKey).ConfigureAwait(true);
        }

        private async Task RemoveAsync(int nodeId, System.Linq.Expressions.Expression<Func<DataflowDataCacheInfo, bool>> predicate)
        {
            var entries = await _dbContext.DataflowDataCaches.Where(predicate).ToListAsync().ConfigureAwait(true);
            // With no matching rows, neither the file manager nor SaveChanges is called.
            if (!entries.Any())
            {
                return;
            }
            if (_saveDataOnFile)
            {
                // The two lists are built from the same entries in the same order, so the n-th
                // language goes with the n-th file name.
                _cacheFile.DeleteCacheFiles(_savedDataFilePath, nodeId, entries.Select(c => c.Language).ToList(), entries.Select(c => c.FileName).ToList());
            }
            _dbContext.DataflowDataCaches.RemoveRange(entries);
            await _dbContext.SaveChangesAsync().ConfigureAwait(true);
        }

        // The same filters give the same key whatever their order: components and values sorted,
        // components with no values left out.
        private static string GetCriteriaKey(List<FilterCriteria> criteria)
        {
            // Example: filters B = [2, 1], A = [x] and C = [] give "A=x;B=1,2". C is dropped, and
            // both ids and values are sorted ordinally. A null list is treated as an empty one.
            return string.Join(";", (criteria ?? new List<FilterCriteria>())
                .Where(c => c.FilterValues != null && c.FilterValues.Any())
                .OrderBy(c => c.Id, StringComparer.Ordinal)
                .Select(c => c.Id + "=" + string.Join(",", c.FilterValues.OrderBy(v => v, StringComparer.Ordinal))));
        }
    }
}
