using ItemContainers.Domain.Enumerations;

namespace ItemContainers.CQRS.Common.Authorization
{
    public interface IAuthorizationFilterFactory
    {
        /// <summary>
        /// The filter registered for the type, or null when this instance serves no such type.
        /// </summary>
        IAuthorizationFilter? GetFilter(ItemContainerType type);
    }
}
