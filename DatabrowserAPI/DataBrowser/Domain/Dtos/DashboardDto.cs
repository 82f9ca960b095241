namespace DataBrowser.Domain.Dtos
{
    using System.Collections.Generic;

    // A dashboard with its title by language, its views and nodes, and its layout as rows of
    // cells.
    public class DashboardDto
    {
        public Dictionary<string, string> Title { get; set; }
        public int UserId { get; set; }
        public List<int> ViewIds { get; set; }
        public List<int> NodeIds { get; set; }
        public DashboardConfigItem[][] DashboardConfig { get; set; }
        public int HubId { get; set; }

        // One cell of the layout.
        public class DashboardConfigItem
        {
        }
    }
}
