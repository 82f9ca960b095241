using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Enumerations;

namespace ItemContainers.CQRS.Common.Authorization
{
    /// <summary>
    /// Read: a container that is not private, or the owner's, or any for an admin. Write: any
    /// signed-in user creates; the owner or an admin changes and deletes.
    /// </summary>
    public abstract class SpecificAuthorizationFilter : IAuthorizationFilter
    {
        public abstract ItemContainerType Type { get; }

        public virtual bool CanRead(ItemContainer container, int? userId, bool isAdmin)
        {
            return !container.IsPrivate || isAdmin || (userId != null && container.UserFk == userId);
        }

        public virtual bool CanWrite(ItemContainer? container, int? userId, bool isAdmin)
        {
            return isAdmin || (userId != null && (container == null || container.UserFk == userId));
        }
    }

    public class DashboardSpecificAuthorizationFilter : SpecificAuthorizationFilter
    {
        public override ItemContainerType Type => ItemContainerType.Dashboard;
    }

    /// <summary>
    /// Custom pages are written by admins only.
    /// </summary>
    public class CustomPageSpecificAuthorizationFilter : SpecificAuthorizationFilter
    {
        public override ItemContainerType Type => ItemContainerType.CustomPage;

        public override bool CanWrite(ItemContainer? container, int? userId, bool isAdmin)
        {
            return isAdmin;
        }
    }

    public class WidgetSpecificAuthorizationFilter : SpecificAuthorizationFilter
    {
        public override ItemContainerType Type => ItemContainerType.Widget;
    }

    public class WidgetDashboardSpecificAuthorizationFilter : SpecificAuthorizationFilter
    {
        public override ItemContainerType Type => ItemContainerType.WidgetDashboard;
    }
}
