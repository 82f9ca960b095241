/*
 * Fixed strings for claim identifiers: the user id claim, the service-user marker and the
 * administrator role name.
 */
namespace ItemContainers.Domain.Constants
{
    public static class ClaimValues
    {
        public const string UserId = "uid";

        public const string ServiceUser = "serviceuser";

        public const string RoleAdministrator = "Administrator";
    }
}
