/*
 * Calls a remote core service over HTTP for the current caller to get the user id, check
 * permissions or access on nodes, filter sets of node ids, test admin rights, list users and
 * nodes, and forward other requests. Each method takes the bearer token and language from headers
 * passed in or from the current request. It joins the configured base URL and an operation path,
 * then sends through HttpUtils with a client from the factory. The check methods count a call that
 * completes as a grant and any exception as a denial, which they log. The filter methods return
 * the service's set, or an empty set on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Databrowser.API.INF.Domain.Constants;
using DatabrowserAPI.AC.Serialization;
using DatabrowserAPI.INF.Domain.Authorization;
using DatabrowserAPI.INF.Domain.Configuration;
using DatabrowserAPI.INF.Http;
using DatabrowserAPI.Interfaces.Permissions;
using DatabrowserAPI.Utility.HttpHeader;
using ItemContainers.Domain.Users;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace ItemContainers.Domain.Authorization
{
    /// <summary>
    /// Holds only injected services and keeps no per-call state, so each method builds its token,
    /// language, address and client again from scratch.
    /// </summary>
    public class CoreIntegrationService : ICoreIntegrationService
    {
        /// <summary>
        /// Supplies the current request's headers when a caller passes none, and the current
        /// response for GetResponseFromContext.
        /// </summary>
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ILogger<CoreIntegrationService> _logger;
        /// <summary>
        /// Read through CurrentValue on every call, so a changed base URL is used on the next
        /// request without rebuilding this service.
        /// </summary>
        private readonly IOptionsMonitor<CoreServiceConfig> _coreServiceConfig;
        /// <summary>
        /// Each method asks the factory for its own client rather than keeping one in a field.
        /// </summary>
        private readonly IHttpClientFactory _httpClientFactory;

        public CoreIntegrationService(IHttpContextAccessor httpContextAccessor,
                                      ILogger<CoreIntegrationService> logger,
                                      IOptionsMonitor<CoreServiceConfig> coreServiceConfig,
                                      IHttpClientFactory httpClientFactory)
        {
            _httpContextAccessor = httpContextAccessor;
            _logger = logger;
            _coreServiceConfig = coreServiceConfig;
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Returns the integer the core service sends back for the caller's token, or null when the
        /// body is not an integer or the call throws.
        /// </summary>
        public async Task<int?> GetUserId(IHeaderDictionary specificHeaders = null)
        {
            // Falls back to the current request's headers, which needs a live HttpContext; code
            // running outside a request must pass headers explicitly.
            if (specificHeaders is null)
            {
                specificHeaders = _httpContextAccessor.HttpContext.Request.Headers;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(specificHeaders);
            var language = LanguageUtility.GetUserLanguage(specificHeaders);

            var coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

            // The operation path is joined to the normalized base URL by plain string
            // concatenation before the Uri is built.
            var requestUri = new Uri(coreServiceUrl + ServiceOperations.GetUserId);

            try
            {
                using var client = _httpClientFactory.CreateClient();
                // A GET with no body; the response text is parsed below and not checked in any
                // other way.
                var result = await HttpUtils.SendRequestasync(requestUri, HttpMethod.Get, token, null, AuthType.Undefined, language, client, GetResponseFromContext());
                // A body of "42" gives 42, while text that does not parse as an int reaches the
                // null return below without any log entry.
                if (int.TryParse(result, out var userId))
                {
                    return userId;
                }
            }
            catch (Exception e)
            {
                // Failures are logged with the full request address and the method returns null
                // instead of throwing.
                string errorMessage = HttpUtils.GetExceptionMessage(e);
                _logger.LogError("Exception while connecting to Url : {requestUri} : {msg}", requestUri, errorMessage);
            }

            return null;
        }


        /// <summary>
        /// Asks the core service whether the caller holds permission auth on the given nodes; the
        /// any flag picks the path through ServiceOperations.VerifyToken. Only whether the send
        /// throws decides the result.
        /// </summary>
        public async Task<bool> IsAuthorized(IEnumerable<int> nodeIds, NodePermission auth, IHeaderDictionary specificHeaders = null, bool any = false)
        {
            // An empty id list is treated as authorized and never reaches the service.
            if (!nodeIds.Any())
            {
                return true;
            }
            if (specificHeaders is null)
            {
                specificHeaders = _httpContextAccessor.HttpContext.Request.Headers;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(specificHeaders);
            var language = LanguageUtility.GetUserLanguage(specificHeaders);

            // Each id becomes one entry carrying the permission's enum name, so ids 3 and 7 give
            // two entries that differ only in NodeId.
            var nodeAuthorizations = nodeIds?.Select(x => new NodeAuthorization
            {
                NodeId = x,
                Authorization = auth.ToString()
            }).ToList();

            if (nodeAuthorizations == null)
            {
                nodeAuthorizations = new List<NodeAuthorization>();
                nodeAuthorizations.Add(new NodeAuthorization
                {
                    Authorization = auth.ToString(),
                    NodeId = null
                });
            }

            var data = DataBrowserJsonSerializer.SerializeObject(nodeAuthorizations, true);
            var payload = new StringContent(data, Encoding.UTF8, "application/json");
            Uri requestUri;
            // The outer try/finally makes sure the payload is disposed on every exit, including
            // the early false return from the inner catch.
            try
            {
                var coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

                requestUri = new Uri(coreServiceUrl + ServiceOperations.VerifyToken(any));

                try
                {
                    using var client = _httpClientFactory.CreateClient();
                    // The response body is ignored; reaching the lines after this call is what
                    // counts as authorization.
                    await HttpUtils.SendRequestasync(requestUri, HttpMethod.Post, token, payload, AuthType.Undefined, language, client, GetResponseFromContext());
                }
                catch (Exception e)
                {
                    string errorMessage = HttpUtils.GetExceptionMessage(e);
                    _logger.LogError("Exception while connecting to Url : {requestUri} : {msg}", requestUri, errorMessage);
                    // Any exception, whether from the network or thrown inside the send helper,
                    // turns into a denial after logging.
                    return false;
                }
            }
            finally
            {
                payload?.Dispose();
            }

            // Reached only when the send completed without throwing.
            _logger.LogDebug("Request authorized");
            return true;
        }

        /// <summary>
        /// Checks whether the caller holds permission auth on at least one node, without naming
        /// any; the body is only the serialized permission name.
        /// </summary>
        public async Task<bool> IsAuthorizedOnAnyNode(NodePermission auth, IHeaderDictionary specificHeaders = null)
        {
            if (specificHeaders is null)
            {
                specificHeaders = _httpContextAccessor.HttpContext.Request.Headers;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(specificHeaders);
            var language = LanguageUtility.GetUserLanguage(specificHeaders);

            // The JSON body is the serialized permission name alone, not a list of node entries.
            var data = DataBrowserJsonSerializer.SerializeObject(auth.ToString(), true);
            var payload = new StringContent(data, Encoding.UTF8, "application/json");
            Uri requestUri;
            try
            {
                var coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

                requestUri = new Uri(coreServiceUrl + ServiceOperations.VerifyTokenAnyNode);

                try
                {
                    using var client = _httpClientFactory.CreateClient();
                    await HttpUtils.SendRequestasync(requestUri, HttpMethod.Post, token, payload, AuthType.Undefined, language, client, GetResponseFromContext());
                }
                catch (Exception e)
                {
                    string errorMessage = HttpUtils.GetExceptionMessage(e);
                    _logger.LogError("Exception while connecting to Url : {requestUri} : {msg}", requestUri, errorMessage);
                    // As with the per-node check, any failure to complete the call counts as not
                    // authorized.
                    return false;
                }
            }
            finally
            {
                payload?.Dispose();
            }

            _logger.LogDebug("Request authorized");
            return true;
        }

        /// <summary>
        /// Returns the subset of nodeIds on which the caller holds permission auth, as reported
        /// back by the core service.
        /// </summary>
        public async Task<HashSet<int>> FilterAuthorized(IEnumerable<int> nodeIds, NodePermission auth, IHeaderDictionary specificHeaders = null)
        {
            // Empty input gives back an empty set without contacting the service.
            if (!nodeIds.Any())
            {
                return nodeIds.ToHashSet();
            }

            if (specificHeaders is null)
            {
                specificHeaders = _httpContextAccessor.HttpContext.Request.Headers;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(specificHeaders);
            var language = LanguageUtility.GetUserLanguage(specificHeaders);

            // Builds the same id-and-permission entries as IsAuthorized, but posts them to the
            // filter operation.
            var nodeAuthorizations = nodeIds?.Select(x => new NodeAuthorization
            {
                NodeId = x,
                Authorization = auth.ToString()
            }).ToList();

            if (nodeAuthorizations == null)
            {
                nodeAuthorizations = new List<NodeAuthorization>();
                nodeAuthorizations.Add(new NodeAuthorization
                {
                    Authorization = auth.ToString(),
                    NodeId = null
                });
            }

            var data = DataBrowserJsonSerializer.SerializeObject(nodeAuthorizations, true);
            var payload = new StringContent(data, Encoding.UTF8, "application/json");
            Uri requestUri;
            try
            {
                var coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

                requestUri = new Uri(coreServiceUrl + ServiceOperations.VerifyTokenFilter);

                try
                {
                    using var client = _httpClientFactory.CreateClient();
                    // The reply is read as node authorization entries and reduced to their ids,
                    // with a null id becoming -1; repeated ids collapse in the set. A reply that
                    // deserializes to null makes Select throw, and that lands in the catch.
                    return JsonConvert.DeserializeObject<List<NodeAuthorization>>(await HttpUtils.SendRequestasync(requestUri, HttpMethod.Post, token, payload, AuthType.Undefined, language, client, GetResponseFromContext())).Select(x => x.NodeId ?? -1).ToHashSet();
                }
                catch (Exception e)
                {
                    string errorMessage = HttpUtils.GetExceptionMessage(e);
                    _logger.LogError("Exception while connecting to Url : {requestUri} : {msg}", requestUri, errorMessage);
                    // On any failure the caller gets an empty set, which reads the same as having
                    // no authorized nodes.
                    return new();
                }
            }
            finally
            {
                payload?.Dispose();
            }
        }

        /// <summary>
        /// Checks whether the caller can access the given nodes, either all or any depending on the
        /// flag passed to VerifyTokenNodeAccess. Unlike IsAuthorized, it sends the bare ids with no
        /// permission attached.
        /// </summary>
        public async Task<bool> CanAccessNodes(IEnumerable<int> nodeIds, IHeaderDictionary specificHeaders = null, bool any = false)
        {
            if (!nodeIds.Any())
            {
                // No ids means nothing to check, so the call succeeds without a request.
                return true;
            }

            if (specificHeaders is null)
            {
                specificHeaders = _httpContextAccessor.HttpContext.Request.Headers;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(specificHeaders);
            var language = LanguageUtility.GetUserLanguage(specificHeaders);

            nodeIds ??= new List<int>() { -1 };

            // The body is a plain JSON array of the ids, such as [3,7].
            var data = DataBrowserJsonSerializer.SerializeObject(nodeIds, true);
            var payload = new StringContent(data, Encoding.UTF8, "application/json");
            Uri requestUri;
            try
            {
                var coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

                requestUri = new Uri(coreServiceUrl + ServiceOperations.VerifyTokenNodeAccess(any));

                try
                {
                    using var client = _httpClientFactory.CreateClient();
                    // Only completion matters here too; the reply content is discarded.
                    await HttpUtils.SendRequestasync(requestUri, HttpMethod.Post, token, payload, AuthType.Undefined, language, client, GetResponseFromContext());
                }
                catch (Exception e)
                {
                    string errorMessage = HttpUtils.GetExceptionMessage(e);
                    _logger.LogError("Exception while connecting to Url : {requestUri} : {msg}", requestUri, errorMessage);
                    // A failed or rejected call denies access instead of throwing.
                    return false;
                }
            }
            finally
            {
                payload?.Dispose();
            }

            _logger.LogDebug("Request authorized");
            return true;
        }

        /// <summary>
        /// Returns the ids among nodeIds that the caller can access, as the core service reports
        /// them.
        /// </summary>
        public async Task<HashSet<int>> FilterAccessNodes(IEnumerable<int> nodeIds, IHeaderDictionary specificHeaders = null)
        {
            if (!nodeIds.Any())
            {
                // Empty input short-circuits to an empty set.
                return nodeIds.ToHashSet();
            }

            if (specificHeaders is null)
            {
                specificHeaders = _httpContextAccessor.HttpContext.Request.Headers;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(specificHeaders);
            var language = LanguageUtility.GetUserLanguage(specificHeaders);

            nodeIds ??= new List<int>() { -1 };

            var data = DataBrowserJsonSerializer.SerializeObject(nodeIds, true);
            var payload = new StringContent(data, Encoding.UTF8, "application/json");
            Uri requestUri;
            try
            {
                var coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

                requestUri = new Uri(coreServiceUrl + ServiceOperations.VerifyTokenNodeAccessFilter);

                try
                {
                    using var client = _httpClientFactory.CreateClient();
                    // Unlike FilterAuthorized, the reply is read directly as a set of ints, so no
                    // null-to -1 mapping applies.
                    return JsonConvert.DeserializeObject<HashSet<int>>(await HttpUtils.SendRequestasync(requestUri, HttpMethod.Post, token, payload, AuthType.Undefined, language, client, GetResponseFromContext()));
                }
                catch (Exception e)
                {
                    string errorMessage = HttpUtils.GetExceptionMessage(e);
                    _logger.LogError("Exception while connecting to Url : {requestUri} : {msg}", requestUri, errorMessage);
                    // Failure yields an empty set, indistinguishable from a caller who can access
                    // none of the nodes.
                    return new HashSet<int>();
                }
            }
            finally
            {
                payload?.Dispose();
            }
        }

        /// <summary>
        /// Returns true when the admin check call completes, false when it throws; the request is a
        /// POST with no body.
        /// </summary>
        public async Task<bool> IsAdmin(IHeaderDictionary specificHeaders = null)
        {
            if (specificHeaders is null)
            {
                specificHeaders = _httpContextAccessor.HttpContext.Request.Headers;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(specificHeaders);
            var language = LanguageUtility.GetUserLanguage(specificHeaders);

            string coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

            var requestUri = new Uri(coreServiceUrl + ServiceOperations.VerifyTokenAdmin);

            try
            {
                using var client = _httpClientFactory.CreateClient();
                // Whether the token is an admin is inferred only from the call finishing without
                // an exception.
                await HttpUtils.SendRequestasync(requestUri, HttpMethod.Post, token, null, AuthType.Undefined, language, client, GetResponseFromContext());
            }
            catch (Exception e)
            {
                string errorMessage = HttpUtils.GetExceptionMessage(e);
                _logger.LogError("Exception while connecting to Url : {requestUri} : {msg}", requestUri, errorMessage);
                return false;
            }

            _logger.LogDebug("Request authorized");
            return true;
        }

        /// <summary>
        /// Fetches the user list from a core service. Unlike the other methods it uses the logger,
        /// base URL and HttpClient passed in, not the injected ones or configuration. It returns
        /// null for null headers, a missing token or a failed call.
        /// </summary>
        public async Task<List<UserData>> GetUsersasync(
            IHeaderDictionary headerDictionary,
            ILogger logger,
            string coreServiceUrl,
            HttpClient httpClient = null)
        {
            if (headerDictionary is null)
            {
                // Here headers are required: this method never falls back to the current request.
                logger.LogError("Header dictionary is null.");
                return null;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(headerDictionary);
            var language = LanguageUtility.GetUserLanguage(headerDictionary);

            // A missing or empty token skips the remote call entirely and returns null, logged
            // only at debug level.
            if (string.IsNullOrEmpty(token))
            {
                logger.LogDebug("Token not defined");
                return null;
            }

            // The URL passed in is normalized the same way as the configured one elsewhere.
            coreServiceUrl = HttpUtils.FixServiceUrl(coreServiceUrl);
            var requestUri = new Uri(coreServiceUrl + ServiceOperations.Users);

            List<UserData> users;
            try
            {
                // The client is handed over exactly as given, including when the optional argument
                // was left null.
                users = JsonConvert.DeserializeObject<List<UserData>>(await HttpUtils.SendRequestasync(requestUri, HttpMethod.Get, token, null, AuthType.Undefined, language, httpClient, GetResponseFromContext()));
            }
            catch (Exception e)
            {
                string errorMessage = HttpUtils.GetExceptionMessage(e);
                // The base URL and operation path are logged as separate values rather than as the
                // joined Uri.
                logger.LogError("Exception while connecting to Url : {coreServiceUrl}{Users} : {msg}", coreServiceUrl, ServiceOperations.Users, errorMessage);
                return null;
            }

            logger.LogDebug("Request authorized");

            return users;
        }

        /// <summary>
        /// Same flow as GetUsersasync, but reads the node list from the Nodes operation; null means
        /// bad headers, no token, or a failed call.
        /// </summary>
        public async Task<List<ExternalNodeInfo>> GetNodes(
            IHeaderDictionary headerDictionary,
            ILogger logger,
            string coreServiceUrl,
            HttpClient httpClient = null)
        {
            if (headerDictionary is null)
            {
                logger.LogError("Header dictionary is null.");
                return null;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(headerDictionary);
            var language = LanguageUtility.GetUserLanguage(headerDictionary);

            // Without a token there is nothing to authenticate with, so the service is not
            // contacted.
            if (string.IsNullOrEmpty(token))
            {
                logger.LogDebug("Token not defined");
                return null;
            }

            coreServiceUrl = HttpUtils.FixServiceUrl(coreServiceUrl);
            var requestUri = new Uri(coreServiceUrl + ServiceOperations.Nodes);

            List<ExternalNodeInfo> externalNodes;
            try
            {
                // The whole reply body is deserialized as a list of external node descriptions.
                externalNodes = JsonConvert.DeserializeObject<List<ExternalNodeInfo>>(await HttpUtils.SendRequestasync(requestUri, HttpMethod.Get, token, null, AuthType.Undefined, language, httpClient, GetResponseFromContext()));
            }
            catch (Exception e)
            {
                string errorMessage = HttpUtils.GetExceptionMessage(e);
                logger.LogError("Exception while connecting to Url : {coreServiceUrl}{Users} : {msg}", coreServiceUrl, ServiceOperations.Nodes, errorMessage);
                return null;
            }

            logger.LogDebug("Request authorized");

            return externalNodes;
        }

        /// <summary>
        /// Forwards an arbitrary body to any operation path on the configured core service and
        /// returns the reply text, or null on failure. serviceMethod is appended to the base URL as
        /// is.
        /// </summary>
        public async Task<string> GetGenericServiceAsync(
            string body,
            IHeaderDictionary headerDictionary,
            string serviceMethod,
            HttpMethod method = null)
        {
            // Headers must be supplied; a null dictionary returns null rather than using the
            // current request.
            if (headerDictionary is null)
            {
                _logger.LogError("Header dictionary is null.");
                return null;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(headerDictionary);
            var language = LanguageUtility.GetUserLanguage(headerDictionary);

            var coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

            var requestUri = new Uri(coreServiceUrl + serviceMethod);

            try
            {
                // Defaulting to POST comes before anything in the try that can throw, so the catch
                // can always read method.Method.
                method ??= HttpMethod.Post;
                // A null body sends no content; otherwise the text is sent as UTF-8 JSON
                // unchanged.
                StringContent content = body == null ? null : new StringContent(body, Encoding.UTF8, "application/json");
                var client = _httpClientFactory.CreateClient();
                return await HttpUtils.SendRequestasync(requestUri, method, token, content, AuthType.Undefined, language, client, GetResponseFromContext());
            }
            catch (Exception e)
            {
                // Errors are logged with the address and HTTP verb and then swallowed, so callers
                // see only a null result.
                string errorMessage = HttpUtils.GetExceptionMessage(e);
                _logger.LogError("Exception while connecting to Url : {requestUri} with method {method} : {msg}", requestUri, method.Method, errorMessage);
                _logger.LogDebug("Request authorized");
                return null;
            }
        }

        /// <summary>
        /// Like GetGenericServiceAsync but returns the raw HttpResponseMessage from
        /// SendRequestRawasync, so callers can inspect status and headers themselves.
        /// </summary>
        public async Task<HttpResponseMessage> GetGenericServiceRawAsync(
            string body,
            IHeaderDictionary headerDictionary,
            string serviceMethod,
            HttpMethod method = null)
        {
            // A null header dictionary still returns null instead of throwing, unlike failures
            // during the send.
            if (headerDictionary is null)
            {
                _logger.LogError("Header dictionary is null.");
                return null;
            }

            var token = TokenUtility.GetBearerTokenFromRequestHeader(headerDictionary);
            var language = LanguageUtility.GetUserLanguage(headerDictionary);

            var coreServiceUrl = HttpUtils.FixServiceUrl(_coreServiceConfig.CurrentValue.Url);

            var requestUri = new Uri(coreServiceUrl + serviceMethod);

            try
            {
                method ??= HttpMethod.Post;
                StringContent content = body == null ? null : new StringContent(body, Encoding.UTF8, "application/json");
                var client = _httpClientFactory.CreateClient();
                // The response message is returned to the caller, who then owns it.
                return await HttpUtils.SendRequestRawasync(requestUri, method, token, content, AuthType.Undefined, language, client, GetResponseFromContext());
            }
            catch (Exception e)
            {
                string errorMessage = HttpUtils.GetExceptionMessage(e);
                _logger.LogError("Exception while connecting to Url : {requestUri} with method {method} : {msg}", requestUri, method.Method, errorMessage);
                _logger.LogDebug("Request authorized");

                // Unlike the string variant, failures are logged and then rethrown with their
                // original stack trace, so callers must handle them.
                throw;
            }
        }

        /// <summary>
        /// Gives the current HTTP response for the send helper only while its headers are not yet
        /// sent. It returns null if there is no accessor, context or response, or if the response
        /// has started and evenIfStarted is false. Every call in this class uses the default, so a
        /// response that has started is never passed on.
        /// </summary>
        private HttpResponse GetResponseFromContext(bool evenIfStarted = false)
        {
            return _httpContextAccessor?.HttpContext?.Response == null || (!evenIfStarted && _httpContextAccessor.HttpContext.Response.HasStarted) ? null : _httpContextAccessor.HttpContext.Response;
        }
    }
}
