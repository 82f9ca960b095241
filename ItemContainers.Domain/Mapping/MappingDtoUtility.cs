/*
 * Adds an extension method to ItemDto that turns it into an Item through the AutoMapper instance
 * the caller passes in.
 */
namespace ItemContainers.Domain.Mapping
{
    using AutoMapper;
    using Dtos;
    using Entities.ItemContainers;

    

    public static class MappingDtoUtility
    {
        public static Item ConvertToItem(this ItemDto itemDto, IMapper mapper)
        {
            return mapper.Map<ItemDto, Item>(itemDto);
        }
    }
}
