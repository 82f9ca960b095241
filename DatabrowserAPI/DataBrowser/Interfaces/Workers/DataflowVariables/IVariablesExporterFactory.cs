/*
 * Picks the variables exporter by its type string.
 */
namespace DataBrowser.Interfaces.Workers.DataflowVariables
{
    public interface IVariablesExporterFactory
    {
        IVariablesExporter GetExporter(string exporterType);
    }
}
