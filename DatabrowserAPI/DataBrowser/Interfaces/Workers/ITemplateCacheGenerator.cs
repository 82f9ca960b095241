/*
 * Contract for a job refreshing all cached templates.
 */
namespace DataBrowser.Interfaces.Workers
{
    using System.Threading.Tasks;

    public interface ITemplateCacheGenerator
    {
        Task RefreshAllTemplateAsync();
    }
}
