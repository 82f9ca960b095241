/*
 * This is the node as sent to clients. Each TransatableItem text of Node becomes a dictionary from
 * language to text, and each semicolon string becomes a list. Active, Type and EndPoint of Node
 * have no field here.
 */
namespace DataBrowser.Domain.Dtos
{
    using System.Collections.Generic;

    // A node with its texts by language, its extras and its semicolon lists split.
    public class NodeDto
    {
        public int NodeId { get; set; }
        public string Code { get; set; }
        public List<ExtraDto> Extras { get; set; }
        public Dictionary<string, string> Title { get; set; }
        public Dictionary<string, string> Description { get; set; }
        public Dictionary<string, string> Slogan { get; set; }
        /// <summary>
        /// Like the other texts, this is keyed by language, so each language can have its own
        /// separator.
        /// </summary>
        public Dictionary<string, string> DecimalSeparator { get; set; }
        public List<string> CategorySchemaExcludes { get; set; }
        public List<string> LabelDimensionTemporals { get; set; }
        public List<string> LabelDimensionTerritorials { get; set; }
    }
}
