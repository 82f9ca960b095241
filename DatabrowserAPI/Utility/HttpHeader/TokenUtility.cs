namespace DatabrowserAPI.Utility.HttpHeader
{
    using Microsoft.AspNetCore.Http;

    public static class TokenUtility
    {
        /// <summary>
        /// The token of an "Authorization: Bearer ..." header, or null when there is none.
        /// </summary>
        public static string GetBearerTokenFromRequestHeader(IHeaderDictionary headers)
        {
            string authorization = headers?["Authorization"];
            if (string.IsNullOrWhiteSpace(authorization) || !authorization.StartsWith("Bearer ", System.StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return authorization.Substring("Bearer ".Length).Trim();
        }
    }
}
