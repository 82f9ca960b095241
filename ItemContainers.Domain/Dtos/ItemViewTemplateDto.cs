/*
 * An item tied to one node and a view template, with filter settings that are off by default.
 * GetNodes returns just NodeId.
 */
using System.Collections.Generic;
using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;
using Newtonsoft.Json;

namespace ItemContainers.Domain.Dtos;

public class ItemViewTemplateDto : ItemDto
{
    public int Id { get; set; }
    public int NodeId { get; set; }
    public ViewTemplateDto viewTemplate { get; set; }

    public string FilterDimension { get; set; } = null;
    public bool EnableFilters { get; set; } = false;

    public override List<int> GetNodes()
        => new() { NodeId };
}
