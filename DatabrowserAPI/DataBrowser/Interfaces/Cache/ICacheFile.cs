/*
 * Every member takes the base directory savedDataFilePath, and most of them address files by node
 * id and language. Dataflow data, node catalog JSON and codelists each have their own save, read
 * and delete members. The members for data and codelists also take the saveDataOnFile flag.
 * SaveCacheFile returns a CacheFileInfo, and GetCacheFile reads by a cache file name.
 */
namespace DataBrowser.Interfaces.Cache
{
    using System.Collections.Generic;
    using DatabrowserAPI.Interfaces.Dto;

    // The compressed data, catalog and codelist files of the caches, by node and language.
    public interface ICacheFile
    {
        DataflowData GetCacheFile(string savedDataFilePath, bool saveDataOnFile, string cacheFileName, int nodeId, string lang);
        CacheFileInfo SaveCacheFile(string savedDataFilePath, bool saveDataOnFile, DataflowData dataflowData, int nodeId, string lang);
        string GetCacheFileBasePath(string savedDataFilePath);
        string GetPathCacheFileWithLang(string savedDataFilePath, int nodeId, string lang);
        void DeleteCatalogCacheFiles(string savedDataFilePath, int nodeId);
        /// <summary>
        /// The language and file lists let a single call delete files for several languages of one
        /// node.
        /// </summary>
        void DeleteCacheFiles(string savedDataFilePath, int nodeId, List<string> lstLang, List<string> filesToDelete);
        void SafeFileDelete(string filePath);
        void SaveCatalogCacheFile(string savedDataFilePath, int nodeId, string lang, string nodeCatalogJson);
        string GetCatalogJsonFromCache(string savedDataFilePath, int nodeId, string lang, int expiration);
        void DeleteCatalogJsonFromCache(string savedDataFilePath, int nodeId, string lang);
        string GetCodelistCacheFile(string savedDataFilePath, bool saveDataOnFile, string codelistCache, int nodeId, string lang);
        string SaveCodelistFile(string savedDataFilePath, bool saveDataOnFile, string codelistCache, int nodeId, string lang);
        void DeleteCodelistCacheFiles(string savedDataFilePath, bool saveDataOnFile, List<string> codelistsCache, int nodeId, List<string> langs);
    }
}
