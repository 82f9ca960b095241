/*
 * Configures, prepares and starts the web host. It registers the two EF Core contexts on SQL
 * Server or on SQLite files, the caches, the request context, the mediator handlers, the cache
 * workers and the geometry services. Before serving, one scope migrates both databases and seeds
 * the geometry data. Worker and per-node geometry endpoints are then mapped.
 */
using AutoMapper;
using Databrowse.API.EFCoreCommon.Utils;
using DataBrowser.AC;
using DataBrowser.AC.Caches;
using DataBrowser.AC.Catalog;
using DataBrowser.AC.Context;
using DataBrowser.AC.Middleware;
using DataBrowser.AC.Nodes;
using DataBrowser.AC.UseCases;
using DataBrowser.AC.Workers;
using DataBrowser.AC.Workers.DataflowVariables;
using DataBrowser.API.Workers;
using DataBrowser.Domain.Interfaces.Repositories;
using DataBrowser.Entities.SQLite;
using DataBrowser.INF.ArtefactCache.Context;
using DataBrowser.INF.GeometryDb;
using DataBrowser.INF.GeometryDb.Factory;
using DataBrowser.INF.GeometryDb.Factory.Interfaces;
using DataBrowser.INF.GeometryDb.Manager;
using DataBrowser.INF.GeometryDb.Manager.Interfaces;
using DataBrowser.INF.GeometryDb.Model;
using DataBrowser.Interfaces.Cache;
using DataBrowser.Interfaces.Configuration;
using DataBrowser.Interfaces.Database;
using DataBrowser.Interfaces.Workers;
using DataBrowser.Interfaces.Workers.DataflowVariables;
using Databrowser.API.EndPointConnector.Interfaces;
using Databrowser.API.EndPointConnector.Stub;
using Databrowser.Interfaces.CatalogGeoInfo;
using DatabrowserAPI.AC.CQRS.Mediator;
using DataBrowserAPI.AC.Utility;
using DatabrowserAPI.Interfaces.Domain;
using DatabrowserAPI.Interfaces.Mediator;
using DatabrowserAPI.Interfaces.RequestContext;
using DatabrowserAPI.INF.Domain.Configuration;
using DatabrowserAPI.INF.Domain.Models.Dto;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.EntityFrameworkCore;

// The DataBrowser API: its SQLite databases under StorageDirectory (the content root when blank),
// the cache workers, and the geometries of the nodes.
var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;

// The directory is created on every call if missing. A blank or missing StorageDirectory falls
// back to the content root, so the files land there.
string StoragePath(IServiceProvider provider, string fileName)
{
    var storageDirectory = provider.GetRequiredService<IConfiguration>()["StorageDirectory"];
    if (string.IsNullOrWhiteSpace(storageDirectory))
    {
        storageDirectory = provider.GetRequiredService<IHostEnvironment>().ContentRootPath;
    }
    Directory.CreateDirectory(storageDirectory);
    return Path.Combine(storageDirectory, fileName);
}

// Database: DbType SqlServer puts both contexts on its connection string; else the SQLite files.
var database = builder.Configuration.GetSection("Database").Get<DatabaseConfig>();
// A null Database section or any DbType other than SqlServer, in any case, selects SQLite. With
// SQL Server the file name is ignored, so both contexts share one connection string.
void UseDatabase(IServiceProvider provider, DbContextOptionsBuilder options, string fileName)
{
    if (database?.DbType?.Equals("SqlServer", StringComparison.InvariantCultureIgnoreCase) == true)
    {
        options.UseSqlServer(database.ConnectionString, x => x.MigrationsAssembly("DataBrowser.DB.EFCore.MigrationsSqlServer"));
        return;
    }
    options.UseSqlite($"Data Source={StoragePath(provider, fileName)}", x => x.MigrationsAssembly("DataBrowser.DB.EFCore.MigrationsSQLite"));
}

services.AddDbContext<DatabaseContext>((provider, options) => UseDatabase(provider, options, "DataBrowser.db"));
services.AddDbContext<ArtefactCacheDbContext>((provider, options) => UseDatabase(provider, options, "ArtefactCache.db"));
services.AddScoped(typeof(IRepository<>), typeof(GenericRepository<>));

services.AddHttpContextAccessor();
// Scoped, so each request gets its own context with its own route values and overrides.
services.AddScoped<IRequestContext, RequestContext>();
services.AddSingleton(new MapperConfiguration(mc => mc.AddProfile(new MappingProfileConfiguration())).CreateMapper());
services.AddMediatR(cf => cf.RegisterServicesFromAssembly(typeof(DataFromDataflowHandler).Assembly));
services.AddScoped<IMediatorService, MediatorService>();

