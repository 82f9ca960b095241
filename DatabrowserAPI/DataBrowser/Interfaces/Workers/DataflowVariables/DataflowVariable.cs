namespace DataBrowser.Interfaces.Workers.DataflowVariables
{
    using System.Collections.Generic;
    using System.Linq;
    using DataBrowserAPI.AC.Utility.Helpers.ExtMethod;
    using DatabrowserAPI.INF.Domain.Models;

    // One exported row: its values by key, in the order the keys were first added.
    public class DataflowVariable
    {
        private readonly List<DataflowVariableValue> _values = new();

        public IEnumerable<DataflowVariableValue> Values => _values;
        public bool HasIndicator { get; private set; }
        public string IndicatorId { get; private set; }

        // A key already present keeps its place and takes the new value.
        public void AddValue(string key, string value)
        {
            var found = _values.FirstOrDefault(v => v.Key == key);
            if (found == null)
            {
                _values.Add(new DataflowVariableValue { Key = key, Value = value });
            }
            else
            {
                found.Value = value;
            }
        }

        // The row becomes the row of this indicator: its id, and its name in the language.
        public void AddIndicatorCode(Code code, string lang)
        {
            HasIndicator = true;
            IndicatorId = code.Id;
            AddValue("indicator", code.Names?.GetTranslateItem(lang) ?? code.Id);
        }

        public static DataflowVariable CloneValues(DataflowVariable dataflowVariable)
        {
            var clone = new DataflowVariable();
            foreach (var value in dataflowVariable.Values)
            {
                clone.AddValue(value.Key, value.Value);
            }
            return clone;
        }
    }

    public class DataflowVariableValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
