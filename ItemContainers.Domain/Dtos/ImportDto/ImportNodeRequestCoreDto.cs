/*
 * Collects an uploaded import request: a form file with its password and node code, include flags,
 * user view and dashboard values, and view and dashboard titles.
 */
using Microsoft.AspNetCore.Http;

namespace ItemContainers.Domain.Dtos.ImportDto
{
    public class ImportNodeRequestCoreDto
    {
        public string Password { get; set; }
        public IFormFile File { get; set; }
        public string NodeCode { get; set; }
        public bool IncludeNode { get; set; } = true;
        public bool IncludeTemplate { get; set; } = false;
        public bool IncludeView { get; set; } = false;
        public int UserView { get; set; } = 0;
        public bool IncludeDashboards { get; set; } = false;
        public int UserDashboards { get; set; } = 0;
        public bool ToBeImported { get; set; } = false;
        /// <summary>
        /// Unlike ImportNodeDto, which uses ObjectTitle lists, these titles are single strings and
        /// stay null unless set.
        /// </summary>
        public string ViewTittle { get; set; } = null;
        public string DashboardTittle { get; set; } = null;
        public bool NewDashboard { get; set; } = true;
    }
}