// One factory instance serves every request and scope.
services.AddSingleton<IEndPointConnectorFactory, FileEndPointConnectorFactory>();
services.AddScoped<INodeConfigService, NodeConfigService>();
// One file manager instance is shared by the scoped catalog and data caches.
services.AddSingleton<ICacheFile, CacheFileManager>();
// Singleton, so node configurations and dataflow lists stored in one request stay visible to later
// ones.
services.AddSingleton<IDatabrowserMemoryCache, DatabrowserMemoryCache>();
services.AddScoped<IDatabrowserCatalogCache, DatabrowserCatalogCache>();
// Scoped to match the scoped DatabaseContext it depends on.
services.AddScoped<IDataflowDataCache, DataflowDataCache>();
services.AddScoped<IDataBrowserCatalog, DataBrowserCatalog>();

services.AddScoped<ICatalogCacheGenerator, CatalogCacheGenerator>();
services.AddScoped<ITemplateCacheGenerator, TemplateCacheGenerator>();
services.AddScoped<INodeDataflowDataCacheGenerator, NodeDataflowDataCacheGenerator>();
services.AddScoped<IExpiredCacheCleaner, ExpiredCacheCleaner>();
services.AddScoped<IExpiredCacheCleanerWorker, ExpiredCacheCleanerWorker>();
services.AddHostedService<ExpiredCacheCleanerService>();
services.Configure<DataflowVariablesGeneratorWorkerConfig>(builder.Configuration.GetSection("DataflowVariablesGeneratorWorkerConfig"));
services.Configure<GeneralConfig>(builder.Configuration.GetSection("GeneralConfig"));
services.AddScoped<IVariablesExporterFactory, VariablesExporterFactory>();
services.AddScoped<IDataflowVariablesGenerator, DataflowVariablesGenerator>();

services.Configure<GeoDatabaseConfig>(builder.Configuration.GetSection("GeoDatabaseConfig"));
services.AddScoped<IGeometryDbContextFactory, GeometryDbContextFactory>();
services.AddScoped<IGeometryManager, GeometryManager>();
services.AddScoped<IGeoDBFactory, GeoDBFactory>();

var app = builder.Build();
// An empty file name makes Path.Combine return the directory itself, which StoragePath also
// creates.
DataBrowserDirectory.StorageDirectory = StoragePath(app.Services, "");

// The contexts are scoped, so they must be resolved from a scope, not the root provider.
using (var scope = app.Services.CreateScope())
{
    // Migrations and seeding finish before app.Run, so no request meets an unmigrated schema.
    await scope.ServiceProvider.GetRequiredService<DatabaseContext>().Database.RetryMigrateAsync();
    await scope.ServiceProvider.GetRequiredService<ArtefactCacheDbContext>().Database.RetryMigrateAsync();
    await scope.ServiceProvider.GetRequiredService<IGeometryDbContextFactory>().SeedData();
}

app.UseRewriter(new RewriteOptions().Add(new RedirectIndexRequests(app.Configuration["RedirectIndexUrl"])));

app.MapPost("/Workers/CatalogCache", (ICatalogCacheGenerator generator) => generator.RefreshCatalogAsync());
app.MapPost("/Workers/TemplateCache", (ITemplateCacheGenerator generator) => generator.RefreshAllTemplateAsync());
app.MapPost("/Workers/ExpiredCache", (IExpiredCacheCleaner cleaner) => cleaner.ClearExpiredCache());
app.MapPost("/Workers/DataflowVariables", (IDataflowVariablesGenerator generator) => generator.GenerateDataflowVariablesAsync());
// The nodeId route value is not a lambda parameter. It remains readable through RequestContext,
// which looks up the route value nodeId.
app.MapPost("/Nodes/{nodeId:int}/Workers/DataflowCache", (INodeDataflowDataCacheGenerator generator) => generator.RefreshAllDataflowAsync());

// Every route in this group takes the node code from the path, bound to the nodeCode parameter.
var geometries = app.MapGroup("/Nodes/{nodeCode}/Geometries");
geometries.MapPost("", (string nodeCode, List<Geometry> body, IGeometryManager manager) => manager.SaveGeometriesRange(nodeCode, body));
geometries.MapGet("", (string nodeCode, string? format, int? year, string[]? ids, IGeoDBFactory factory) =>
    factory.GetGeoDB().GetGeometriesAsync(nodeCode, null, null, format, new GeometryQueryParameters { GeometryIds = ids }, year, 0));
// The result is split into found and exists and returned as an object with geometries and exists.
geometries.MapGet("/All", async (string nodeCode, IGeometryManager manager) =>
    await manager.GetAllGeometriesAsync(nodeCode) is var (found, exists) ? Results.Ok(new { geometries = found, exists }) : Results.Ok(null));
geometries.MapGet("/Count", (string nodeCode, int geoLevel, int? year, IGeoDBFactory factory) =>
    factory.GetGeoDB().CountGeometriesAsync(nodeCode, geoLevel, null, year));
geometries.MapGet("/Ids", (string nodeCode, string[] labels, int? geoLevel, IGeoDBFactory factory) =>
    factory.GetGeoDB().GetIdsFromLabelsAsync(nodeCode, geoLevel, null, 0, labels));
geometries.MapDelete("", (string nodeCode, IGeometryDbContextFactory factory) => factory.DropGeometryDb(nodeCode));

app.Run();
