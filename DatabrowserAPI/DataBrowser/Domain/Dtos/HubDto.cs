namespace DataBrowser.Domain.Dtos
{
    using System.Collections.Generic;

    // The hub with its texts by language and the languages it supports.
    public class HubDto
    {
        public Dictionary<string, string> Title { get; set; }
        public Dictionary<string, string> Description { get; set; }
        public Dictionary<string, string> Slogan { get; set; }
        public Dictionary<string, string> Disclaimer { get; set; }
        public List<string> SupportedLanguages { get; set; }
    }
}
