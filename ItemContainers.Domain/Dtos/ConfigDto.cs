/*
 * Transfer shapes that place an item container on a node or a hub, with a position, a home-page
 * flag and menu entries. ConfigBaseDto is read through JsonSubtypes. The JSON "type" property
 * selects ConfigNodesDto or ConfigHubsDto when it holds that class name.
 */
using AutoMapper;
using JsonSubTypes;
using Newtonsoft.Json;

namespace ItemContainers.Domain.Dtos;

[JsonConverter(typeof(JsonSubtypes), "type")]
[JsonSubtypes.KnownSubType(typeof(ConfigNodesDto), nameof(ConfigNodesDto))]
[JsonSubtypes.KnownSubType(typeof(ConfigHubsDto), nameof(ConfigHubsDto))]
public class ConfigBaseDto
{
    public List<ConfigMenuDto> ConfigMenus { get; set; }
    public int Id { get; set; }
    public bool IsHomePage { get; set; }
    public int ItemContainerId { get; set; }
    public int Position { get; set; }
}

public class ConfigNodesDto : ConfigBaseDto
{
    public int NodeId { get; set; }
}

public class ConfigHubsDto : ConfigBaseDto
{
    public int HubId { get; set; }
}

public class ConfigMenuDto
{
    public int ConfigId { get; set; }
    public string MenuId { get; set; }
    public int Order { get; set; }
    public Dictionary<string, string> Label { get; set; }
}
