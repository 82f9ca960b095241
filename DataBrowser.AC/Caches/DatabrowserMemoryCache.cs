/*
 * Holds objects for any number of nodes in one concurrent dictionary keyed by node id and key.
 * Callers store and read typed objects under their own keys. ClearCacheAsync drops every key of
 * the given nodes at once.
 */
namespace DataBrowser.AC.Caches
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DataBrowser.Interfaces.Cache;

    /// <summary>
    /// Values kept in memory for the life of the process, by node and key.
    /// </summary>
    public class DatabrowserMemoryCache : IDatabrowserMemoryCache
    {
        private readonly ConcurrentDictionary<(int nodeId, string key), object> _entries = new();

        public T Get<T>(int nodeId, string key) where T : class
        {
            // A stored value of another type gives null, the same as a missing key, so callers
            // cannot tell the two apart.
            return _entries.TryGetValue((nodeId, key), out var value) ? value as T : null;
        }

        public void Set(int nodeId, string key, object value)
        {
            _entries[(nodeId, key)] = value;
        }

        public Task ClearCacheAsync(List<int> nodeIds)
        {
            // Keys returns a snapshot, so removing inside the loop is allowed. An entry added for
            // one of these nodes after the snapshot survives.
            foreach (var entry in _entries.Keys.Where(k => nodeIds.Contains(k.nodeId)))
            {
                _entries.TryRemove(entry, out _);
            }
            return Task.CompletedTask;
        }
    }
}
