/*
 * A reduced view of an item container, filled by the second constructor from the entity and from
 * node and hub config lists the caller has already built. That constructor leaves OwnerId, Owner
 * and Position at their defaults.
 */
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Enumerations;

namespace ItemContainers.Domain.Dtos;

public class ItemContainersMinimalInfoDto
{
    public ItemContainersMinimalInfoDto() { }

    public ItemContainersMinimalInfoDto(ItemContainer item, IEnumerable<ConfigNodesDto> configNodesDtos, IEnumerable<ConfigHubsDto> configHubsDtos)
    {
        Id = item.ItemContainerId;
        Identifier = item.Identifier;
        // Gives null when the title or its values are missing. A language repeated in the values
        // makes ToDictionary throw.
        Title = item.Title?.TransatableItemValues?.ToDictionary(val => val.Language, val => val.Value);
        FilterId = item.FilterFk;
        // A null or empty selection both map to null. Otherwise the levels are sorted ascending,
        // so [3, 1] becomes [1, 3].
        FilterLevelsSelected = item.FilterLevelsSelected is not null && item.FilterLevelsSelected.Count > 0
            ? item.FilterLevelsSelected.OrderBy(x => x).ToList()
            : null;
        ConfigNodes = configNodesDtos;
        ConfigHubs = configHubsDtos;
        Type = item.Type.ToString();
    }

    public int Id { get; set; }
    public Guid Identifier { get; set; }
    public Dictionary<string, string> Title { get; set; }
    public string Type { get; set; }
    public int? FilterId { get; set; }
    public List<int> FilterLevelsSelected { get; set; }
    public IEnumerable<ConfigNodesDto> ConfigNodes { get; set; }
    public IEnumerable<ConfigHubsDto> ConfigHubs { get; set; }
    public int? OwnerId { get; set; }
    public string Owner { get; set; }
    public int Position { get; set; }
}
