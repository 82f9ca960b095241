/*
 * Stores and reads cached dataflow data, codelists and node catalog JSON as gzip-compressed files
 * in a directory tree under a configured storage directory, with one folder per node and one
 * subfolder per language. Each save writes the text to a randomly named plain file, writes a
 * gzipped ".gz" copy beside it, then deletes the plain file, so only compressed files stay on
 * disk. Readers decompress the file and decode it as UTF-8. When saveDataOnFile is false, the data
 * and codelist methods skip the disk and hand the serialized text back where a file name would go,
 * so callers must pass the same flag when they save and when they read. Catalog files carry a
 * "catalog_" prefix, which the catalog read, expiry and delete methods use to find them by
 * pattern.
 */
using DatabrowserAPI.Interfaces.Dto;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using DataBrowser.Interfaces.Cache;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace DataBrowser.AC.Caches
{
    /// <summary>
    /// Cache file manager
    /// </summary>
    public class CacheFileManager : ICacheFile
    {
        /// <summary>
        /// Extension of the data cache files
        /// </summary>
        private const string DATA_EXTENSION = ".dfdata";

        /// <summary>
        /// Extension of the catalog cache files
        /// </summary>
        private const string CATALOG_EXTENSION = ".catdata";

        /// <summary>
        /// Extension of the compressed files
        /// </summary>
        private const string GZIP_EXTENSION = ".gz";

        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILogger<CacheFileManager> _logger;

        /// <summary>
        /// Directory to save cache file
        /// </summary>
        private readonly string _storageDirectory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="hostEnvironment"><see cref="IHostEnvironment"/></param>
        /// <param name="configuration"><see cref="IConfiguration"/></param>
        public CacheFileManager(ILogger<CacheFileManager> logger, IHostEnvironment hostEnvironment, IConfiguration configuration)
        {
            _logger = logger;

            // A null configuration and a missing section both leave this null, which sends the
            // constructor to the content-root fallback below.
            _storageDirectory = configuration?.GetSection("StorageDirectory")?.Value;

            if (string.IsNullOrWhiteSpace(_storageDirectory))
            {
                _storageDirectory = hostEnvironment?.ContentRootPath;
            }
        }

        /// <summary>
        /// Get the compressed cache file
        /// </summary>
        /// <param name="savedDataFilePath">File Path to save all cache file for DataBrowser</param>
        /// <param name="saveDataOnFile">True to save data on file</param>
        /// <param name="cacheFileName">Cache File Name</param>
        /// <param name="nodeId">NodeId used by the cache file</param>
        /// <param name="lang">Language used to get cache file</param>
        /// <returns>Decompressed cache data</returns>
        public DataflowData GetCacheFile(string savedDataFilePath, bool saveDataOnFile, string cacheFileName, int nodeId, string lang)
        {
            if (!saveDataOnFile)
            {
                // In memory mode, cacheFileName holds the JSON string that SaveCacheFile returned
                // as FileName, not a file name.
                return JsonConvert.DeserializeObject<DataflowData>(cacheFileName);
            }

            // For example, storage "/srv/app", savedDataFilePath "cache", node 3 and lang "en"
            // give "/srv/app/cache/Node3/Langen".
            var dataFilePathWithLang = GetPathCacheFileWithLang(savedDataFilePath, nodeId, lang);
            var filePath = Path.Combine(dataFilePathWithLang, cacheFileName);

            _logger.LogDebug("Read cache file {filePath}", filePath);

            // A missing file returns null instead of throwing, so callers can treat it as a cache
            // miss.
            if (!File.Exists(filePath))
            {
                _logger.LogDebug("Cache file {filePath} does not exists", filePath);
                return null;
            }

            var stopwatch = Stopwatch.StartNew();
            using (FileStream stream = File.OpenRead(filePath))
            {
                using (MemoryStream decompressedFileStream = new MemoryStream())
                {
                    using (GZipStream decompressionStream = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        // The whole decompressed payload is buffered in memory before it is
                        // decoded, so memory use grows with the uncompressed size.
                        decompressionStream.CopyTo(decompressedFileStream);
                        var dataflowDataDecompressed = JsonConvert.DeserializeObject<DataflowData>(Encoding.UTF8.GetString(decompressedFileStream.ToArray()));

                        // The elapsed time is logged before the stopwatch stops and covers
                        // reading, decompressing and deserializing.
                        _logger.LogDebug("GetFileCache in {milliseconds}ms", stopwatch.ElapsedMilliseconds);
                        stopwatch.Stop();
                        return dataflowDataDecompressed;
                    }
                }
            }
        }

        /// <inheritdoc />
        public CacheFileInfo SaveCacheFile(string savedDataFilePath, bool saveDataOnFile, DataflowData dataflowData, int nodeId, string lang)
        {
            if (!saveDataOnFile)
            {
                // Size is in KB of the UTF-16 byte count, using integer division: 3000 characters
                // make 6000 bytes, which gives 5, and strings under 512 characters report 0.
                var serializedObject = JsonConvert.SerializeObject(dataflowData);
                return new CacheFileInfo
                {
                    Size = Encoding.Unicode.GetByteCount(serializedObject) / 1024,
                    FileName = serializedObject
                };
            }

            var stopwatch = Stopwatch.StartNew();

            string filePath = null;
            string fileName = null;
            long fileSize = 0;

            try
            {
                var dataFileDirectory = CreateNodeLanguageDirectory(savedDataFilePath, nodeId, lang);
                
                // GetRandomFileName yields a random short name, and the loop below draws again
                // until no file with that name exists in the directory.
                fileName = Path.GetRandomFileName() + DATA_EXTENSION;
                filePath = Path.Combine(dataFileDirectory, fileName);
                while (File.Exists(filePath))
                {
                    fileName = Path.GetRandomFileName() + DATA_EXTENSION;
                    filePath = Path.Combine(dataFileDirectory, fileName);
                }

                using (StreamWriter file = File.CreateText(filePath))
                {
                    // WriteLine appends a newline after the JSON, and GetCacheFile's deserializer
                    // ignores it as trailing whitespace.
                    file.WriteLine(JsonConvert.SerializeObject(dataflowData));
                }

                var fileToCompress = new FileInfo(filePath);

                using (FileStream originalFileStream = fileToCompress.OpenRead())
                {
                    using (FileStream compressedFileStream = File.Create(fileToCompress.FullName + GZIP_EXTENSION))
                    {
                        // leaveOpen is true so the file stream stays open after the compressor is
                        // disposed, which lets its Length be read below.
                        using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress, true))
                        {
                            originalFileStream.CopyTo(compressionStream);
                        }

                        // Read once the compressor is disposed, so its buffered output counts.
                        fileSize = compressedFileStream.Length / 1024;
                        // Small files round up to 1 KB: a 300-byte file gives 300/1024 = 0, which
                        // is raised to 1. Larger sizes truncate, so 2600 bytes gives 2.
                        if (fileSize == 0)
                        {
                            fileSize = 1;
                        }

                        // The returned name carries the ".gz" suffix, because the compressed file
                        // is the only one left after the finally block and it is the name
                        // GetCacheFile opens.
                        fileName = fileName + GZIP_EXTENSION;
                    }
                }
            }
            finally
            {
                // The finally block removes the uncompressed intermediate file whether or not
                // compression succeeded. A null filePath, from a failure before a name was chosen,
                // is ignored by SafeFileDelete.
                SafeFileDelete(filePath);
            }

            // These logs run only on success, because an exception propagates once the finally
            // block completes.
            _logger.LogDebug("SaveFileCache in {milliseconds}ms", stopwatch.ElapsedMilliseconds);

            _logger.LogDebug("Saved cache file {fileName} - size:{size}", fileName, fileSize);

            return new CacheFileInfo
            {
                Size = fileSize,
                FileName = fileName
            };
        }

        /// <inheritdoc />
        public string GetCacheFileBasePath(string savedDataFilePath)
        {
            // With Path.Combine, a rooted savedDataFilePath replaces the storage directory rather
            // than nesting under it.
            return Path.Combine(_storageDirectory, savedDataFilePath);
        }

        /// <inheritdoc />
        public string GetPathCacheFileWithLang(string savedDataFilePath, int nodeId, string lang)
        {
            // This path must match the one CreateNodeLanguageDirectory creates, so that files
            // saved there are found by the readers.
            return Path.Combine(GetCacheFileBasePath(savedDataFilePath), $"Node{nodeId}" , "Lang" + lang);
        }

        /// <inheritdoc />
        public void DeleteCatalogCacheFiles(string savedDataFilePath, int nodeId)
        {
            var nodeBasePath = Path.Combine(this.GetCacheFileBasePath(savedDataFilePath), $"Node{nodeId}");

            if (!Directory.Exists(nodeBasePath))
            {
                return;
            }

            // Only subdirectories whose names start with "Lang" are scanned, and only catalog gz
            // files are removed, so data and codelist files stay. Failures from File.Delete
            // propagate here, unlike in SafeFileDelete.
            foreach (var langPath in Directory.GetDirectories(nodeBasePath, "Lang*"))
            {
                foreach (var catalogPath in Directory.GetFiles(langPath, "catalog_*" + CATALOG_EXTENSION + GZIP_EXTENSION))
                {
                    File.Delete(catalogPath);
                }
            }
        }

        /// <inheritdoc />
        public void DeleteCacheFiles(string savedDataFilePath, int nodeId, List<string> lstLang, List<string> filesToDelete)
        {
            // A null list in either argument makes the call a no-op.
            if (filesToDelete == null || lstLang == null)
            {
                return;
            }

            // The two lists are paired by index: the i-th file is looked up in the i-th language's
            // directory, so lstLang needs at least as many entries as filesToDelete.
            for (int i = 0; i < filesToDelete.Count; i++)
            {
                var cacheFileName = filesToDelete[i];
                var lang = lstLang[i];
                var filePath = Path.Combine(GetPathCacheFileWithLang(savedDataFilePath, nodeId, lang), cacheFileName);

                this.SafeFileDelete(filePath);
            }
        }

        /// <inheritdoc />
        public void SafeFileDelete(string filePath)
        {
            // Blank paths, absent files and failed deletes are all skipped silently, so cleanup
            // code can call this without its own checks.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch
                    {
                        //Nothing to do
                    }
                }
            }
        }

        /// <inheritdoc />
        public void SaveCatalogCacheFile(string savedDataFilePath, int nodeId, string lang, string nodeCatalogJson)
        {
            var stopwatch = Stopwatch.StartNew();

            string filePath = null;
            string catalogFileName = null;

            try
            {
                // Because the directories are created here, the first save for a new node or
                // language needs no earlier setup.
                var catalogDirectory = this.CreateNodeLanguageDirectory(savedDataFilePath, nodeId, lang);

                // The "catalog_" prefix and ".catdata" extension are what let the catalog read and
                // delete methods pick these files out of a language directory they share with data
                // and codelist files.
                catalogFileName = "catalog_" + Path.GetRandomFileName() + CATALOG_EXTENSION;
                filePath = Path.Combine(catalogDirectory, catalogFileName);

                using (StreamWriter file = File.CreateText(filePath))
                {
                    file.WriteLine(nodeCatalogJson);
                }

                var fileToCompress = new FileInfo(filePath);

                using (FileStream originalFileStream = fileToCompress.OpenRead())
                {
                    using (FileStream compressedFileStream = File.Create(fileToCompress.FullName + GZIP_EXTENSION))
                    {
                        using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            originalFileStream.CopyTo(compressionStream);

                            catalogFileName = catalogFileName + GZIP_EXTENSION;
                        }
                    }
                }
            }
            finally
            {
                this.SafeFileDelete(filePath);
            }

            // These logs run only when saving succeeded, because an exception leaves the method
            // after the finally block.
            _logger.LogDebug("SaveCatalogFileCache in {milliseconds}ms", stopwatch.ElapsedMilliseconds);
            _logger.LogDebug("Saved cache catalog file {fileName}", catalogFileName);
        }

        /// <summary>
        /// Returns the newest catalog JSON for the node and language, or null when there is none or
        /// it has expired. Expiration is in seconds, and the call creates the language directory if
        /// it is missing.
        /// </summary>
        public string GetCatalogJsonFromCache(string savedDataFilePath, int nodeId, string lang, int expiration)
        {
            var langDir = new DirectoryInfo(this.CreateNodeLanguageDirectory(savedDataFilePath, nodeId, lang));

            // Files are ordered newest first by creation time, so older copies left by repeated
            // saves are ignored here.
            var catalogFiles = langDir.GetFiles("catalog_*" + CATALOG_EXTENSION + GZIP_EXTENSION)
                .OrderByDescending(p => p.CreationTime)
                .ToList();

            if (!catalogFiles.Any())
            {
                return null;
            }

            var file = catalogFiles.FirstOrDefault();
            // Expiry is measured from the UTC creation time of the newest file only.
            var fileCreationDate = file.CreationTimeUtc;
            var dateNow = DateTime.UtcNow;

            // expiration = 0 means the cache never expires
            if (((expiration > 0) ? fileCreationDate.AddSeconds(expiration) : dateNow) < dateNow)
            {
                // For example, a file created at 10:00 UTC with expiration 3600 expires at 11:00,
                // so a read at 11:05 lands here. Every catalog file in this directory is then
                // deleted, not only the newest. The language is repeated once per file because
                // DeleteCacheFiles pairs names and languages by index.
                List<string> langs = Enumerable.Repeat(lang, catalogFiles.Count).ToList();
                this.DeleteCacheFiles(savedDataFilePath, nodeId, langs, catalogFiles.Select(fi => fi.Name).ToList());
                return null;
            }

            var stopwatch = Stopwatch.StartNew();
            using (FileStream stream = File.OpenRead(file.FullName))
            {
                using (MemoryStream decompressedFileStream = new MemoryStream())
                {
                    using (GZipStream decompressionStream = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        decompressionStream.CopyTo(decompressedFileStream);
                        // The text still ends with the newline that SaveCatalogCacheFile wrote
                        // with WriteLine.
                        var dataStr = Encoding.UTF8.GetString(decompressedFileStream.ToArray());

                        _logger.LogDebug("GetFileCache in {milliseconds}ms", stopwatch.ElapsedMilliseconds);
                        stopwatch.Stop();
                        return dataStr;
                    }
                }
            }
        }

        public void DeleteCatalogJsonFromCache(string savedDataFilePath, int nodeId, string lang)
        {
            // The value "all", in any letter case, clears catalog files in every language
            // directory of the node. Any other value is treated as a single language code.
            if (lang.Equals("all", StringComparison.InvariantCultureIgnoreCase))
            {
                this.DeleteCatalogCacheFiles(savedDataFilePath, nodeId);
                return;
            }

            var langCachePath = GetPathCacheFileWithLang(savedDataFilePath, nodeId, lang);

            // Unlike GetCatalogJsonFromCache, this does not create the directory, so an unknown
            // language simply deletes nothing.
            if (!Directory.Exists(langCachePath))
            {
                return;
            }

            foreach (var catalogPath in Directory.GetFiles(langCachePath, "catalog_*" + CATALOG_EXTENSION + GZIP_EXTENSION))
            {
                File.Delete(catalogPath);
            }
        }

        /// <summary>
        /// Create node directory for a specific language
        /// </summary>
        /// <param name="savedDataFilePath">File Path to save all cache file for DataBrowser</param>
        /// <param name="nodeId">NodeId used by the cache file</param>
        /// <param name="lang">Language used to get cache file</param>
        /// <returns>Directory path for the language</returns>
        private string CreateNodeLanguageDirectory(string savedDataFilePath, int nodeId, string lang)
        {
            // Builds the layout base/Node{id}/Lang{lang}, creating each missing level. It returns
            // the same path GetPathCacheFileWithLang computes, so saves and reads agree.
            var basePath = GetCacheFileBasePath(savedDataFilePath);
            if (!Directory.Exists(basePath))
            {
                Directory.CreateDirectory(basePath);
            }

            var dataFileDirectoryPath = Path.Combine(basePath, $"Node{nodeId}");

            // create directory if doesn't exist
            if (!Directory.Exists(dataFileDirectoryPath))
            {
                Directory.CreateDirectory(dataFileDirectoryPath);
            }

            var cacheFileWithLang = GetPathCacheFileWithLang(savedDataFilePath, nodeId, lang);

            // create directory if doesn't exist
            if (!Directory.Exists(cacheFileWithLang))
            {
                Directory.CreateDirectory(cacheFileWithLang);
            }

            return cacheFileWithLang;
        }

        /// <inheritdoc />
        public string GetCodelistCacheFile(string savedDataFilePath, bool saveDataOnFile, string codelistCache, int nodeId, string lang)
        {
            if (!saveDataOnFile)
            {
                // In memory mode the argument is the codelist text itself, returned unchanged.
                return codelistCache;
            }
            else
            {
                var dataFileDirectory = GetPathCacheFileWithLang(savedDataFilePath, nodeId, lang);
                var filePath = Path.Combine(dataFileDirectory, codelistCache); 
                _logger.LogDebug("Read cache file {filePath}", filePath);

                if (!File.Exists(filePath))
                {
                    _logger.LogDebug("Cache file {filePath} does not exists", filePath);
                    return null;
                }

                using (FileStream stream = File.OpenRead(filePath))
                {
                    using (MemoryStream decompressedFileStream = new MemoryStream())
                    {
                        using (GZipStream decompressionStream = new GZipStream(stream, CompressionMode.Decompress))
                        {
                            decompressionStream.CopyTo(decompressedFileStream);
                            // The decoded text ends with the newline SaveCodelistFile wrote after
                            // the content.
                            return Encoding.UTF8.GetString(decompressedFileStream.ToArray());
                        }
                    }
                }
            }
        }

        /// <inheritdoc />
        public string SaveCodelistFile(string savedDataFilePath, bool saveDataOnFile, string codelistCache, int nodeId, string lang)
        {
            if (!saveDataOnFile)
            {
                // In memory mode the content itself is returned, and the caller passes it back as
                // codelistCache to GetCodelistCacheFile.
                return codelistCache;
            }

            string filePath = null;
            string fileName = null;

            try
            {
                var dataFileDirectory = CreateNodeLanguageDirectory(savedDataFilePath, nodeId, lang);

                // Codelist files share the data extension, so their names do not tell them apart
                // from dataflow data files.
                fileName = Path.GetRandomFileName() + DATA_EXTENSION;
                filePath = Path.Combine(dataFileDirectory, fileName);
                while (File.Exists(filePath))
                {
                    fileName = Path.GetRandomFileName() + DATA_EXTENSION;
                    filePath = Path.Combine(dataFileDirectory, fileName);
                }

                using (StreamWriter file = File.CreateText(filePath))
                {
                    file.WriteLine(codelistCache);
                }

                var fileToCompress = new FileInfo(filePath);

                using (FileStream originalFileStream = fileToCompress.OpenRead())
                {
                    using (FileStream compressedFileStream = File.Create(fileToCompress.FullName + GZIP_EXTENSION))
                    {
                        using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            originalFileStream.CopyTo(compressionStream);

                            fileName = fileName + GZIP_EXTENSION;
                        }
                    }
                }
            }
            finally
            {
                SafeFileDelete(filePath);
            }

            // The caller keeps this ".gz" name and passes it, with the same language, to
            // GetCodelistCacheFile or DeleteCodelistCacheFiles.
            return fileName;
        }

        /// <inheritdoc />
        public void DeleteCodelistCacheFiles(string savedDataFilePath, bool saveDataOnFile, List<string> codelistsCache,int nodeId, List<string> langs)
        {
            // In memory mode nothing was written to disk, so there is nothing to delete.
            if (!saveDataOnFile)
            {
                return;
            }

            // The langs entries are paired by index with codelistsCache, following
            // DeleteCacheFiles.
            DeleteCacheFiles(savedDataFilePath, nodeId, langs, codelistsCache);
        }


        public void DeleteNodeCodelistsCacheFiles(string savedDataFilePath, bool saveDataOnFile, int nodeId)
        {
            if (!saveDataOnFile)
            {
                return;
            }
            var nodeBasePath = Path.Combine(this.GetCacheFileBasePath(savedDataFilePath), $"Node{nodeId}");

            if (!Directory.Exists(nodeBasePath))
            {
                return;
            }

            foreach (var langPath in Directory.GetDirectories(nodeBasePath, "Lang*"))
            {
                // The "*" pattern removes every file in each language directory, including
                // dataflow data and catalog files, not only codelists.
                foreach (var codelistPath in Directory.GetFiles(langPath, "*"))
                {
                    File.Delete(codelistPath);
                }
            }
        }
    }
}
