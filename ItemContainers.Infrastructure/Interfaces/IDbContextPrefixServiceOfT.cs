using Microsoft.EntityFrameworkCore;

namespace ItemContainers.Infrastructure.Interfaces;

/// <summary>
/// The prefix service of one context type, so each context type gets its own prefix.
/// </summary>
public interface IDbContextPrefixService<T> : IDbContextPrefixService where T : DbContext
{
}
