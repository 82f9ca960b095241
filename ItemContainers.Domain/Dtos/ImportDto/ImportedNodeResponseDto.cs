/*
 * Returns an imported node id, which is zero unless set, and a dictionary of integer pairs for
 * views.
 */
using System.Collections.Generic;

namespace ItemContainers.Domain.Dtos.ImportDto
{
    public class ImportedNodeResponseDto
    {
        public int NodeId { get; set; } = 0;
        public Dictionary<int, int> ViewsId { get; set; }
    }
}
