/*
 * Groups dashboard items of a caller-chosen type under one title held as a string-to-string
 * dictionary.
 */
using System.Collections.Generic;

namespace ItemContainers.Domain.Dtos.DashboardDtos
{
    public class DashboardCategoryDto<TCategorizable>
    {
        public Dictionary<string, string> Title { get; set; }
        public List<TCategorizable> Dashboards { get; set; }
    }
}
