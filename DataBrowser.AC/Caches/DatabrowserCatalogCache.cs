/*
 * Adapts the synchronous catalog-file calls of ICacheFile to the async cache interface. Each call
 * passes the folder and expiry that the constructor read once from configuration. Every method
 * finishes its work before returning an already-completed task.
 */
namespace DataBrowser.AC.Caches
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DataBrowser.Interfaces.Cache;
    using Microsoft.Extensions.Configuration;

    /// <summary>
    /// The catalog JSON of each node and language, in the catalog files of <see cref="ICacheFile"/>
    /// under "DataBrowserCache:SavedDataFilePath"; "DataBrowserCache:CatalogExpirationSeconds"
    /// (0 = never) ends their life.
    /// </summary>
    public class DatabrowserCatalogCache : IDatabrowserCatalogCache
    {
        private readonly ICacheFile _cacheFile;
        private readonly string _savedDataFilePath;
        private readonly int _expiration;

        public DatabrowserCatalogCache(ICacheFile cacheFile, IConfiguration configuration)
        {
            _cacheFile = cacheFile;
            _savedDataFilePath = configuration.GetValue("DataBrowserCache:SavedDataFilePath", "Cache");
            // Read once per instance, so a changed setting takes effect only for instances built
            // after the change.
            _expiration = configuration.GetValue("DataBrowserCache:CatalogExpirationSeconds", 0);
        }

        public Task<string> GetCatalogAsync(int nodeId, string lang)
        {
            return Task.FromResult(_cacheFile.GetCatalogJsonFromCache(_savedDataFilePath, nodeId, lang, _expiration));
        }

        public Task SetCatalogAsync(int nodeId, string lang, string catalogJson)
        {
            _cacheFile.SaveCatalogCacheFile(_savedDataFilePath, nodeId, lang, catalogJson);
            return Task.CompletedTask;
        }

        public Task ClearCacheAsync(List<int> nodeIds, List<string>? langs)
        {
            foreach (var nodeId in nodeIds)
            {
                // A null language list becomes the single language "all", so each node gets
                // exactly one delete call. An empty list deletes nothing.
                foreach (var lang in langs ?? new List<string> { "all" })
                {
                    _cacheFile.DeleteCatalogJsonFromCache(_savedDataFilePath, nodeId, lang);
                }
            }
            return Task.CompletedTask;
        }
    }
}
