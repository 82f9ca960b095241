/*
 * Tests the ItemContainers EF Core model, its SQLite and SQL Server migration chains, and the
 * AutoMapper profile against real contexts. CreateContext builds a context like the application's
 * for either provider, with an optional table prefix. Each test then either compares the model
 * with a migrations snapshot, migrates a temp SQLite file and round-trips containers through
 * GenericRepository and the mapper, upgrades seeded legacy rows, checks filter rules, or inspects
 * the generated SQL Server script. Each test builds its own contexts and files, so no state is
 * shared between tests.
 */
namespace ItemContainers.Tests
{
    using AutoMapper;
    using Databrowser.API.EFCoreCommon;
    using Databrowser.API.EFCoreCommon.Configuration.Base;
    using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;
    using global::ItemContainers.Domain;
    using global::ItemContainers.Domain.Dtos;
    using global::ItemContainers.Domain.Entities.Filters;
    using global::ItemContainers.Domain.Entities.ItemContainers;
    using global::ItemContainers.Domain.Enumerations;
    using global::ItemContainers.Domain.Specifications.Filter;
    using global::ItemContainers.Domain.Specifications.ItemContainers;
    using global::ItemContainers.Infrastructure;
    using global::ItemContainers.Infrastructure.Infrastructure;
    using global::ItemContainers.Infrastructure.Repositories;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations;
    using Xunit;

    // Groundwork of I1-I7 and S1: the ItemContainers database model, its migration chains and its
    // mapping, with the context options that AddCustomDbContext (007) sets.
    public class ItemContainerDbTests
    {
        /// <summary>
        /// Selects the provider and its migrations assembly. The history table is renamed only when
        /// the prefix is non-blank, so a null prefix keeps the provider's default history table.
        /// The same prefix is also handed to the context through DbContextPrefixService.
        /// </summary>
        private static ItemContainerDBContext CreateContext(bool sqlServer, string connection, string prefix)
        {
            // Lazy-loading proxies make entities read from the database subclasses of the mapped
            // types, which is why the round-trip test compares BaseType rather than GetType().
            var builder = new DbContextOptionsBuilder<ItemContainerDBContext>().UseLazyLoadingProxies();
            if (sqlServer)
            {
                builder.UseSqlServer(connection, o =>
                {
                    o.MigrationsAssembly("ItemContainers.SqlServer");
                    if (!string.IsNullOrWhiteSpace(prefix)) o.MigrationsHistoryTable(CommonTableNames.GetMigrationHistoryTableName(prefix));
                }).ReplaceService<IMigrationsSqlGenerator, PrefixedSqlServerMigrationsGenerator>();
            }
            else
            {
                builder.UseSqlite(connection, o =>
                {
                    o.MigrationsAssembly("ItemContainers.SqlLite");
                    if (!string.IsNullOrWhiteSpace(prefix)) o.MigrationsHistoryTable(CommonTableNames.GetMigrationHistoryTableName(prefix));
                }).ReplaceService<IMigrationsSqlGenerator, PrefixedSqlLiteMigrationsGenerator>();
            }
            return new ItemContainerDBContext(builder.Options, new DbContextPrefixService<ItemContainerDBContext>(prefix));
        }

        /// <summary>
        /// One AutoMapper configuration from MappingProfileConfiguration serves both directions:
        /// DTO to entity before saving, and entity to DTO after reading.
        /// </summary>
        private static IMapper CreateMapper() =>
            new MapperConfiguration(c => c.AddProfile(new MappingProfileConfiguration())).CreateMapper();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Model_HasNoDifferencesFromSnapshot(bool sqlServer)
        {
            // The test issues no query; it only resolves services and compares models, so the
            // connection string just has to be accepted by the provider.
            using var context = CreateContext(sqlServer, sqlServer ? "Server=localhost;Database=none" : "Data Source=:memory:", null);
            var snapshot = context.GetService<IMigrationsAssembly>().ModelSnapshot.Model;
            // A snapshot model can come back mutable; it is finalized and then run through the
            // runtime initializer so the differ compares it on the same footing as the design-time
            // model.
            if (snapshot is IMutableModel mutable) snapshot = mutable.FinalizeModel();
            snapshot = context.GetService<IModelRuntimeInitializer>().Initialize(snapshot, true, null);
            var differences = context.GetService<IMigrationsModelDiffer>().GetDifferences(
                snapshot.GetRelationalModel(), context.GetService<IDesignTimeModel>().Model.GetRelationalModel());
            // Comparing with an empty string makes a failure message list each pending operation
            // type with its table name, instead of only reporting a count.
            Assert.Equal("", string.Join("; ", differences.Select(d => $"{d.GetType().Name} {(d as ITableMigrationOperation)?.Table}")));
        }

