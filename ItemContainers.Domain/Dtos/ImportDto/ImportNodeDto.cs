/*
 * Holds import settings for one node: include flags, integer user view and dashboard values, the
 * node code, the downloaded node data, and title lists for views and dashboards.
 */
using System.Collections.Generic;

namespace ItemContainers.Domain.Dtos.ImportDto
{
    public class ImportNodeDto
    {
        public bool IncludeNode { get; set; }
        public bool IncludeTemplate { get; set; } = false;
        public bool IncludeView { get; set; } = false;
        public int UserView { get; set; } = 0;
        public bool IncludeDashboards { get; set; } = false;
        public string NodeCode { get; set; } = null;
        public int UserDashboards { get; set; } = 0;
        public DownloadNodeDto NodeDto { get; set; } = null;
        public List<ObjectTitle> ViewTittle { get; set; } = null;
        public List<ObjectTitle> DashboardTittle { get; set; } = null;
        public bool NewDashboard { get; set; } = true;
    }

    /// <summary>
    /// Pairs an integer id with a string-keyed title dictionary and serves as the element type of
    /// both title lists above.
    /// </summary>
    public class ObjectTitle
    {
        public int Id { get; set; }
        public Dictionary<string, string> Tittle { get; set; }
    }
}
