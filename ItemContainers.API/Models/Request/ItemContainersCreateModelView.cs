/*
 * Carries a container sent to create or edit and turns it into the ItemContainerDto the commands
 * take; every property is passed over one to one, with nothing checked or changed here.
 */
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Enumerations;
using Newtonsoft.Json;

namespace ItemContainers.API.Models.Request
{
    /// <summary>
    /// Request body of create and edit. Headers and Id are set by the controller, not read from the
    /// body.
    /// </summary>
    public class ItemContainersCreateModelView
    {
        /// <summary>
        /// Ignored by JSON, so a body can't supply the headers from which the commands find the
        /// caller.
        /// </summary>
        [JsonIgnore]
        public IHeaderDictionary Headers { get; set; }
        /// <summary>
        /// Also ignored by JSON; the edit command loads the container by this value.
        /// </summary>
        [JsonIgnore]
        public int Id { get; set; }
        public Dictionary<string, string> Title { get; set; }
        public ItemDto[][] Item { get; set; }
        public ItemContainerType Type { get; set; }
        public int Weight { get; set; }
        public bool IsPrivate { get; set; }
        public List<ConfigNodesDto> ConfigNodes { get; set; }
        public List<ConfigHubsDto> ConfigHubs { get; set; }
        public FilterDto Filter { get; set; }
        public List<int> FilterLevelsSelected { get; set; }
        public HashSet<int> SharedOnNodes { get; set; }

        /// <summary>
        /// The create command resets Id to 0 after this conversion, so only edits use it.
        /// </summary>
        public ItemContainerDto ConvertToDto()
        {
            return new ItemContainerDto
            {
                Id = Id,
                Headers = Headers,
                Title = Title,
                Item = Item,
                Type = Type,
                Weight = Weight,
                IsPrivate = IsPrivate,
                ConfigNodes = ConfigNodes,
                ConfigHubs = ConfigHubs,
                Filter = Filter,
                FilterLevelsSelected = FilterLevelsSelected,
                SharedOnNodes = SharedOnNodes
            };
        }
    }
}
