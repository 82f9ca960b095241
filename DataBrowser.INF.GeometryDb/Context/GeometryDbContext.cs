/*
 * An Entity Framework Core context for geometry rows, scoped to a node by a table-name prefix. The
 * node code and prefix flag are fixed when the context is built. Prefix is derived from them and
 * passed to every IBaseConfig configuration found in this assembly while the model is built. The
 * default model cache key factory is replaced because the model varies with Prefix. The range
 * helpers cast interface items to the concrete entity and commit in one SaveChanges call.
 */
using System.Reflection;
using Databrowser.API.EFCoreCommon.CacheKeyFactories;
using Databrowser.API.EFCoreCommon.Configuration.Base;
using Databrowser.API.EFCoreCommon.Configuration.Interfaces;
using Databrowser.API.EFCoreCommon.Interfaces;
using DataBrowser.INF.GeometryDb.Configuration;
using DataBrowser.INF.GeometryDb.Context.Interfaces;
using DataBrowser.INF.GeometryDb.Model;
using DatabrowserAPI.Utility.Extensions;
using Microsoft.EntityFrameworkCore;

namespace DataBrowser.INF.GeometryDb.Context;

public class GeometryDbContext : DbContext, IGeometryDbContext, IPrefixedDbContext
{
    private readonly string? _nodeCode;
    private readonly bool _usePrefixes;
    
    public string? NodeCode => _nodeCode;
    /// <summary>
    /// Prefix is null when prefixes are turned off or no node code was given, so the plain table
    /// name is used.
    /// </summary>
    public string? Prefix => _usePrefixes && _nodeCode != null ? CommonTableNames.NodePrefix(_nodeCode) : null;

    public GeometryDbContext(DbContextOptions<GeometryDbContext> options, string? nodeCode = null, bool usePrefixes = true)
        : base(options)
    {
        _nodeCode = nodeCode;
        _usePrefixes = usePrefixes;
    }
    
    /// <summary>
    /// Takes untyped options so that derived contexts can pass options typed for themselves.
    /// </summary>
    protected GeometryDbContext(DbContextOptions options, string? nodeCode = null, bool usePrefixes = true)
        : base(options)
    {
        _nodeCode = nodeCode;
        _usePrefixes = usePrefixes;
    }

    public DbSet<Geometry> Geo { get; set; }
    public IQueryable<Model.Interfaces.IGeometry> Geometries => Geo;
    
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        base.OnConfiguring(optionsBuilder);
        // The default cache key takes no account of Prefix, so a model built for one node could
        // otherwise be reused for another.
        optionsBuilder.ReplaceService<Microsoft.EntityFrameworkCore.Infrastructure.IModelCacheKeyFactory,
                PrefixedCacheKeyFactory>();
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);
        
        // Get all configurations
        var configurations = Assembly.GetExecutingAssembly().ExportedTypes.Where(x =>
            x != null && x.IsClass && !x.IsAbstract &&                    
            x.IsAssignableToGenericType(typeof(IBaseConfig<,>))
        ).SelectMany(x => x.GetInterfaces()).Where(x => x != null && x.IsAssignableToGenericType(typeof(IBaseConfig<,>)));
        
        foreach (var config in configurations)
        {
            // Calls the interface's first public method statically, with Prefix as its only
            // argument, to get a configured instance.
            var configInstance = config.GetMethods().First()?.Invoke(null, new object?[] { Prefix });
            if (configInstance != null && configInstance is IBaseConfig)
            {
                // The entity type is known only at runtime, so dynamic picks the matching generic
                // ApplyConfiguration overload.
                builder.ApplyConfiguration((dynamic)configInstance);
            }
        }
    }

    public async Task<bool> SaveRangeChangesAsync(IEnumerable<Model.Interfaces.IGeometry> geometries, 
        CancellationToken cancellationToken = default)
    {
        // Cast is lazy, so an item that is not a Geometry throws when the sequence is first
        // enumerated.
        var entities = geometries.Cast<Geometry>();
        // Empty input returns false and nothing is saved.
        if (entities == null || !entities.Any())
        {
            return false;
        }
        if (Geo != null)
        {
            await Geo.AddRangeAsync(entities, cancellationToken);
        }
        // Save changes to the datasets
        return (await SaveChangesAsync(cancellationToken)) > 0;
    }
    
    public async Task<bool> RemoveAllRangeAsync(IEnumerable<Model.Interfaces.IGeometry> geometries, 
        CancellationToken cancellationToken = default)
    {
        var entities = geometries.Cast<Geometry>();
        // Unlike saving, empty input counts as success.
        if (entities == null || !entities.Any())
        {
            return true;
        }
        RemoveRange(entities);
        // Save changes to the datasets
        return (await SaveChangesAsync(cancellationToken)) > 0;
    }

    public Microsoft.EntityFrameworkCore.Infrastructure.DatabaseFacade GetDatabase() => Database;
}
