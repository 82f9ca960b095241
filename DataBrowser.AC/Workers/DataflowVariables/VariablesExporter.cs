using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataBrowser.Interfaces.Configuration;
using DataBrowser.Interfaces.Workers.DataflowVariables;
using DataBrowserAPI.AC.Utility;

namespace DataBrowser.AC.Workers.DataflowVariables 
{
    /// <summary>
    /// Shared state and file handling for the exporters. InitExporter must be called before the
    /// file helpers.
    /// </summary>
    public class VariablesExporter
    {
        protected string _nodeCode;
        protected string _lang;
        protected List<DataflowVariable> _lstDataflowVariables;
        protected Dictionary<string, FileHeader> _headers;
        /// <summary>
        /// One subdirectory under the data browser directory. It holds both the temporary and the
        /// final files.
        /// </summary>
        protected string _exportDirectory = "indicators_export";

        protected void InitExporter(string nodeCode
            , string lang
             , List<DataflowVariable> lstDataflowVariables
            , Dictionary<string, Dictionary<string, FileHeader>> configHeaders
        )
        {
            _nodeCode = nodeCode;
            _lang = lang;
            _lstDataflowVariables = lstDataflowVariables;

            GetLangHeaders(configHeaders);
        }

        /// <summary>
        /// Get the configured labels of the headers for a given language code.
        /// If the given language code does not exists, gets the first configured language
        /// </summary>
        public void GetLangHeaders(Dictionary<string, Dictionary<string, FileHeader>> configHeaders)
        {
            // The language match ignores case, so "EN" finds the "en" headers.
            KeyValuePair<string, Dictionary<string, FileHeader>> langHeaders =
                configHeaders.FirstOrDefault(i => i.Key.Equals(_lang, StringComparison.InvariantCultureIgnoreCase));

            // FirstOrDefault on a dictionary returns a pair with null key and value when nothing
            // matches. Comparing with default detects that.
            if (langHeaders.Equals(default(KeyValuePair<string, Dictionary<string, FileHeader>>)))
            {
                // Falls back to the first entry in enumeration order. With an empty configHeaders,
                // _headers ends up null.
                langHeaders = configHeaders.FirstOrDefault();
            }

            _headers = langHeaders.Value;
        }

        /// <summary>
        /// Return a temporary file name to hold the export data.
        /// </summary>
        /// <param name="extension">The extension of the file</param>
        /// <returns>The full path of the temporary file</returns>
        protected string GetTempExportFileName(string extension)
        {
            string dataBrowserDir = DataBrowserDirectory.GetFileDirPath();
            //Create the temp export dir if it does not exists
            string exportDir = Path.Combine(dataBrowserDir, _exportDirectory);

            if (!Directory.Exists(exportDir))
            {
                Directory.CreateDirectory(exportDir);
            }

            // The GUID name keeps concurrent exports apart; the loop only retries on a collision.
            string fileName = $"{Guid.NewGuid()}.{extension}";
            string fullPath = Path.Combine(exportDir, fileName);

            //Garantir que ficheiro com mesmo nome nunca exista
            while (File.Exists(fullPath))
            {
                fileName = $"{Guid.NewGuid()}.{extension}";
                fullPath = Path.Combine(exportDir, fileName);
            }

            return fullPath;
        }

        /// <summary>
        /// Move file from the source full path to the destination full path.
        /// If file already exists on the target, overwrites.
        /// </summary>
        /// <param name="tmpExportFilePath">The temporary export file full path.</param>
        /// <returns>The export file full path</returns>
        protected string CreateExportFile(string tmpExportFilePath)
        {
            if (!File.Exists(tmpExportFilePath))
            {
                return null;
            }

            string dataBrowserDir = DataBrowserDirectory.GetFileDirPath();
            string exportDir = Path.Combine(dataBrowserDir, _exportDirectory);
            string fileExt = Path.GetExtension(tmpExportFilePath);
            // The final name is fixed as node_lang plus the extension, e.g. "abc_en.xlsx". A later
            // export for the same pair replaces the earlier file.
            string fileName = _nodeCode.ToLowerInvariant() + "_" + _lang.ToLowerInvariant() + fileExt;
            string fullPath = Path.Combine(exportDir, fileName);
            // The overwrite flag is true so that replacement succeeds. Both paths are in the same
            // directory.
            File.Move(tmpExportFilePath, fullPath, true);

            return fullPath;
        }
    }
}
