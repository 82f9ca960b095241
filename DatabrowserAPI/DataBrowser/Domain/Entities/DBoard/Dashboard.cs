/*
 * This is the stored form of a dashboard. It holds related objects and raw text, whereas
 * DashboardDto carries ids, a title dictionary and a grid of cells.
 */
namespace DataBrowser.Domain.Entities.DBoard
{
    using System.Collections.Generic;
    using DataBrowser.Domain.Entities.Nodes;
    using DataBrowser.Domain.Entities.TransatableItems;
    using DataBrowser.Domain.Entities.ViewTemplates;

    // A dashboard of views; DashboardConfig holds its layout as JSON text.
    public class Dashboard
    {
        public TransatableItem? Title { get; set; }
        public int UserFk { get; set; }
        public ICollection<ViewTemplate> Views { get; set; }
        public ICollection<Node> Nodes { get; set; }
        /// <summary>
        /// In DashboardDto this is a DashboardConfigItem[][] grid, so converting between the two
        /// needs a JSON serialization step.
        /// </summary>
        public string DashboardConfig { get; set; }
        public int HubFk { get; set; }
    }
}
