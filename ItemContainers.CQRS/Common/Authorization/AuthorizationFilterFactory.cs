/*
 * Gives the first registered filter whose Type matches, or null when none does; the handlers treat
 * a null filter as a refusal. Registration order decides when two filters share a type.
 */
using ItemContainers.Domain.Enumerations;

namespace ItemContainers.CQRS.Common.Authorization
{
    /// <summary>
    /// Picks among the filters registered for the database prefix.
    /// </summary>
    public class AuthorizationFilterFactory : IAuthorizationFilterFactory
    {
        private readonly IEnumerable<IAuthorizationFilter> _filters;

        public AuthorizationFilterFactory(IEnumerable<IAuthorizationFilter> filters)
        {
            _filters = filters;
        }

        public IAuthorizationFilter? GetFilter(ItemContainerType type)
        {
            return _filters.FirstOrDefault(f => f.Type == type);
        }
    }
}
