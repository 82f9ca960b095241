namespace DataBrowser.Domain.Dtos
{
    // A dashboard as read from an import file.
    public class ImportDashboardDto : DashboardDto
    {
    }
}
