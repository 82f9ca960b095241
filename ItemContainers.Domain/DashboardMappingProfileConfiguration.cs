using AutoMapper;

namespace ItemContainers.Domain
{
    /// <summary>
    /// Profile for the dashboard-specific maps, added to the same configuration as
    /// MappingProfileConfiguration. The item container jobs need no map beyond those, so it holds
    /// none yet.
    /// </summary>
    public class DashboardMappingProfileConfiguration : Profile
    {
    }
}
