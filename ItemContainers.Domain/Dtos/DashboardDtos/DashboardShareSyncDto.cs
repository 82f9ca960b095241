/*
 * Pairs one dashboard id with a map from integer node keys to boolean share flags.
 */
using System.Collections.Generic;

namespace ItemContainers.Domain.Dtos.DashboardDtos
{
    public class DashboardShareSyncDto
    {
        public int DashboardId { get; set; }
        public Dictionary<int, bool> NodeDashboardShare { get; set; }
    }
}
