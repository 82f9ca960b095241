namespace ItemContainers.Domain.Mapping
{
    using AutoMapper;

    using Dtos;

 
 


    using Entities.ItemContainers;

    using Entities.TransatableItems;

    public class MapperConfig : Profile
    {

        public MapperConfig()
        {
            //Tell AutoMapper to apply this map to any classes that derive from Item.
            this.CreateMap<ItemDto, Item>()
                .IncludeAllDerived();

            // RichText is built from the dto's Data through CreateTransatableItem rather than
            // copied by name.
            this.CreateMap<ItemRichTextDto, ItemRichText>()
                .ForMember(d => d.RichText, s => s.MapFrom(d => TransatableItem.CreateTransatableItem(d.Data)));


            // Dtos to entities
            this.CreateMap<ItemViewTemplateDto, ItemViewTemplate>();
            this.CreateMap<ItemCategoryTemplateDto, ItemCategoryTemplate>();

            // A separate map lets an ItemDto also fill an ItemContainer.
            this.CreateMap<ItemDto, ItemContainer>();
        }
    }
}
