namespace DatabrowserAPI.Interfaces.RequestContext
{
    // The node, language and cache choice of the current request. Overwrite* replace them for the
    // rest of the scope; *FromCurrentContext keep what the request itself carried.
    public interface IRequestContext
    {
        int NodeId { get; }
        string NodeCode { get; }
        string UserLang { get; }
        bool IgnoreCache { get; }
        int NodeIdFromCurrentContext { get; }
        string NodeCodeFromCurrentContext { get; }
        string UserLangFromCurrentContext { get; }
        bool IgnoreCacheFromCurrentContext { get; }
        void OverwriteNodeId(int nodeId);
        void OverwriteNodeCode(string nodeCode);
        void OverwriteUserLang(string userLang);
        void OverwriteIgnoreCache(bool ignoreCache);
    }
}
