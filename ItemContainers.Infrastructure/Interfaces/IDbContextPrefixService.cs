namespace ItemContainers.Infrastructure.Interfaces;

/// <summary>
/// Exposes the prefix to be used in the database context and attached to all <see cref="Microsoft.EntityFrameworkCore.DbSet{TEntity}"/> objects.
/// </summary>
public interface IDbContextPrefixService
{
    /// <summary>
    /// Text attached to every DbSet in the context, so several contexts can keep separate tables in
    /// one database.
    /// </summary>
    string Prefix { get; }
}
