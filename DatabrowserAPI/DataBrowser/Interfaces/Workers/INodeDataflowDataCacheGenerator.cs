/*
 * Contract for a job refreshing every dataflow's cached data.
 */
namespace DataBrowser.Interfaces.Workers
{
    using System.Threading.Tasks;

    public interface INodeDataflowDataCacheGenerator
    {
        Task RefreshAllDataflowAsync();
    }
}
