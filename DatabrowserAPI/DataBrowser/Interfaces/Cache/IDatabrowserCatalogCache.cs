namespace DataBrowser.Interfaces.Cache
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    // The catalog JSON of each node and language, kept in files.
    public interface IDatabrowserCatalogCache
    {
        Task<string> GetCatalogAsync(int nodeId, string lang);
        Task SetCatalogAsync(int nodeId, string lang, string catalogJson);
        // With no languages, the node's catalogs of every language are cleared.
        Task ClearCacheAsync(List<int> nodeIds, List<string>? langs);
    }
}
