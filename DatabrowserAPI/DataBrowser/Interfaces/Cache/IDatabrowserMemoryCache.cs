namespace DataBrowser.Interfaces.Cache
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    // Values kept in memory per node, such as its configuration and dataflows.
    public interface IDatabrowserMemoryCache
    {
        T Get<T>(int nodeId, string key) where T : class;
        void Set(int nodeId, string key, object value);
        Task ClearCacheAsync(List<int> nodeIds);
    }
}
