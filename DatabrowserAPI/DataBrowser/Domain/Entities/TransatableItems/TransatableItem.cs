namespace DataBrowser.Domain.Entities.TransatableItems
{
    using System.Collections.Generic;

    // A text in several languages: one value per language.
    public class TransatableItem
    {
        public int TransatableItemId { get; set; }
        public ICollection<TransatableItemValue> TransatableItemValues { get; set; } = new List<TransatableItemValue>();
    }
}