        [Fact]
        public async Task SqliteChain_AppliesToEmptyFile_AndContainerSavesAndReadsBack()
        {
            const string prefix = "Dashboards_";
            // A fresh temp file per run keeps the test independent of earlier runs.
            var file = Path.Combine(Path.GetTempPath(), $"ic-{Guid.NewGuid():N}.db");
            // Pooling=false lets the file handle close with the connection, so File.Delete at the
            // end does not find the file still in use.
            var connection = $"Data Source={file};Pooling=false";
            var mapper = CreateMapper();
            // Keys and identifiers are kept per type so a second, fresh context can look each
            // container up again.
            var ids = new Dictionary<ItemContainerType, (int id, Guid identifier)>();
            using (var context = CreateContext(false, connection, prefix))
            {
                await context.Database.MigrateAsync();
                Assert.Empty(await context.Database.GetPendingMigrationsAsync());
                var repository = new GenericRepository<ItemContainer>(context);
                // A dashboard keeps view cells as templates, a widget dashboard as snapshots.
                foreach (var type in new[] { ItemContainerType.Dashboard, ItemContainerType.WidgetDashboard })
                {
                    // The node id is derived from the type so the read-back can tell which
                    // container it is checking.
                    var entity = mapper.Map<ItemContainer>(NewContainer(type, (int)type + 10));
                    entity.SetIndentifier();
                    repository.Add(entity);
                    await repository.SaveChangeAsync();
                    // Key and identifier are read after the save, so they are the values that were
                    // stored.
                    ids[type] = (entity.ItemContainerId, entity.Identifier);
                }
            }
            {
                using var raw = new Microsoft.Data.Sqlite.SqliteConnection(connection);
                raw.Open();
                using var command = raw.CreateCommand();
                // Counts user tables whose names lack the prefix; zero means every table, the
                // migrations history included, was created with the prefix. SQLite returns
                // count(*) as a 64-bit integer, hence 0L.
                command.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'Dashboards_%' AND name NOT LIKE 'sqlite_%'";
                Assert.Equal(0L, command.ExecuteScalar());
            }

            // A new context guarantees entities come from the file rather than the first context's
            // change tracker.
            using (var context = CreateContext(false, connection, prefix))
            {
                var repository = new GenericRepository<ItemContainer>(context);
                foreach (var (type, (id, identifier)) in ids)
                {
                    // Assert.Single requires the specification to match exactly one container for
                    // the saved id.
                    var entity = Assert.Single(await repository.FindAsync(new ItemContainersByIdSpecification(id, true, true, true, true)));
                    Assert.Equal(identifier, new ItemContainersMinimalInfoDto(entity, null, null).Identifier);
                    var dto = mapper.Map<ItemContainerDto>(entity);
                    Assert.Equal("Sales", dto.Title["en"]);
                    Assert.Equal("Vendite", dto.Title["it"]);
                    Assert.Equal(new[] { (int)type + 10 }, dto.SharedOnNodes);
                    var node = Assert.Single(dto.ConfigNodes);
                    Assert.Equal((int)type + 10, node.NodeId);
                    Assert.Equal("Menu", Assert.Single(node.ConfigMenus).Label["en"]);
                    Assert.Equal(1, Assert.Single(dto.ConfigHubs).HubId);
                    Assert.Equal("Area", dto.Filter.Name["en"]);
                    var level = Assert.Single(dto.Filter.Levels);
                    Assert.Equal("Region", level.Label["en"]);
                    Assert.Equal("North", Assert.Single(level.Values["en"]).Description);
                    // Items come back grouped by row: row 0 holds the rich text and the category,
                    // and row 1 holds the view.
                    Assert.Equal("Text", Assert.IsType<ItemRichTextDto>(dto.Item[0][0]).Data["en"]);
                    Assert.Equal("Cat", Assert.IsType<ItemCategoryTemplateDto>(dto.Item[0][1]).Category);
                    var view = Assert.IsType<ItemViewTemplateDto>(dto.Item[1][0]);
                    Assert.Equal(33, view.Id);
                    // Only the widget dashboard returns the dataset id, because its view is saved
                    // as a snapshot; the dashboard's template view maps back with no viewTemplate.
                    Assert.Equal(type == ItemContainerType.WidgetDashboard ? "DF_1" : null, view.viewTemplate?.DatasetId);
                    Assert.Equal(type == ItemContainerType.WidgetDashboard ? typeof(ItemViewSnapshot) : typeof(ItemViewTemplate),
                        entity.Item.Single(i => i.Row == 1).GetType().BaseType);
                }
            }
            // Reached only when every assertion has passed.
            File.Delete(file);
        }

