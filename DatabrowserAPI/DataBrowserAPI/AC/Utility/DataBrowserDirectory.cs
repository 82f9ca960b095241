namespace DataBrowserAPI.AC.Utility
{
    using System.IO;

    // The files folder of the data browser, under the storage directory that the program sets at start.
    public static class DataBrowserDirectory
    {
        public static string StorageDirectory { get; set; }

        public static string GetFileDirPath()
        {
            return Path.Combine(StorageDirectory ?? Directory.GetCurrentDirectory(), "Files");
        }
    }
}
