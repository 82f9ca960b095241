namespace DataBrowser.AC.Context
{
    using DatabrowserAPI.Interfaces.RequestContext;
    using DatabrowserAPI.Utility.HttpHeader;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Routing;

    /// <summary>
    /// The context of one request scope: the node id and code from the route values "nodeId" and
    /// "nodeCode" (or the headers of the same names), the language from Accept-Language ("en" when
    /// none is given) and the "IgnoreCache" header. Outside a request they are 0, null, "en" and
    /// false until overwritten.
    /// </summary>
    public class RequestContext : IRequestContext
    {
        private const string DefaultLang = "en";
        private int? _nodeId;
        private string _nodeCode;
        private string _userLang;
        private bool? _ignoreCache;

        public RequestContext(IHttpContextAccessor httpContextAccessor)
        {
            var httpContext = httpContextAccessor?.HttpContext;
            NodeIdFromCurrentContext = int.TryParse(Read(httpContext, "nodeId"), out var nodeId) ? nodeId : 0;
            NodeCodeFromCurrentContext = Read(httpContext, "nodeCode");
            UserLangFromCurrentContext = LanguageUtility.GetUserLanguage(httpContext?.Request.Headers) ?? DefaultLang;
            IgnoreCacheFromCurrentContext = bool.TryParse(Read(httpContext, "IgnoreCache"), out var ignoreCache) && ignoreCache;
        }

        public int NodeId => _nodeId ?? NodeIdFromCurrentContext;
        public string NodeCode => _nodeCode ?? NodeCodeFromCurrentContext;
        public string UserLang => _userLang ?? UserLangFromCurrentContext;
        public bool IgnoreCache => _ignoreCache ?? IgnoreCacheFromCurrentContext;
        public int NodeIdFromCurrentContext { get; }
        public string NodeCodeFromCurrentContext { get; }
        public string UserLangFromCurrentContext { get; }
        public bool IgnoreCacheFromCurrentContext { get; }

        public void OverwriteNodeId(int nodeId) => _nodeId = nodeId;
        public void OverwriteNodeCode(string nodeCode) => _nodeCode = nodeCode;
        public void OverwriteUserLang(string userLang) => _userLang = userLang;
        public void OverwriteIgnoreCache(bool ignoreCache) => _ignoreCache = ignoreCache;

        private static string Read(HttpContext httpContext, string name)
        {
            var value = httpContext?.GetRouteValue(name)?.ToString();
            if (string.IsNullOrEmpty(value) && httpContext != null && httpContext.Request.Headers.TryGetValue(name, out var header))
            {
                value = header.ToString();
            }
            return value;
        }
    }
}
