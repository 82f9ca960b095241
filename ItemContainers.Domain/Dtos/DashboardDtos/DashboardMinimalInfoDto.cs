/*
 * Carries only a dashboard's id and its title as a string-to-string dictionary.
 */
using System.Collections.Generic;

namespace ItemContainers.Domain.Dtos.DashboardDtos
{
    public class DashboardMinimalInfoDto
    {
        public int Id { get; set; }
        public Dictionary<string, string> Title { get; set; }
    }
}
