using DatabrowserAPI.Interfaces.Permissions;
using ItemContainers.Domain.Users;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ItemContainers.Domain.Authorization
{
    public interface ICoreIntegrationService
    {
        /// <summary>
        /// Null when no user id can be resolved; specificHeaders null means the current request's
        /// headers are used implicitly.
        /// </summary>
        Task<int?> GetUserId(IHeaderDictionary specificHeaders = null);

        /// <summary>
        /// Check the authorization of the user for the given nodes and permission
        /// </summary>
        Task<bool> IsAuthorized(IEnumerable<int> nodeIds, NodePermission auth, IHeaderDictionary specificHeaders = null, bool any = false);

        /// <summary>
        /// Check if the user is authorized on any node
        /// </summary>
        Task<bool> IsAuthorizedOnAnyNode(NodePermission auth, IHeaderDictionary specificHeaders = null);

        /// <summary>
        /// Verify if the user has authorization access for the selected ids and returns a hashset with the nodes with access
        /// </summary>
        Task<HashSet<int>> FilterAuthorized(IEnumerable<int> nodeIds, NodePermission auth, IHeaderDictionary specificHeaders = null);

        /// <summary>
        /// Verify if the user has access to the nodes or has admin and the selected node is on userTree
        /// </summary>
        Task<bool> CanAccessNodes(IEnumerable<int> nodeIds, IHeaderDictionary specificHeaders = null, bool any = false);

        /// <summary>
        /// Access counterpart of FilterAuthorized: returns the ids CanAccessNodes would accept one
        /// by one.
        /// </summary>
        Task<HashSet<int>> FilterAccessNodes(IEnumerable<int> nodeIds, IHeaderDictionary specificHeaders = null);

        Task<bool> IsAdmin(IHeaderDictionary specificHeaders = null);

        /// <summary>
        /// Takes the core service url and headers explicitly, so it can run outside a request;
        /// httpClient null lets the implementation choose one.
        /// </summary>
        Task<List<ExternalNodeInfo>> GetNodes(IHeaderDictionary headerDictionary, ILogger logger, string coreServiceUrl, HttpClient httpClient = null);

        /// <summary>
        /// Same calling rules as GetNodes, returning the user list instead.
        /// </summary>
        Task<List<UserData>> GetUsersasync(IHeaderDictionary headerDictionary, ILogger logger, string coreServiceUrl, HttpClient httpClient = null);

        /// <summary>
        /// Can call generic services and get result back
        /// </summary>
        /// <param name="body">Body to send</param>
        /// <param name="headerDictionary">Currect HeaderDictonaty, needed to do authorization calls.</param>
        /// <param name="serviceMethod">Service type</param>
        /// <param name="method">Method of call HTTP</param>
        /// <returns>Service result as string</returns>
        Task<string> GetGenericServiceAsync(string body, IHeaderDictionary headerDictionary, string serviceMethod, HttpMethod method = null);

        /// <summary>
        /// Can call generic services and get result back
        /// </summary>
        /// <param name="body">Body to send</param>
        /// <param name="headerDictionary">Currect HeaderDictonaty, needed to do authorization calls.</param>
        /// <param name="serviceMethod">Service type</param>
        /// <param name="method">Method of call HTTP</param>
        /// <returns>Service response message</returns>
        Task<HttpResponseMessage> GetGenericServiceRawAsync(string body, IHeaderDictionary headerDictionary, string serviceMethod, HttpMethod method = null);

    }
}
