namespace DataBrowser.Tests
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Threading.Tasks;
    using DataBrowser.INF.GeometryDb;
    using DataBrowser.INF.GeometryDb.Factory;
    using DataBrowser.INF.GeometryDb.Factory.Interfaces;
    using DataBrowser.INF.GeometryDb.Manager;
    using DataBrowser.INF.GeometryDb.Manager.Interfaces;
    using DataBrowser.INF.GeometryDb.Model;
    using DataBrowser.Interfaces.Database;
    using DatabrowserAPI.INF.Domain.Configuration;
    using DatabrowserAPI.INF.Domain.Models.Dto;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Hosting.Internal;
    using Microsoft.Extensions.Logging;
    using Xunit;

    // The geometries of a node (job D7) on SQLite files under a temporary storage directory.
    public class GeometryTests
    {
        [Fact]
        public async Task GeometriesOfANodeAreSavedQueriedCountedResolvedAndDropped()
        {
            var storage = Directory.CreateTempSubdirectory().FullName;
            var logs = new LogCollector();
            var services = new ServiceCollection()
                .AddLogging(b => b.AddProvider(logs))
                .AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["StorageDirectory"] = storage }).Build())
                .AddSingleton<IHostEnvironment>(new HostingEnvironment { ContentRootPath = storage })
                .Configure<GeoDatabaseConfig>(c => { c.GeoType = GeoDatabaseType.Database; c.DbType = "SQLite"; c.ConnectionString = "Data Source=geometry.db"; })
                .AddScoped<IGeometryDbContextFactory, GeometryDbContextFactory>()
                .AddScoped<IGeometryManager, GeometryManager>()
                .AddScoped<IGeoDBFactory, GeoDBFactory>()
                .BuildServiceProvider();
            using var scope = services.CreateScope();
            var manager = scope.ServiceProvider.GetRequiredService<IGeometryManager>();
            var geoDb = scope.ServiceProvider.GetRequiredService<IGeoDBFactory>().GetGeoDB();

            // The first import of a node creates its own file; a second one replaces the shapes.
            Assert.True(await manager.SaveGeometriesRange("it", new[] { new Geometry(1, "OLD", "Old", "IT", 0, "s", "POINT (0 0)", null, 2000, 9999) }));
            Assert.True(File.Exists(Path.Combine(storage, "Node_IT_geometry.db")));
            Assert.True(await manager.SaveGeometriesRange("it", new[]
            {
                new Geometry(1, "IT", "Italia", "IT", 0, "s", "POINT (1 1)", new List<string> { "ITA" }, 2010, 9999),
                new Geometry(2, "ITI4", "Lazio", "IT", 2, "s", "POINT (2 2)", null, 2000, 2009),
                new Geometry(3, "ITI43", "Roma", "IT", 3, "s", "POINT (3 3)", null, 2010, 9999),
                new Geometry(4, "ITI4R", "Roma", "IT", 1, "s", "POINT (4 4)", null, 2010, 9999),
            }));

            Task<List<GeometryDto>?> Get(int? year, params string[] ids) =>
                geoDb.GetGeometriesAsync("it", null, null, "wkt", new GeometryQueryParameters { GeometryIds = ids }, year, 0);
            var byId = (await Get(null, "it"))!.Single();
            Assert.Equal(("IT", "POINT (1 1)"), (byId.Id, byId.WKT));
            var byAlternative = (await Get(null, "ita", "ITI43"))!;
            Assert.Equal(new[] { ("ITI43", 3), ("ITA", 1) }, byAlternative.Select(g => (g.Id, g.UniqueId)));
            Assert.Equal("ITI4", (await Get(2005))!.Single().Id);
            Assert.Equal(new[] { "IT", "ITI43", "ITI4R" }, (await Get(null))!.Select(g => g.Id).OrderBy(i => i));
            Assert.Equal(3, await geoDb.CountGeometriesAsync("it", 0, null, null));
            Assert.Equal(1, await geoDb.CountGeometriesAsync("it", 0, null, 2005));
            Assert.Equal("ITI43", (await geoDb.GetIdsFromLabelsAsync("it", 3, null, 0, "ROMA"))!["roma"]);
            Assert.Equal("ITI4R", (await geoDb.GetIdsFromLabelsAsync("it", 0, null, 0, "roma"))!["roma"]);

            var contextFactory = scope.ServiceProvider.GetRequiredService<IGeometryDbContextFactory>();
            Assert.True(await contextFactory.DropGeometryDb("it"));
            Assert.False(File.Exists(Path.Combine(storage, "Node_IT_geometry.db")));

            // Seeding is written for SQL Server only: on SQLite it logs the failure and returns false.
            Directory.CreateDirectory(Path.Combine(storage, "config"));
            using (var seed = new GZipStream(File.Create(Path.Combine(storage, "config", "GeometrySeed.csv.gz")), CompressionMode.Compress))
                seed.Write("Id,Label\nIT,Italia\n"u8);
            Assert.False(await contextFactory.SeedData());
            Assert.Contains("Geometry table data could not be seeded.", logs.Errors);
        }

        private sealed class LogCollector : ILoggerProvider, ILogger
        {
            public ConcurrentBag<string> Errors { get; } = new();
            public ILogger CreateLogger(string categoryName) => this;
            public void Dispose() { }
            public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
            public bool IsEnabled(LogLevel logLevel) => true;
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
            {
                if (logLevel == LogLevel.Error)
                    Errors.Add(formatter(state, exception));
            }
        }
    }
}
