/*
 * Extends the item-container transfer type with a title dictionary and a flag, both unset by
 * default.
 */
using System.Collections.Generic;

namespace ItemContainers.Domain.Dtos.ImportDto
{
    public class ImportDashboardDto: ItemContainerDto
    {
        public Dictionary<string, string> DuplicateTittle { get; set; } = null;
        public bool WasSended { get; set; } = false;
    }
}