        // A database made before hubs: a container placed twice with no node, once with a menu.
        [Fact]
        public async Task SqliteChain_UpgradesAContainerPlacedTwiceWithNoNode_ToOneHubPlacement()
        {
            var file = Path.Combine(Path.GetTempPath(), $"ic-{Guid.NewGuid():N}.db");
            // No prefix here, so the raw SQL below can use the plain table names.
            using (var context = CreateContext(false, $"Data Source={file};Pooling=false", null))
            {
                var migrator = context.GetService<IMigrator>();
                // Stops the chain at the named migration so rows can be seeded in the older schema
                // before the later migrations run.
                await migrator.MigrateAsync("20240125092205_MaintainabilityFixMigrationEnd");
                // Seeds container 1 with three ConfigNodes rows: row 1 with Hub=1 and no node
                // (menu 'm'), row 2 with Hub=0 and no node (menu 'n'), and row 3 placed on node 5.
                await context.Database.ExecuteSqlRawAsync(
                    "INSERT INTO ItemContainers (ItemContainerId, CreationTime, Identifier, IsPrivate, Type, Weight) VALUES (1, '2024-01-01', '00000000-0000-0000-0000-000000000001', 0, 0, 0);" +
                    "INSERT INTO ConfigNodes (Id, ItemContainerId, Hub, IsHomePage, NodeId, Position) VALUES (1, 1, 1, 0, NULL, 0), (2, 1, 0, 0, NULL, 1), (3, 1, 0, 0, 5, 0);" +
                    "INSERT INTO ConfigNodeMenus (ConfigNodeId, MenuId, [Order]) VALUES (1, 'm', 1), (2, 'n', 1);");
                // Applies every remaining migration on top of the seeded rows.
                await migrator.MigrateAsync();

                // EF Core maps a scalar SqlQueryRaw from a column named Value, hence the alias.
                // Expected after upgrade: one hub placement "1/1", only menu 'm' carried over to
                // it, and only the row on node 5 left in ConfigNodes.
                Assert.Equal(new[] { "1/1" }, await context.Database.SqlQueryRaw<string>("SELECT Id || '/' || HubFk AS Value FROM ConfigHubs").ToListAsync());
                Assert.Equal(new[] { "1/m" }, await context.Database.SqlQueryRaw<string>("SELECT ConfigHubFk || '/' || MenuId AS Value FROM ConfigHubMenus").ToListAsync());
                Assert.Equal(new[] { 5 }, await context.Database.SqlQueryRaw<int>("SELECT NodeId AS Value FROM ConfigNodes").ToListAsync());
            }
            File.Delete(file);
        }

