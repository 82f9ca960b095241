

/*
 * Holds export options: a password plus flags choosing what to include. Only the node and
 * new-dashboard flags default to true.
 */
namespace ItemContainers.Domain.Dtos.ImportDto
{
    public class ExportNodeRequestDto
    {
        public string Password { get; set; }
        public bool IncludeTemplate { get; set; } = false;
        public bool IncludeView { get; set; } = false;
        public bool IncludeDashboards { get; set; } = false;
        public bool IncludeNode { get; set; } = true;
        public bool NewDashboard { get; set; } = true;
    }
}
