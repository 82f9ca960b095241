/*
 * Writes a list of dataflow variables to a CSV file. InitExporter in the base class stores the
 * node, language and variables, and selects the header labels for that language.
 * AddDataflowVariables turns each variable into one dynamic record whose properties are named
 * after those labels. CsvHelper then writes the records to a temporary file, and CreateExportFile
 * moves it to a name built from the node and language. InitExporter must run first, because
 * AddDataflowVariables reads the base fields it sets.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;
using DataBrowser.Interfaces.Configuration;
using DataBrowser.Interfaces.Workers.DataflowVariables;
using DatabrowserAPI.Export.Interfaces;
using Microsoft.Extensions.Logging;

namespace DataBrowser.AC.Workers.DataflowVariables;

public class CsvVariablesExporter : VariablesExporter, IVariablesExporter
{
    private readonly ILogger<CsvVariablesExporter> _logger;
    public CsvVariablesExporter(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.CreateLogger<CsvVariablesExporter>();
    }

    public void Export(string nodeCode
        , string lang
        , List<DataflowVariable> lstDataflowVariables
        , Dictionary<string, Dictionary<string, FileHeader>> configHeaders
        )
    {
        _logger.LogDebug("CSV Exporter started for node {0}", nodeCode);

        InitExporter(nodeCode, lang, lstDataflowVariables, configHeaders);
        string tmpExportFilePath = GetTempExportFileName("csv");
        _logger.LogDebug("Create temporary file {0}", tmpExportFilePath);

        List<dynamic> records = new List<dynamic>();

        AddDataflowVariables(records);

        var streamWriter = new StreamWriter(tmpExportFilePath, false, new System.Text.UTF8Encoding(true));
        CsvConfiguration csvConfig = new CsvConfiguration(CultureInfo.InvariantCulture)
        {
            Encoding = new System.Text.UTF8Encoding(true),
        };

        // Disposing the CsvWriter at the end of this block flushes the records to disk before
        // CreateExportFile checks that the file exists and moves it.
        using (var csv = new CsvWriter(streamWriter, csvConfig))
        {
            csv.WriteRecords(records);
        }

        string createdFile = CreateExportFile(tmpExportFilePath);

        // Null means the temporary file was not found, so nothing was moved; the failure is only
        // logged, not thrown.
        if (createdFile == null)
        {
            _logger.LogError("File {0} does not exists", tmpExportFilePath);
            return;
        }

        _logger.LogDebug("Created export file {0}", createdFile);
    }

    private void AddDataflowVariables(List<dynamic> records)
    {
        foreach (DataflowVariable vrb in _lstDataflowVariables)
        {
            dynamic record = new ExpandoObject();
            foreach (DataflowVariableValue vrbValue in vrb.Values)
            {
                // Every value key must be present in the selected language's headers, otherwise
                // the indexer throws KeyNotFoundException.
                FileHeader header = _headers[vrbValue.Key];
                // Properties are named by label, not by key, so the CSV header row shows the
                // configured labels.
                CsvComponents.AddProperty(record, header.Label, vrbValue.Value);
            }
            records.Add(record);
        }
    }
}
