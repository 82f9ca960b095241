namespace DataBrowser.Domain.Entities.Hubs
{
    using DataBrowser.Domain.Entities.TransatableItems;

    // The hub: its texts and the semicolon list of the languages it supports.
    public class Hub
    {
        public int HubId { get; set; }
        public string? SupportedLanguages { get; set; }
        public TransatableItem? Title { get; set; }
        public TransatableItem? Description { get; set; }
        public TransatableItem? Slogan { get; set; }
        public TransatableItem? Disclaimer { get; set; }
    }
}
