/*
 * Item variant whose content is a translatable rich text; SetRichText replaces the reference, and
 * RichTextFK is settable only within the type hierarchy.
 */
using ItemContainers.Domain.Entities.TransatableItems;

namespace ItemContainers.Domain.Entities.ItemContainers
{
    public class ItemRichText : Item
    {
        public int? RichTextFK { get; protected set; }

        public virtual TransatableItem RichText { get; protected set; }

        public void SetRichText(TransatableItem Data)
        {
            this.RichText = Data;
        }
    }
}
