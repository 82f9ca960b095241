namespace DataBrowser.Interfaces.Cache
{
    // A saved cache file: its name (or the inline JSON) and its size in KB.
    public class CacheFileInfo
    {
        public string FileName { get; set; }
        public long Size { get; set; }
    }
}
