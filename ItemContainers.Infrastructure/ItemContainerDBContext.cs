/*
 * Defines the EF Core context for item containers, filters and their configurations, with the
 * table mapping varied by a per-context prefix. The prefix comes from the injected service and is
 * passed to every configuration class found by reflection while the model is built. A replaced
 * cache key factory makes EF choose which cached model to use, so differently prefixed contexts
 * can coexist.
 */
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.Filters;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Infrastructure.Configurations;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using IConfig = Databrowser.API.EFCoreCommon.Configuration.Interfaces.IBaseConfig;
using ItemContainers.Infrastructure.Interfaces;
using ItemContainers.Domain.Entities.External;
using DatabrowserAPI.Utility.Extensions;
using Databrowser.API.EFCoreCommon.Configuration.Interfaces;
using Databrowser.API.EFCoreCommon.Interfaces;

namespace ItemContainers.Infrastructure
{
    public class ItemContainerDBContext : DbContext, IPrefixedDbContext
    {
        private readonly IDbContextPrefixService _prefixService;

        /// <summary>
        /// Null when no prefix service was given; that null is then handed to every configuration.
        /// </summary>
        public string? Prefix => _prefixService?.Prefix;
        public ItemContainerDBContext(DbContextOptions<ItemContainerDBContext> options,
            IDbContextPrefixService<ItemContainerDBContext> prefixService)
            : base(options)
        {
            _prefixService = prefixService;
        }

        /// <summary>
        /// Non-generic overload, for derived contexts that supply their own options and prefix
        /// service.
        /// </summary>
        protected ItemContainerDBContext(DbContextOptions options, IDbContextPrefixService prefixService)
            : base(options)
        {
            _prefixService = prefixService;
        }

        //ItemContainers
        public DbSet<ItemContainer> ItemContainers { get; set; }
        public DbSet<Item> ItemContainerItems { get; set; }
        public DbSet<ConfigNodes> ConfigNodes { get; set; }
        public DbSet<ConfigNodeMenu> ConfigNodeMenus { get; set; }

        //Filters
        public DbSet<Filter> Filters { get; set; }
        public DbSet<FilterLevels> FilterLevels { get; set; }
        public DbSet<FiltersValues> FiltersValues { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            //Ignore base config classes
            modelBuilder.Ignore<ConfigBase>();
            // The base and generic classes are ignored, so EF maps only the concrete derived
            // entities, each through its own configuration.
            modelBuilder.Ignore<ConfigMenuBase>();

            //Ignore External-Entities
            modelBuilder.Ignore<AssignableBase>();

            //Ignore generic class(es)
            modelBuilder.Ignore<CategoryBase>();

            // Finds every concrete exported class in this assembly that implements IBaseConfig<,>
            // and takes the interfaces of each that match the same generic type.
            foreach (var type in Assembly.GetExecutingAssembly().ExportedTypes
                .Where(x => x != null && x.IsClass && !x.IsAbstract && x.IsAssignableToGenericType(typeof(IBaseConfig<,>)))
                .SelectMany(x => x.GetInterfaces())
                .Where(x => x != null && x.IsAssignableToGenericType(typeof(IBaseConfig<,>))))
            {
                // Invokes the first method of each such interface with no target, so it must be
                // static, passing Prefix. Its result is used as the configuration.
                var configuration = type.GetMethods().First().Invoke(null, new object[] { Prefix });

                if (configuration != null && configuration is IConfig)
                {
                    // The dynamic cast binds ApplyConfiguration at run time to the object's real
                    // type, which is unknown at compile time.
                    modelBuilder.ApplyConfiguration(((dynamic)configuration));
                }
            }
        }

        /// <summary>
        /// EF Core normally caches one model per context type, so OnModelCreating runs once. The
        /// replacement factory decides the cache key instead.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            //Required to enabled database per-customer
            optionsBuilder.ReplaceService<Microsoft.EntityFrameworkCore.Infrastructure.IModelCacheKeyFactory, Databrowser.API.EFCoreCommon.CacheKeyFactories.PrefixedCacheKeyFactory>();

            base.OnConfiguring(optionsBuilder);
        }
    }
}
