/*
 * One language's text of a TransatableItem, keyed by item id and language.
 */
namespace DataBrowser.Domain.Entities.TransatableItems
{
    public class TransatableItemValue
    {
        public int TransatableItemId { get; set; }
        public string Language { get; set; }
        public string? Value { get; set; }
    }
}
