/*
 * Abstract base for the items in a container grid, each placed by Row and Column with a width
 * percentage. The JSON "type" property picks the concrete subclass. Each subclass reports through
 * GetNodes the node ids it refers to.
 */
using AutoMapper;
using JsonSubTypes;
using Newtonsoft.Json;

namespace ItemContainers.Domain.Dtos;

[JsonConverter(typeof(JsonSubtypes), "type")]
[JsonSubtypes.KnownSubType(typeof(ItemCategoryTemplateDto), "itemCategoryTemplateDto")]
[JsonSubtypes.KnownSubType(typeof(ItemRichTextDto), "itemRichTextDto")]
[JsonSubtypes.KnownSubType(typeof(ItemViewTemplateDto), "itemViewTemplateDto")]
public abstract class ItemDto
{
    public int ItemId { get; set; }
    public int ItemContainerId { get; set; }
    public string Type { get; set; }

    public int WidthPercentage { get; set; }
    public bool ShowTitle { get; set; }
    public string Extra { get; set; }
    public int Row { get; set; }
    public int Column { get; set; }

    public abstract List<int> GetNodes();
}
