namespace DataBrowser.Domain.Dtos
{
    using System.Collections.Generic;

    // A node's extra setting; Transaltes holds its texts by language.
    public class ExtraDto
    {
        public string Key { get; set; }
        public string ValueType { get; set; }
        public string Value { get; set; }
        public bool IsPublic { get; set; }
        public Dictionary<string, string> Transaltes { get; set; }
    }
}
