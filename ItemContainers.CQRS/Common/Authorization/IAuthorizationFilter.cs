using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Enumerations;

namespace ItemContainers.CQRS.Common.Authorization
{
    /// <summary>
    /// Read and write rules of one container type. The caller is the user id given by the core
    /// service (null for an anonymous caller) and whether the core service holds them for admin.
    /// </summary>
    public interface IAuthorizationFilter
    {
        ItemContainerType Type { get; }

        bool CanRead(ItemContainer container, int? userId, bool isAdmin);

        /// <summary>
        /// A null container asks whether the caller may create one of this type.
        /// </summary>
        bool CanWrite(ItemContainer? container, int? userId, bool isAdmin);
    }
}
