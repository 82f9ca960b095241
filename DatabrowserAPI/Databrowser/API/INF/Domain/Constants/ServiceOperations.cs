namespace Databrowser.API.INF.Domain.Constants
{
    /// <summary>
    /// Paths of the core service operations, relative to CoreServiceConfig.Url.
    /// </summary>
    public static class ServiceOperations
    {
        public static readonly string GetUserId = "Auth/UserId";
        public static readonly string VerifyTokenAnyNode = "Auth/VerifyTokenAnyNode";
        public static readonly string VerifyTokenFilter = "Auth/VerifyTokenFilter";
        public static readonly string VerifyTokenNodeAccessFilter = "Auth/VerifyTokenNodeAccessFilter";
        public static readonly string VerifyTokenAdmin = "Auth/VerifyTokenAdmin";
        public static readonly string Users = "Users";
        public static readonly string Nodes = "Nodes";

        // any: the permission is needed on at least one of the nodes, instead of on all of them.
        public static string VerifyToken(bool any) => any ? "Auth/VerifyToken/Any" : "Auth/VerifyToken";

        public static string VerifyTokenNodeAccess(bool any) => any ? "Auth/VerifyTokenNodeAccess/Any" : "Auth/VerifyTokenNodeAccess";
    }
}
