/*
 * These extension methods pass a Hub or a ViewTemplate to the given IMapper. What comes back
 * depends entirely on the maps configured on that mapper.
 */
namespace DataBrowser.AC.Utility
{
    using AutoMapper;
    using DataBrowser.Domain.Dtos;
    using DataBrowser.Domain.Entities.Hubs;
    using DataBrowser.Domain.Entities.ViewTemplates;
    using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;

    // Entities to transfer objects through the maps of the DataBrowser mapping profile.
    public static class MappingDtoUtility
    {
        /// <summary>
        /// HubDto holds texts as dictionaries and languages as a list. The mapper therefore has to
        /// turn each TransatableItem and the semicolon string of Hub into those shapes.
        /// </summary>
        public static HubDto? ConvertToHubDto(this Hub hub, IMapper mapper)
        {
            return mapper.Map<HubDto>(hub);
        }

        public static ViewTemplateDto ConvertToViewTemplateDto(this ViewTemplate viewTemplate, IMapper mapper)
        {
            return mapper.Map<ViewTemplateDto>(viewTemplate);
        }
    }
}
