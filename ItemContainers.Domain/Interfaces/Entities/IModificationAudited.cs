/*
 * Adds the nullable id of the last modifying user to the modification timestamp.
 */
namespace ItemContainers.Domain.Interfaces.Entities
{
    public interface IModificationAudited : IHasModificationTime
    {
        long? LastModifierUserId { get; set; }
    }
}
