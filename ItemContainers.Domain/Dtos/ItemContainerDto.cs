/*
 * Transfer shape for an item container. Item holds a titled grid of items as rows of columns,
 * alongside the container's type, user id, node and hub configs, filter and set of sharing nodes.
 * ConvertoItemContainerConfigToText turns that grid into JSON text. GetNodes walks the same grid
 * to gather the node ids its items report.
 */
using DatabrowserAPI.AC.Serialization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Enumerations;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace ItemContainers.Domain.Dtos;

public class ItemContainerDto
{
    public int Id { get; set; }
    public Guid Identifier { get; set; }
    public Dictionary<string, string> Title { get; set; }
    public ItemDto[][] Item { get; set; }
    [JsonConverter(typeof(StringEnumConverter))]
    public ItemContainerType Type { get; set; }
    public int UserId { get; set; }
    public int Weight { get; set; }
    public IHeaderDictionary Headers { get; set; }
    public bool IsPrivate { get; set; }
    public List<ConfigNodesDto> ConfigNodes { get; set; }
    public List<ConfigHubsDto> ConfigHubs { get; set; }
    public FilterDto Filter { get; set; }
    public List<int> FilterLevelsSelected { get; set; }
    public HashSet<int> SharedOnNodes { get; set; }
    
    
    public string ConvertoItemContainerConfigToText()
    {
        // A null grid and a grid with no rows both give the literal "[]" without calling the
        // serializer.
        if (Item is null || Item.Length == 0) return "[]";

        return DataBrowserJsonSerializer.SerializeObject(Item, true);
    }

    public List<int> GetNodes()
    {
        var nodeIds = new List<int>();

        if (Item is not null)
        {
            foreach (var row in Item)
            {
                foreach (var col in row)
                {
                    // Ids are appended in row, then column order and are not de-duplicated. Two
                    // items on node 5 give [5, 5].
                    nodeIds.AddRange(col.GetNodes());
                }
            }
        }

        return nodeIds;
    }
}
