/*
 * Reads the user id and administrator flag from a claims principal. Both fall back to a default,
 * -1 or false, when the principal is missing, unauthenticated or has no claims.
 */
using System.Linq;
using System.Security.Claims;

namespace ItemContainers.Domain.Helpers.Utils
{
    public class UtilitySecurity
    {
        public static int GetUserId(ClaimsPrincipal user)
        {
            var uid = -1;
            if (user?.Identity == null || !user.Identity.IsAuthenticated || user?.Claims == null)
            {
                return uid;
            }

            // SingleOrDefault throws InvalidOperationException if more than one uid claim exists;
            // with none the result stays -1.
            var uidClaimValue = user.Claims.Where(c => c.Type == "uid").Select(c => c.Value).SingleOrDefault();
            if (uidClaimValue == null)
            {
                return uid;
            }

            // A non-numeric value makes TryParse set uid to 0, not -1; e.g. "abc" → 0.
            int.TryParse(uidClaimValue, out uid);

            return uid;
        }

        /// <summary>
        /// The role value must equal "Administrator" exactly, with case-sensitive ordinal
        /// comparison.
        /// </summary>
        public static bool IsAdmin(ClaimsPrincipal user)
        {
            var isAdmin = false;
            if (user?.Identity == null || !user.Identity.IsAuthenticated || user?.Claims == null)
            {
                return isAdmin;
            }

            // The first Administrator role claim is enough; the role may be carried more than once.
            var isAdminValue = user.Claims
                .Where(c => c.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/role" &&
                            c.Value == "Administrator")
                .Select(c => c.Value)
                .FirstOrDefault();

            if (isAdminValue != null)
            {
                isAdmin = true;
            }

            return isAdmin;
        }
    }
}
