/*
 * Describes a dashboard tree made of uncategorized items and titled categories, each holding its
 * own items, plus tree display settings.
 */
using System.Collections.Generic;

namespace ItemContainers.Domain.Dtos.DashboardDtos
{
    public class DashboardCategoryTreeDto<TCategorizable>
    {
        /// <summary>
        /// Nullable, so a tree can carry no default dashboard id.
        /// </summary>
        public int? DefaultDashboardId { get; set; }
        public bool ExpandCategoryTree { get; set; }
        public List<TCategorizable> UncategorizedDashboards { get; set; }
        public List<DashboardCategoryDto<TCategorizable>> CategorizedDashboards { get; set; }
    }
}
