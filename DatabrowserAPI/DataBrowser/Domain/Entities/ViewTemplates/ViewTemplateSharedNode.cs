namespace DataBrowser.Domain.Entities.ViewTemplates
{
    // A node a view is shared on.
    public class ViewTemplateSharedNode
    {
        public int ViewTemplateId { get; set; }
        public int NodeId { get; set; }
    }
}
