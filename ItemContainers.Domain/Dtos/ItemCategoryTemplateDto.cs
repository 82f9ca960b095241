/*
 * An item tied to one node through NodeId, carrying a category string, catalog data, node extras,
 * a link and three feature switches. Its GetNodes returns a one-element list holding that NodeId.
 */
using DatabrowserAPI.INF.Domain.Models.Dto;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.ItemContainers;
using Newtonsoft.Json;

namespace ItemContainers.Domain.Dtos;

public class ItemCategoryTemplateDto : ItemDto
{
    public int NodeId { get; set; }
    public string Category { get; set; }
    public NodeCatalogModelView Catalog { get; set; }
    public bool EnableCatalogPortion { get; set; }
    public string BrowseDataLink { get; set; }
    public bool EnableSDMXDownload { get; set; }
    public bool EnableMetadata { get; set; }
    public List<DataBrowser.Domain.Dtos.ExtraDto> NodeExtras { get; set; }

    public override List<int> GetNodes()
        => new() { NodeId };
}
