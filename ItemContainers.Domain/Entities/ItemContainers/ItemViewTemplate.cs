/*
 * Item variant referencing a view template by id on a node, with filter dimension and toggle.
 */
namespace ItemContainers.Domain.Entities.ItemContainers
{
    public class ItemViewTemplate : Item
    {
        public int ViewTemplateId { get; set; }
        public string FilterDimension { get; set; }
        public bool EnableFilters { get; set; }
        public int NodeId { get; set; }
    }
}
