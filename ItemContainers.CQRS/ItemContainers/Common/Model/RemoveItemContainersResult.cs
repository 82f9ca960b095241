/*
 * Three flags for how a removal ended: deleted, not found, unauthorized.
 */
namespace ItemContainers.CQRS.ItemContainers.Common.Model
{
    public class RemoveItemContainersResult
    {
        public bool Deleted { get; set; }

        public bool NotFound { get; set; }

        public bool Unauthorized { get; set; }
    }
}
