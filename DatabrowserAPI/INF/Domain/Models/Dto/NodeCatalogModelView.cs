namespace DatabrowserAPI.INF.Domain.Models.Dto
{
    using System.Collections.Generic;

    // The catalog of a node in one language: category groups (the category schemes) holding
    // categories with the ids of their datasets, the datasets by id, and the datasets in no
    // category.
    public class NodeCatalogModelView
    {
        public List<CategoryGroupModelView> CategoryGroups { get; set; }
        public Dictionary<string, DatasetModelView> DatasetMap { get; set; }
        public List<DatasetModelView> DatasetUncategorized { get; set; }
    }

    public class CategoryGroupModelView
    {
        public string Id { get; set; }
        public string Label { get; set; }
        public List<CategoryModelView> Categories { get; set; }
    }

    public class CategoryModelView
    {
        public string Id { get; set; }
        public string Label { get; set; }
        public List<string> DatasetIdentifiers { get; set; }
        public List<CategoryModelView> ChildrenCategories { get; set; }
    }

    public class DatasetModelView
    {
        public string Identifier { get; set; }
        public string Title { get; set; }
        public string Source { get; set; }
    }
}
