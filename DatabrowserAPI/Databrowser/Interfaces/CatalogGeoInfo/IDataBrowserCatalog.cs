namespace Databrowser.Interfaces.CatalogGeoInfo
{
    using System.Threading.Tasks;
    using DatabrowserAPI.INF.Domain.Models;

    // The catalog of the node and language of the request context.
    public interface IDataBrowserCatalog
    {
        // The catalog JSON, shaped as NodeCatalogModelView.
        Task<string> GetNodeCatalog(string nodeType);
        Task<ArtefactContainer> GetDataflows();
    }
}
