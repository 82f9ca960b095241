namespace ItemContainers.Domain.Entities.SeedWork
{
    /// <summary>
    /// Marks a domain event that an entity raises.
    /// </summary>
    public interface IPublicEvent
    {
    }
}
