/*
 * Holds one fixed prefix string, typed by the context it serves so each context can be given its
 * own.
 */
using ItemContainers.Infrastructure.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace ItemContainers.Infrastructure.Infrastructure
{
    public class DbContextPrefixService<T>:IDbContextPrefixService<T>, IDbContextPrefixService where T:DbContext
    {
        public string Prefix { get; protected set; }

        public DbContextPrefixService(string prefix) => Prefix = prefix;
    }
}
