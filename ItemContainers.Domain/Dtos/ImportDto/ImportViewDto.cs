/*
 * Extends the view template transfer type with the same title dictionary and flag that
 * ImportDashboardDto adds, both unset by default.
 */
using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;

using System.Collections.Generic;

namespace ItemContainers.Domain.Dtos.ImportDto
{
    public class ImportViewDto: ViewTemplateDto
    {
        public Dictionary<string, string> DuplicateTittle { get; set; } = null;
        public bool WasSended { get; set; } = false;
    }
}
