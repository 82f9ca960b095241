/*
 * Converts between the item-container domain entities and their DTOs in both directions with
 * AutoMapper, covering containers, their grid of items, node and hub configurations with menus,
 * and filters with their levels. Entity-to-DTO maps turn translatable fields into
 * language-to-value dictionaries and rebuild the item grid as rows of columns. DTO-to-entity maps
 * ignore those members and then pass the values in through the entity's own setter methods in
 * AfterMap steps. Nested collections are mapped inside AfterMap through the context's mapper, so
 * each nested type pair needs its own map registered in the constructor. The private helpers build
 * the grid, merge incoming items with existing ones, and pack filter values into JSON bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;
using DatabrowserAPI.AC.Serialization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Dtos.ImportDto;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.Filters;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Entities.TransatableItems;
using ItemContainers.Domain.Enumerations;

namespace ItemContainers.Domain
{
    public class MappingProfileConfiguration: Profile
    {
        public MappingProfileConfiguration()
        {

            // Title becomes a dictionary keyed by Language, so two values with the same language
            // would make ToDictionary throw. FilterLevelsSelected is sorted ascending.
            // SharedOnNodes drops null entries and collapses duplicate node ids into a set, and a
            // null collection gives an empty set. Item, ConfigNodes and ConfigHubs are skipped in
            // the member pass and filled by the three AfterMap steps.
            CreateMap<ItemContainer, ItemContainerDto>()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.ItemContainerId); })
                .ForMember(d => d.UserId, o => { o.MapFrom(s => s.UserFk); })
                .ForMember(d => d.Title, o => { o.MapFrom(s => s.Title.TransatableItemValues.ToDictionary(val => val.Language, val => val.Value)); })
                .ForMember(d => d.Item, o => { o.Ignore(); })
                .ForMember(d => d.Filter, o => { o.MapFrom(s => s.Filter); })
                .ForMember(d => d.FilterLevelsSelected, o => { o.MapFrom(s => s.FilterLevelsSelected.OrderBy(x => x)); })
                .ForMember(d => d.ConfigNodes, o => { o.Ignore(); })
                .ForMember(d => d.ConfigHubs, o => { o.Ignore(); })
                .ForMember(d => d.SharedOnNodes, o => {o.MapFrom(s =>s.SharedOnNodes != null ? s.SharedOnNodes.Where(x => x != null).Select(x => x.NodeId).ToHashSet() : new HashSet<int>());})
                .AfterMap((src, dest, context) => { dest.Item = SetItemDto(src,src.Item, context.Mapper); })
                .AfterMap((src, dest, context) => { dest.ConfigNodes = context.Mapper.Map<IReadOnlyCollection<ConfigNodes>, List<ConfigNodesDto>>(src.ConfigNodes); })
                .AfterMap((src, dest, context) => { dest.ConfigHubs  = context.Mapper.Map<IReadOnlyCollection<ConfigHubs>, List<ConfigHubsDto>>(src.ConfigHubs); });


            // Title, items, node and hub configs and sharing are not assigned directly; the
            // AfterMap steps call SetTitleTranslation, SetItem, AddNodes, AddHubs and ShareOnNodes
            // instead. SetItem receives dest.Item, the items the destination already holds, so
            // mapping onto a loaded entity adds only new items. Each shared id becomes a new Node
            // with only NodeId set, and a null SharedOnNodes passes an empty sequence.
            CreateMap<ItemContainerDto, ItemContainer>()
                .ForMember(d => d.ItemContainerId, o => { o.MapFrom(s => (s.Id)); })
                .ForMember(d => d.UserFk, o => { o.MapFrom(s => s.UserId); })
                .ForMember(d => d.Title, o => { o.Ignore(); })
                .ForMember(d => d.Item, o => { o.Ignore(); })
                .ForMember(d => d.ConfigNodes, o => { o.Ignore(); })
                .ForMember(d => d.ConfigHubs, o => { o.Ignore(); })
                .ForMember(d => d.SharedOnNodes, o => { o.Ignore(); })
                .ForMember(d => d.NodeSharedItemContainers, o => { o.Ignore(); })
                .AfterMap((src, dest) => { dest.SetTitleTranslation(src.Title); })
                .AfterMap((src, dest, context) => {dest.SetItem(SetItem(src.Id,dest.Item,src.Item, context.Mapper, src.Type));})
                .AfterMap((src, dest, context) => { dest.AddNodes(context.Mapper.Map<List<ConfigNodesDto>, List<ConfigNodes>>(src.ConfigNodes)); })
                .AfterMap((src, dest, context) => { dest.AddHubs(context.Mapper.Map<List<ConfigHubsDto>, List<ConfigHubs>>(src.ConfigHubs)); })
                .AfterMap((src, dest, context) => { dest.ShareOnNodes(src.SharedOnNodes != null ? src.SharedOnNodes.Select(x => new Node() {NodeId = x}) : Enumerable.Empty<Node>());});


            // ReverseMap also registers the ItemContainerDto to ImportDashboardDto direction;
            // Headers is not filled from the source in the forward direction.
            CreateMap<ImportDashboardDto, ItemContainerDto>()
                .ForMember(d => d.Headers, o => { o.Ignore(); }).ReverseMap();

            // ReverseMap also gives the ItemDto to Item map that SetItem uses for items that are
            // not snapshots, and the derived item maps below build on this pair through
            // IncludeBase.
            CreateMap<Item, ItemDto>()
                .ForMember(d => d.ItemContainerId, o => { o.MapFrom(s => s.ItemContainerId); })
                .ForMember(d => d.WidthPercentage, o => { o.MapFrom(s=>s.WidthPercentage); })
                .ForMember(d => d.Type, o => { o.MapFrom(s => s.Type); })
                .ForMember(d => d.ShowTitle, o => { o.MapFrom(s => s.ShowTitle); })
                .ForMember(d => d.Extra, o => { o.MapFrom(s => s.Extra); })
                .ForMember(d => d.Row , o => { o.MapFrom(s => s.Row); })
                .ForMember(d => d.Column , o => { o.MapFrom(s => s.Column); })
                .ForMember(d => d.ItemId, o => { o.MapFrom(s => s.ItemId); })
                .ReverseMap();
            
            // The entity's ConfigNodeMenus become the DTO's ConfigMenus through the ConfigNodeMenu
            // map, and the key ItemContainerFk is exposed as ItemContainerId.
            CreateMap<ConfigNodes, ConfigNodesDto>()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.Id); })
                .ForMember(d => d.ItemContainerId, o => { o.MapFrom(s => s.ItemContainerFk); })
                .ForMember(d => d.Position, o => { o.MapFrom(s => s.Position); })
                .ForMember(d => d.NodeId, o => { o.MapFrom(s => s.NodeId); })
                .ForMember(d => d.ConfigMenus, o => { o.Ignore(); })
                .AfterMap((src, dest,context) => { dest.ConfigMenus = context.Mapper.Map<List<ConfigNodeMenu>, List<ConfigMenuDto>>(src.ConfigNodeMenus); });
            
            // Same shape as the node map, with HubFk exposed as HubId and ConfigHubMenus as
            // ConfigMenus.
            CreateMap<ConfigHubs, ConfigHubsDto>()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.Id); })
                .ForMember(d => d.ItemContainerId, o => { o.MapFrom(s => s.ItemContainerFk); })
                .ForMember(d => d.Position, o => { o.MapFrom(s => s.Position); })
                .ForMember(d => d.HubId, o => { o.MapFrom(s => s.HubFk); })
                .ForMember(d => d.ConfigMenus, o => { o.Ignore(); })
                .AfterMap((src, dest,context) => { dest.ConfigMenus = context.Mapper.Map<List<ConfigHubMenu>, List<ConfigMenuDto>>(src.ConfigHubMenus); });
            
            // Both menu members are skipped in the member pass; the DTO's ConfigMenus are then
            // mapped into ConfigNodeMenus, and the entity's ConfigMenus member is left untouched.
            CreateMap<ConfigNodesDto,ConfigNodes >()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.Id); })
                .ForMember(d => d.ItemContainerFk, o => { o.MapFrom(s => s.ItemContainerId); })
                .ForMember(d => d.Position, o => { o.MapFrom(s => s.Position); })
                .ForMember(d => d.NodeId, o => { o.MapFrom(s => s.NodeId); })
                .ForMember(d => d.ConfigMenus, o => { o.Ignore(); })
                .ForMember(d => d.ConfigNodeMenus, o => { o.Ignore(); })
                .AfterMap((src, dest,context) => { dest.ConfigNodeMenus = context.Mapper.Map<List<ConfigMenuDto>, List<ConfigNodeMenu>>(src.ConfigMenus); });
            
            // Hub counterpart of the map above: the DTO's ConfigMenus end up in ConfigHubMenus.
            CreateMap<ConfigHubsDto,ConfigHubs>()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.Id); })
                .ForMember(d => d.ItemContainerFk, o => { o.MapFrom(s => s.ItemContainerId); })
                .ForMember(d => d.Position, o => { o.MapFrom(s => s.Position); })
                .ForMember(d => d.HubFk, o => { o.MapFrom(s => s.HubId); })
                .ForMember(d => d.ConfigHubMenus, o => { o.Ignore(); })
                .ForMember(d => d.ConfigMenus, o => { o.Ignore(); })
                .AfterMap((src, dest,context) => { dest.ConfigHubMenus = context.Mapper.Map<List<ConfigMenuDto>, List<ConfigHubMenu>>(src.ConfigMenus); });

            
            // Label is flattened to a language-to-value dictionary; duplicate languages would make
            // ToDictionary throw.
            CreateMap<ConfigNodeMenu, ConfigMenuDto>()
                .ForMember(d => d.ConfigId, o => { o.MapFrom(s => s.ConfigFk); })
                .ForMember(d => d.MenuId, o => { o.MapFrom(s => s.MenuId); })
                .ForMember(d => d.Order, o => { o.MapFrom(s => s.Order); })
                .ForMember(d => d.Label , o =>{o.MapFrom(s => s.Label.TransatableItemValues.ToDictionary(val => val.Language, val => val.Value));});
            
            // Label is set through SetLabelTranslation after the other members are copied, not
            // assigned directly.
            CreateMap<ConfigMenuDto,ConfigNodeMenu >()
                .ForMember(d => d.ConfigFk, o => { o.MapFrom(s => s.ConfigId); })
                .ForMember(d => d.MenuId, o => { o.MapFrom(s => s.MenuId); })
                .ForMember(d => d.Order, o => { o.MapFrom(s => s.Order); })
                .ForMember(d => d.Label, o => { o.Ignore(); })
                .AfterMap((src, dest,context) => {dest.SetLabelTranslation(src.Label);});
            
            
            // Same as the node menu map, so nodes and hubs share one menu DTO shape.
            CreateMap<ConfigHubMenu, ConfigMenuDto>()
                .ForMember(d => d.ConfigId, o => { o.MapFrom(s => s.ConfigFk); })
                .ForMember(d => d.MenuId, o => { o.MapFrom(s => s.MenuId); })
                .ForMember(d => d.Order, o => { o.MapFrom(s => s.Order); })
                .ForMember(d => d.Label , o =>{o.MapFrom(s => s.Label.TransatableItemValues.ToDictionary(val => val.Language, val => val.Value));});
            
            CreateMap<ConfigMenuDto,ConfigHubMenu >()
                .ForMember(d => d.ConfigFk, o => { o.MapFrom(s => s.ConfigId); })
                .ForMember(d => d.MenuId, o => { o.MapFrom(s => s.MenuId); })
                .ForMember(d => d.Order, o => { o.MapFrom(s => s.Order); })
                .ForMember(d => d.Label, o => { o.Ignore(); })
                .AfterMap((src, dest,context) => {dest.SetLabelTranslation(src.Label);});
            
            
            // Type is always set to "itemRichTextDto", whatever the source holds. BeforeMap stores
            // the translated rich text built from Data before the member pass, and IncludeBase
            // adds the shared ItemDto members.
            CreateMap<ItemRichTextDto, ItemRichText>()
                .ForMember(dest => dest.Type, opt => opt.MapFrom(src => "itemRichTextDto"))
                .BeforeMap((src, dest) => { dest.SetRichText(TransatableItem.CreateTransatableItem(src.Data)); })
                .IncludeBase<ItemDto, Item>();

            // The DTO's Id here is the view template id, not the item id; ItemId comes through the
            // base map.
            CreateMap<ItemViewTemplateDto, ItemViewTemplate>()
                .ForMember(d => d.ViewTemplateId, o => { o.MapFrom(s => s.Id); })
                .ForMember(dest => dest.Type, opt => opt.MapFrom(src => "itemViewTemplateDto"))
                .IncludeBase<ItemDto, Item>();
            
            // Used by SetItem for widget containers: besides the template id, the DTO's
            // viewTemplate is copied into ViewTemplateDto, so the snapshot stores the template
            // content itself. The fixed Type "itemViewTemplateDto" lower-cases to the same text
            // SetItem compares against.
            CreateMap<ItemViewTemplateDto, ItemViewSnapshot>()
                .ForMember(d => d.ViewTemplateId, o => { o.MapFrom(s => s.Id); })
                .ForMember(dest => dest.Type, opt => opt.MapFrom(src => "itemViewTemplateDto"))
                .ForMember(d => d.ViewTemplateDto, o => { o.MapFrom(s => s.viewTemplate); })
                .IncludeBase<ItemDto, Item>();
            
            // Only NodeId is added to the base members, and Type is fixed to
            // "itemCategoryTemplateDto".
            CreateMap<ItemCategoryTemplateDto, ItemCategoryTemplate>()
                .ForMember(d => d.NodeId, o => { o.MapFrom(s => s.NodeId); })
                .ForMember(dest => dest.Type, opt => opt.MapFrom(src => "itemCategoryTemplateDto"))
                .IncludeBase<ItemDto, Item>();


            // RichText's values become Data keyed by language; duplicate languages would make
            // ToDictionary throw.
            CreateMap<ItemRichText, ItemRichTextDto>()
                .ForMember(d => d.Data  , o =>{o.MapFrom(s => s.RichText.TransatableItemValues.ToDictionary(val => val.Language, val => val.Value));})
                .ForMember(dest => dest.Type, opt => opt.MapFrom(src => "itemRichTextDto"))
                .IncludeBase<Item, ItemDto>();
            
            CreateMap<ItemViewTemplate, ItemViewTemplateDto>()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.ViewTemplateId); })
                .ForMember(d => d.FilterDimension, o => { o.MapFrom(s => s.FilterDimension); })
                .ForMember(dest => dest.Type, opt => opt.MapFrom(src => "itemViewTemplateDto"))
                .IncludeBase<Item, ItemDto>().ReverseMap();
            
            // Snapshot variant: the stored ViewTemplateDto goes back into viewTemplate, so a
            // snapshot item returns its saved template content along with the template id.
            CreateMap<ItemViewSnapshot, ItemViewTemplateDto>()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.ViewTemplateId); })
                .ForMember(d => d.FilterDimension, o => { o.MapFrom(s => s.FilterDimension); })
                .ForMember(dest => dest.Type, opt => opt.MapFrom(src => "itemViewTemplateDto"))
                .ForMember(d => d.viewTemplate, o => { o.MapFrom(s => s.ViewTemplateDto); })
                .IncludeBase<Item, ItemDto>();
            
            // Category items carry only NodeId beyond the base members; ReverseMap registers the
            // opposite direction too.
            CreateMap<ItemCategoryTemplate, ItemCategoryTemplateDto>()
                .ForMember(d => d.NodeId, o => { o.MapFrom(s => s.NodeId); })
                .ForMember(dest => dest.Type, opt => opt.MapFrom(src => "itemCategoryTemplateDto"))
                .IncludeBase<Item, ItemDto>().ReverseMap();

            
            // Name becomes a language dictionary; Levels is filled after the member pass by
            // mapping each FilterLevels through the map that decodes its stored values.
            CreateMap<Filter, FilterDto>()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.Id); })
                .ForMember(d => d.Code, o => { o.MapFrom(s => s.Code); })
                .ForMember(d => d.Name, o => { o.MapFrom(s => s.Name.TransatableItemValues.ToDictionary(val => val.Language, val => val.Value)); })
                .ForMember(d => d.Levels, o => { o.Ignore(); })
                .AfterMap((src, dest, context) => { dest.Levels = context.Mapper.Map<List<FilterLevelDto>>(src.FilterLevels); });
            
            // Name and levels go in through SetNameTranslation and SetLevels; each level is built
            // by the FilterLevelDto map, which packs its values into bytes.
            CreateMap<FilterDto, Filter>()
                .ForMember(d => d.Id, o => { o.MapFrom(s => s.Id);})
                .ForMember(d => d.Code, o => { o.MapFrom(s => s.Code); })
                .ForMember(d => d.Name, o => { o.Ignore();})
                .ForMember(d => d.FilterLevels, o => { o.Ignore(); })
                .AfterMap((src, dest) => { dest.SetNameTranslation(src.Name); })
                .AfterMap((src, dest,context) => {dest.SetLevels(context.Mapper.Map<List<FilterLevels>>(src.Levels));});

            // Id is ignored, so a level built here never takes an id from the DTO. Values become
            // one FiltersValues per language via SetFilterValuesDto, and the label is then set
            // through SetLabelTranslation.
            CreateMap<FilterLevelDto, FilterLevels>()
                .ForMember(d => d.Id, o => { o.Ignore();})
                .ForMember(d => d.Level, o => { o.MapFrom(s => s.Level); })
                .ForMember(d => d.Label, o => { o.Ignore();})
                .AfterMap((src, dest,context) => {dest.SetValues(SetFilterValuesDto(src,src.Values, context.Mapper));})
                .AfterMap((src, dest) => { dest.SetLabelTranslation(src.Label); });
            
            
            // Each stored FiltersValues entry is decoded from bytes by GetFilterValue and keyed by
            // Language, so two entries with the same language would make ToDictionary throw.
            CreateMap<FilterLevels, FilterLevelDto>()
                .ForMember(d => d.Label , o =>{o.MapFrom(s => s.Label.TransatableItemValues.ToDictionary(val => val.Language, val => val.Value));})
                .ForMember(d => d.Level  , o =>{o.MapFrom(s => s.Level);})
                .ForMember(d => d.Values  , o =>{o.MapFrom(s => s.FiltersValues.ToDictionary(key => key.Language,val => GetFilterValue(val.Value)));});


            
        }
        
        /// <summary>
        /// Reverses the packing in SetFilterValuesDto: the bytes are read as ASCII text and parsed
        /// as JSON into the list of level values.
        /// </summary>
        private static List<ValueLevelDto> GetFilterValue(Byte[] value)
        {
            return DataBrowserJsonSerializer.DeserializeObject<List<ValueLevelDto>>(
                System.Text.Encoding.ASCII.GetString(value),false);
        }

        
        /// <summary>
        /// Turns each language's value list into one FiltersValues row, with the list serialized to
        /// JSON and stored as ASCII bytes. A null dictionary gives an empty collection, so
        /// SetValues always receives a collection.
        /// </summary>
        private static ICollection<FiltersValues> SetFilterValuesDto(FilterLevelDto src, Dictionary<string, List<ValueLevelDto>> values, dynamic mapper)
        {
            ICollection<FiltersValues> filterValues = new List<FiltersValues>();
            
            if(values == null)
                return filterValues;

            // Dictionary keys are unique, so there is at most one row per language; for example,
            // entries for "en" and "fr" give two rows.
            foreach (var value in values)
            {
                var filterValue = new FiltersValues()
                {
                    Language = value.Key,
                    Value = System.Text.Encoding.ASCII.GetBytes(DataBrowserJsonSerializer.SerializeObject(value.Value,true))
                };
                
                filterValues.Add(filterValue);
            }
            
            return filterValues;
        }

        
        /// <summary>
        /// Rebuilds the item layout as a jagged array of rows. Items are sorted by Row then Column
        /// and grouped by Row, and indexes are compacted: items at (Row 1, Col 2), (Row 1, Col 0)
        /// and (Row 3, Col 1) give [[(1,0),(1,2)],[(3,1)]]. Returns null for a null or empty
        /// collection, when the first element is null, or when the container is null.
        /// </summary>
        private static ItemDto[][] SetItemDto(ItemContainer itemContainer,IReadOnlyCollection<Item> items, IRuntimeMapper mapper)
        {
            ItemDto[][] itemsDto = null;
            if (items?.FirstOrDefault() != null)
            {
                var itemsGroup = items.OrderBy(c => c.Row).ThenBy(c => c.Column).GroupBy(c => c.Row).ToList();
                if(itemContainer != null)
                {
                    itemsDto = new ItemDto[itemsGroup.Count][];
                    
                    int row = 0;
                    // row and column are captured counters; ForEach runs in list order, so they
                    // follow the sorted order, and column restarts at zero for each group.
                    itemsGroup.ForEach(c =>
                    {
                        itemsDto[row] = new ItemDto[c.Count()];
                        int column = 0;
                        // Mapping to ItemDto from the item's runtime type lets AutoMapper use a
                        // derived map linked through IncludeBase, so a rich text item can come
                        // back as its own DTO type.
                        c.ToList().ForEach(f => { itemsDto[row][column] = mapper.Map<ItemDto>(f); column++; });
                        row++;
                               
                    });
                }
            }
            return itemsDto;
        }
        
        /// <summary>
        /// Builds only the new items for the entity's SetItem: itemContainerId is the DTO's Id,
        /// items are those the entity already has, and itemDto is the incoming grid. A null grid
        /// gives an empty list. An incoming item whose ItemId matches an existing one is skipped,
        /// so the result never repeats a current item.
        /// </summary>
        private List<Item> SetItem(int itemContainerId,IReadOnlyCollection<Item> items, ItemDto[][] itemDto, IRuntimeMapper mapper,ItemContainerType type)
        {
            var newItems = new List<Item>();

            if (itemDto == null)
            {
                return newItems;
            }
            
            // Array position is not used for layout; Row and Column travel on each DTO and are
            // copied by the base item map.
            foreach (var i in itemDto)
            {
                for (int j = 0; j < i.Length; j++)
                {
                    var item = i[j];
                    // Set on the DTO before the duplicate check, so skipped items are also
                    // changed, and new items carry the container id into the entity through the
                    // base map.
                    item.ItemContainerId = itemContainerId;
                
                    if (items.Any(o => o.ItemId == item.ItemId))
                    {
                        // existing items are not updated, because updating them would change the view
                        continue;
                    }
                
                    // For a Widget or a WidgetDashboard only items whose Type equals
                    // "itemviewtemplatedto" ignoring case are snapshotted; all other items map to
                    // plain Item.
                    if ((type == ItemContainerType.Widget || type == ItemContainerType.WidgetDashboard) &&  item.Type.ToLower()  == nameof(ItemViewTemplateDto).ToLower())
                    {
                        // stored as a snapshot
                        newItems.Add(mapper.Map<ItemViewTemplateDto, ItemViewSnapshot>(item as ItemViewTemplateDto));
                    }
                    else
                    {
                        // Items in other container types, and widget items of any other type, go
                        // through the base ItemDto to Item map.
                        newItems.Add(mapper.Map<ItemDto, Item>(item));
                    }
                }
            }

            return newItems;
        }
    }
}
