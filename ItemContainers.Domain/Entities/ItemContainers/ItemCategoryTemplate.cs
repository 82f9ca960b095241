/*
 * Item variant carrying a node id, a category string, a browse-data link and switches for catalog
 * portion, SDMX download and metadata.
 */
namespace ItemContainers.Domain.Entities.ItemContainers
{
    public class ItemCategoryTemplate : Item
    {
        public int NodeId { get; set; }
        public string Category { get; set; }
        public bool EnableCatalogPortion { get; set; }
        public string BrowseDataLink { get; set; }
        public bool EnableSDMXDownload { get; set; }
        
        public bool EnableMetadata { get; set; }
    }
}
