namespace DataBrowser.Domain.Dtos
{
    using System.Collections.Generic;
    using static DataBrowser.Domain.Dtos.DashboardDto;

    // A dashboard as read from an import file.
    public class ImportDashboardDto
    {
        public Dictionary<string, string> Title { get; set; }
        public int UserId { get; set; }
        public List<int> ViewIds { get; set; }
        public List<int> NodeIds { get; set; }
        public DashboardConfigItem[][] DashboardConfig { get; set; }
        public int HubId { get; set; }
    }
}
