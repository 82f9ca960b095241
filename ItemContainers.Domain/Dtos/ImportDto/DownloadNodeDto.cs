/*
 * Bundles a node with imported dashboards, views and templates, a version number and flags for
 * import outcome and error.
 */
using DataBrowser.Domain.Dtos;

namespace ItemContainers.Domain.Dtos.ImportDto;

public class DownloadNodeDto
{
    public NodeDto Node { get; set; }
    public List<ImportDashboardDto> Dashboard { get; set; }
    public List<ImportViewDto> View { get; set; }
    public List<ImportViewDto> Template { get; set; }
    public int ImportNodeVersion { get; set; }
    public bool WasImported { get; set; }
    public bool HaveError { get; set; }
}
