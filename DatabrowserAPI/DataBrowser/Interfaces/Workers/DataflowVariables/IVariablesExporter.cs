namespace DataBrowser.Interfaces.Workers.DataflowVariables
{
    using System.Collections.Generic;
    using DataBrowser.Interfaces.Configuration;

    // Writes the rows of one node and language to a file, with the headers of that language.
    public interface IVariablesExporter
    {
        void Export(string nodeCode, string lang, List<DataflowVariable> lstDataflowVariables, Dictionary<string, Dictionary<string, FileHeader>> configHeaders);
    }
}
