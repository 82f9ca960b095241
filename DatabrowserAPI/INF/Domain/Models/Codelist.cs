namespace DatabrowserAPI.INF.Domain.Models
{
    using System.Collections.Generic;

    // A code, concept or category with its names by language; ParentId builds the hierarchy.
    public class Code
    {
        public string Id { get; set; }
        public Dictionary<string, string> Names { get; set; }
        public string ParentId { get; set; }
    }

    public class Codelist
    {
        public string Id { get; set; }
        public Dictionary<string, string> Names { get; set; }
        public List<Code> Items { get; set; }
    }

    public class ConceptScheme
    {
        public string Id { get; set; }
        public Dictionary<string, string> Names { get; set; }
        public List<Code> Items { get; set; }
    }

    public class CategoryScheme
    {
        public string Id { get; set; }
        public Dictionary<string, string> Names { get; set; }
        public List<Code> Items { get; set; }
    }

    // Places the dataflow DataflowId in the category CategoryId of the scheme CategorySchemeId.
    public class Categorisation
    {
        public string Id { get; set; }
        public string DataflowId { get; set; }
        public string CategorySchemeId { get; set; }
        public string CategoryId { get; set; }
    }

    // The values of one component, as a constraint or a filter returns them.
    public class Criteria
    {
        public string Id { get; set; }
        public List<Code> Values { get; set; }
    }
}
