/*
 * Builds the EF Core model cache key from the context type. When the context exposes a prefix, the
 * key also carries that prefix and the design-time flag, so each prefix gets its own cached model.
 */
using Databrowser.API.EFCoreCommon.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Databrowser.API.EFCoreCommon.CacheKeyFactories
{
    public class PrefixedCacheKeyFactory : IModelCacheKeyFactory
    {
        public object Create(DbContext context, bool designTime) =>
            context is IPrefixedDbContext dbContext
                ? (context.GetType(), dbContext.Prefix, designTime)
                : (object)context.GetType();

        public object Create(DbContext context) => Create(context, false);
    }
}
