/*
 * Abstract base for items placed in an item container, holding grid row, column, width percentage,
 * title visibility and a free-form Extra string. The protected parameterless constructor is there
 * for EF Core.
 */
using ItemContainers.Domain.Interfaces.Entities;

namespace ItemContainers.Domain.Entities.ItemContainers
{
    public abstract class Item : IAggregateRoot
    {
        public int ItemId { get; set; }

        public int ItemContainerId { get; set; }

        public string Type { get; set; }

        public int WidthPercentage { get; set; }
        public bool ShowTitle { get; set; }
        public string Extra { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }

       

        public virtual ItemContainer ItemContainer { get; set; }
        
        /*EF CORE*/
        protected Item()
        {
        }
        
    }
}