        // The filter of a container: a level with no incoming values keeps its own, and a level
        // with no label leaves the name rule satisfied.
        [Fact]
        public async Task Filter_LevelWithoutIncomingValuesOrLabel()
        {
            var filter = new Filter();
            // SetValues receives only level 2, which matches no level set by SetLevels, so level 1
            // must come out with an empty value list.
            filter.SetLevels(new List<FilterLevels> { new FilterLevels { Level = 1 } });
            filter.SetValues(new List<FilterLevels> { new FilterLevels { Level = 2 } });
            Assert.Empty(Assert.Single(filter.FilterLevels).FiltersValues);

            // The single level has no Label, and the name rule must still pass.
            var result = await new FiltersNameRulesSpecifications().IsSatisfiedAsync(new FilterDto
            {
                Name = new Dictionary<string, string> { ["en"] = "Area" },
                Levels = new List<FilterLevelDto> { new FilterLevelDto { Level = 1 } },
            });
            Assert.True(result.IsSatisfied);
        }

        /// <summary>
        /// Builds one container that exercises every mapped association: two items in row 0 and one
        /// view in row 1, one node with a menu, one hub without menus, one shared node, and a
        /// filter with one level holding one value. Row and Column match each item's position in
        /// the jagged array.
        /// </summary>
        private static ItemContainerDto NewContainer(ItemContainerType type, int nodeId) => new ItemContainerDto
        {
            Type = type,
            Title = new Dictionary<string, string> { ["en"] = "Sales", ["it"] = "Vendite" },
            Item = new ItemDto[][]
            {
                new ItemDto[]
                {
                    new ItemRichTextDto { Type = "itemRichTextDto", Row = 0, Column = 0, Data = new Dictionary<string, string> { ["en"] = "Text" } },
                    new ItemCategoryTemplateDto { Type = "itemCategoryTemplateDto", Row = 0, Column = 1, NodeId = nodeId, Category = "Cat" },
                },
                new ItemDto[]
                {
                    new ItemViewTemplateDto { Type = "itemViewTemplateDto", Row = 1, Id = 33, NodeId = nodeId, viewTemplate = new ViewTemplateDto { DatasetId = "DF_1" } },
                },
            },
            ConfigNodes = new List<ConfigNodesDto>
            {
                new ConfigNodesDto { NodeId = nodeId, ConfigMenus = new List<ConfigMenuDto> { new ConfigMenuDto { MenuId = "m1", Label = new Dictionary<string, string> { ["en"] = "Menu" } } } },
            },
            ConfigHubs = new List<ConfigHubsDto> { new ConfigHubsDto { HubId = 1, ConfigMenus = new List<ConfigMenuDto>() } },
            SharedOnNodes = new HashSet<int> { nodeId },
            Filter = new FilterDto
            {
                Code = "AREA",
                Name = new Dictionary<string, string> { ["en"] = "Area" },
                Levels = new List<FilterLevelDto>
                {
                    new FilterLevelDto
                    {
                        Level = 1,
                        Label = new Dictionary<string, string> { ["en"] = "Region" },
                        Values = new Dictionary<string, List<ValueLevelDto>> { ["en"] = new List<ValueLevelDto> { new ValueLevelDto { Id = "N", Description = "North" } } },
                    },
                },
            },
        };

        [Fact]
        public void SqlServerChain_GeneratesWholeScriptWithPrefix()
        {
            using var context = CreateContext(true, "Server=localhost;Database=none", "Dashboards_");
            // GenerateScript with no arguments produces the script for the whole chain, from an
            // empty database to the last migration.
            var script = context.GetService<IMigrator>().GenerateScript();
            foreach (var migration in context.Database.GetMigrations())
            {
                // Each migration id must appear as an N'' literal, that is, the script records
                // every migration in the history table.
                Assert.Contains($"N'{migration}'", script);
            }
            Assert.Contains("CREATE TABLE [Dashboards_ItemContainers]", script);
            Assert.Contains("INSERT INTO [Dashboards_Nodes]", script);
            // The placeholder constant must not survive anywhere in the script.
            Assert.DoesNotContain(PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX, script);
            // Any unprefixed reference to the container table would show up as a bracketed plain
            // name.
            Assert.DoesNotContain("[ItemContainers]", script);
        }
    }
}
