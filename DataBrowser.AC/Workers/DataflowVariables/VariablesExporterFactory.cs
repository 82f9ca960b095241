/*
 * Chooses an exporter from a type name compared without regard to case. "CSV" gives the CSV
 * exporter, while "EXCEL" or any other non-blank name gives the Excel exporter. A null or blank
 * name gives null. Each call creates a new exporter that shares the factory's logger factory.
 */
using DataBrowser.AC.Workers.Variables;
using DataBrowser.Interfaces.Workers.DataflowVariables;
using Microsoft.Extensions.Logging;

namespace DataBrowser.AC.Workers.DataflowVariables
{
    public class VariablesExporterFactory : IVariablesExporterFactory
    {
        private readonly ILoggerFactory _loggerFactory;

        public VariablesExporterFactory(ILoggerFactory loggerFactory)
        {
            _loggerFactory = loggerFactory;
        }

        public IVariablesExporter GetExporter(string exporterType)
        {
            if (string.IsNullOrWhiteSpace(exporterType))
            {
                return null;
            }

            switch (exporterType.ToUpperInvariant())
            {
                case "EXCEL":
                    return new ExcelVariablesExporter(_loggerFactory);
                case "CSV":
                    return new CsvVariablesExporter(_loggerFactory);
                // An unknown name such as "pdf" falls back to Excel.
                default:
                    return new ExcelVariablesExporter(_loggerFactory);
            }
        }
    }
}
