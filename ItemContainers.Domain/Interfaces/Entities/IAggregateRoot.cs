namespace ItemContainers.Domain.Interfaces.Entities
{
    /// <summary>
    /// Marks the entities that repositories and specifications load directly.
    /// </summary>
    public interface IAggregateRoot
    {
    }
}
