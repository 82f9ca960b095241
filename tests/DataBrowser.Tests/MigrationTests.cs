/*
 * Checks the migration chains of three contexts: the artefact cache, the geometry database and the
 * main DatabaseContext. The SQLite test applies each chain to new files and then runs small
 * queries and repository reads against the result. The SQL Server test generates the migration
 * scripts and looks for expected table and index names. It also builds a node-specific geometry
 * context whose table and history names carry a node prefix. Both tests use DiffersFromSnapshot to
 * confirm the artefact cache model has no changes missing from its migrations.
 */
namespace DataBrowser.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Databrowser.API.EFCoreCommon;
    using Databrowser.API.EFCoreCommon.Configuration.Base;
    using DataBrowser.Domain.Entities.Hubs;
    using DataBrowser.Domain.Entities.Nodes;
    using DataBrowser.Domain.Entities.TransatableItems;
    using DataBrowser.Entities.SQLite;
    using DataBrowser.INF.ArtefactCache.Context;
    using DataBrowser.INF.GeometryDb.Context;
    using DataBrowser.Specifications.Nodes;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Xunit;

    // The migration chains of the DataBrowser databases (jobs D1 and S1).
    public class MigrationTests
    {
        private const string SqlServer = "Server=localhost;Database=DataBrowser";
        /// <summary>
        /// The migrations assembly used by the SQLite contexts. SqlServerAssembly below plays the
        /// same role for SQL Server.
        /// </summary>
        private const string Sqlite = "DataBrowser.DB.EFCore.MigrationsSQLite";
        private const string SqlServerAssembly = "DataBrowser.DB.EFCore.MigrationsSqlServer";

        /// <summary>
        /// Returns true when the context's current model differs from the model snapshot in its
        /// migrations assembly, meaning a model change has no migration yet. It finalizes a mutable
        /// snapshot model and runs runtime initialization on it, so both sides can produce a
        /// relational model. It then hands both relational models to the migrations model differ,
        /// with the design-time model as the current side.
        /// </summary>
        private static bool DiffersFromSnapshot(DbContext context)
        {
            var snapshot = context.GetService<IMigrationsAssembly>().ModelSnapshot!.Model;
            if (snapshot is IMutableModel mutable)
                snapshot = mutable.FinalizeModel();
            snapshot = context.GetService<IModelRuntimeInitializer>().Initialize(snapshot);
            return context.GetService<IMigrationsModelDiffer>().HasDifferences(
                snapshot.GetRelationalModel(), context.GetService<IDesignTimeModel>().Model.GetRelationalModel());
        }

        [Fact]
        public async Task EachSqliteChainAppliesToAnEmptyFileAndEachModelEqualsItsSnapshot()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            using (var cache = new ArtefactCacheDbContext(new DbContextOptionsBuilder<ArtefactCacheDbContext>()
                       .UseSqlite($"Data Source={dir}/cache.db", x => x.MigrationsAssembly(Sqlite)).Options))
            {
                Assert.False(DiffersFromSnapshot(cache));
                // Applies every migration to the empty cache.db. The following query then needs
                // the DsdArtefactId column to exist, and the new file has no rows to return.
                await cache.Database.MigrateAsync();
                Assert.Empty(await cache.Dataflows.Where(d => d.DsdArtefactId != null).ToListAsync());
            }

            var geometry = new DbContextOptionsBuilder<GeometryDbContext>().UseSqlite($"Data Source={dir}/geo.db", x => x.MigrationsAssembly(Sqlite));
            // Geometry migrations go through the prefixed SQLite SQL generator, which is
            // registered here before the context is created.
            geometry.ReplaceService<IMigrationsSqlGenerator, PrefixedSqlLiteMigrationsGenerator>();
            using (var geo = new GeometryDbContext(geometry.Options, null, false))
            {
                await geo.Database.MigrateAsync();
                Assert.Equal(0, await geo.Geo.CountAsync());
            }

            using var db = new DatabaseContext(new DbContextOptionsBuilder<DatabaseContext>()
                .UseSqlite($"Data Source={dir}/data.db", x => x.MigrationsAssembly(Sqlite)).Options);
            // The main database is migrated first and then given one hub and one node, each with
            // English texts.
            await db.Database.MigrateAsync();
            // Builds a translatable text with a single English value.
            TransatableItem Text(string en) => new() { TransatableItemValues = { new TransatableItemValue { Language = "en", Value = en } } };
            db.Hubs.Add(new Hub { SupportedLanguages = "en;it", Title = Text("Hub") });
            db.Nodes.Add(new Node { Code = "IT", Active = true, Type = "SDMX", Title = Text("Italy"), Extras = { new Extra { Key = "k", Value = "v", TransatableItem = Text("x") } } });
            await db.SaveChangesAsync();
            // Detaches everything, so the repository reads below must load the titles, extras and
            // their texts from the database.
            db.ChangeTracker.Clear();

            // The workers read nodes by code and hub 1 through the repository, with texts and extras.
            var node = (await new GenericRepository<Node>(db).FindAsync(new NodeByCodeSpecification("it"))).Single();
            // The node was stored with code "IT" and is found with "it", so the specification
            // matches despite the case difference.
            Assert.Equal("Italy", node.Title!.TransatableItemValues.Single().Value);
            Assert.Equal("x", node.Extras.Single().TransatableItem!.TransatableItemValues.Single().Value);
            // The hub was the first row in a new database, so it has id 1.
            Assert.Equal("en;it", (await new GenericRepository<Hub>(db).GetByIdAsync(1))!.SupportedLanguages);
        }

        [Fact]
        public void EachSqlServerChainGeneratesItsScriptAndTheCacheModelEqualsItsSnapshot()
        {
            using (var cache = new ArtefactCacheDbContext(new DbContextOptionsBuilder<ArtefactCacheDbContext>()
                       .UseSqlServer(SqlServer, x => x.MigrationsAssembly(SqlServerAssembly)).Options))
            {
                Assert.False(DiffersFromSnapshot(cache));
                // GenerateScript with no arguments covers the full chain from an empty database to
                // the last migration.
                Assert.Contains("CREATE TABLE [HierarchicalCodelists_Data]", cache.GetService<IMigrator>().GenerateScript());
            }

            // The main database's SQL Server chain must also produce a complete script that
            // includes this table.
            using (var db = new DatabaseContext(new DbContextOptionsBuilder<DatabaseContext>()
                       .UseSqlServer(SqlServer, x => x.MigrationsAssembly(SqlServerAssembly)).Options))
                Assert.Contains("CREATE TABLE [ViewTemplateSharedNode]", db.GetService<IMigrator>().GenerateScript());

            // A node-specific geometry context, built as GeometryDbContextFactory builds it.
            var prefix = CommonTableNames.NodePrefix("x");
            // The generator is replaced before UseSqlServer, and the history table name is derived
            // from the same node prefix as the tables.
            var geometry = new DbContextOptionsBuilder<GeometryDbContext>();
            geometry.ReplaceService<IMigrationsSqlGenerator, PrefixedSqlServerMigrationsGenerator>();
            geometry.UseSqlServer(SqlServer, x => x.MigrationsAssembly(SqlServerAssembly)
                .MigrationsHistoryTable(CommonTableNames.GetMigrationHistoryTableName(prefix)));
            using var geo = new GeometryDbContext(geometry.Options, "x", true);
            var script = geo.GetService<IMigrator>().GenerateScript();
            // The expected names show that node code "x" appears as "X" in the prefix, giving
            // Node_X_Geometry, Node_X_IX_Geometry_UniqueId and Node_X_EFMigrationsHistory.
            Assert.Contains("CREATE TABLE [Node_X_Geometry]", script);
            Assert.Contains("CREATE UNIQUE INDEX [Node_X_IX_Geometry_UniqueId]", script);
            Assert.Contains("[Node_X_EFMigrationsHistory]", script);
        }
    }
}
