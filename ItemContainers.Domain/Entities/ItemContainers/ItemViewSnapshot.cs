/*
 * Item variant referencing a view template by id on a node, with filter dimension and toggle, and
 * also carrying the template's DTO.
 */
using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;

namespace ItemContainers.Domain.Entities.ItemContainers
{
    public class ItemViewSnapshot : Item
    {
        public int ViewTemplateId { get; set; }
        public string FilterDimension { get; set; }
        public bool EnableFilters { get; set; }
        public int NodeId { get; set; }
        public ViewTemplateDto ViewTemplateDto { get; set; }
    }
}
