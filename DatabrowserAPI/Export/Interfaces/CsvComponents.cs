namespace DatabrowserAPI.Export.Interfaces
{
    using System.Collections.Generic;
    using System.Dynamic;

    public static class CsvComponents
    {
        // Sets the named property of a CSV record; the name becomes the column header.
        public static void AddProperty(ExpandoObject record, string name, string value)
        {
            ((IDictionary<string, object>)record)[name] = value;
        }
    }
}
