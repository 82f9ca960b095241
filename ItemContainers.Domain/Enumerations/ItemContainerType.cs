/*
 * Kinds of item container with fixed integer values; CustomPage is zero.
 */
namespace ItemContainers.Domain.Enumerations
{
    public enum ItemContainerType
    {
        CustomPage = 0,
        Dashboard = 1,
        Widget = 2,
        WidgetDashboard = 3,
    }
}
