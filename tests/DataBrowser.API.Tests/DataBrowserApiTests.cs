/*
 * Integration tests that drive the DataBrowser host of the shared fixture through its HTTP
 * endpoints and, where no endpoint fits, through scoped services such as the mediator and the
 * catalog. Workers are started with POST requests and judged by the rows of the DataflowDataCaches
 * table and by the files under Cache/Node{id}/Lang{language} in the storage folder. All tests
 * share one database and one folder, so each test filters cache entries to its own dataflow, node
 * or criteria key instead of expecting an empty table. Two tests build their own factory: one with
 * SQL Server settings, one with a swapped-in node repository.
 */
namespace DataBrowser.API.Tests
{
    using System.Net;
    using System.Net.Http.Json;
    using DataBrowser.Domain.Entities.DataflowDataCaches;
    using DataBrowser.Domain.Entities.Nodes;
    using DataBrowser.Domain.Interfaces.Repositories;
    using DataBrowser.Entities.SQLite;
    using DataBrowser.Interfaces.Dto.UseCases.Requests;
    using DataBrowser.Interfaces.Workers;
    using DataBrowser.Specifications;
    using DataBrowserAPI.AC.Exceptions;
    using DatabrowserAPI.AC.Serialization;
    using DatabrowserAPI.INF.Domain.Models.Dto;
    using DatabrowserAPI.Interfaces.Mediator;
    using DatabrowserAPI.Interfaces.RequestContext;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Microsoft.AspNetCore.TestHost;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.DependencyInjection;
    using Xunit;

    public class DataBrowserApiTests : IClassFixture<DataBrowserApiFixture>
    {
        private readonly DataBrowserApiFixture _fixture;
        private readonly HttpClient _client;

        public DataBrowserApiTests(DataBrowserApiFixture fixture)
        {
            _fixture = fixture;
            // Redirects are not followed, so the root test sees the 307 and its Location header
            // rather than the page.
            _client = fixture.Factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        }

        private List<DataflowDataCacheInfo> CacheEntries() =>
            _fixture.InScope(sp => sp.GetRequiredService<DatabaseContext>().DataflowDataCaches.AsNoTracking().ToList());

        /// <summary>
        /// Node 1, language "it" and file name f give &lt;storage&gt;/Cache/Node1/Langit/f.
        /// </summary>
        private string CacheFile(DataflowDataCacheInfo entry) =>
            Path.Combine(_fixture.StorageDirectory, "Cache", $"Node{entry.NodeId}", "Lang" + entry.Language, entry.FileName);

        [Fact]
        public async Task D1_Start_MigratesAndRedirectsRoot()
        {
            var response = await _client.GetAsync("/");

            Assert.Equal(HttpStatusCode.TemporaryRedirect, response.StatusCode);
            Assert.EndsWith("/index.html", response.Headers.Location!.ToString());
            // Both database files exist in the storage folder once the first request has started
            // the host.
            Assert.True(File.Exists(Path.Combine(_fixture.StorageDirectory, "DataBrowser.db")));
            Assert.True(File.Exists(Path.Combine(_fixture.StorageDirectory, "ArtefactCache.db")));

            // Hosted under a path base, the base root is redirected too.
            var underBase = new Microsoft.AspNetCore.Http.DefaultHttpContext();
            underBase.Request.Scheme = "http";
            underBase.Request.Host = new Microsoft.AspNetCore.Http.HostString("host");
            underBase.Request.PathBase = "/app";
            underBase.Request.Path = "/";
            new DataBrowser.AC.Middleware.RedirectIndexRequests("index.html").ApplyRule(new Microsoft.AspNetCore.Rewrite.RewriteContext { HttpContext = underBase });
            Assert.Equal("http://host/app/index.html", underBase.Response.Headers.Location.ToString());
        }

        [Fact]
        public void D1_Start_OnSqlServer_MigratesThroughItsConnectionAndWritesNoSqliteFile()
        {
            var storage = Directory.CreateTempSubdirectory("databrowser-sqlserver").FullName;
            // Port 1 with a one-second timeout makes the connection fail quickly, so startup
            // throws a SqlException when factory.Server builds the host.
            using var factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b
                .UseSetting("StorageDirectory", storage)
                .UseSetting("Database:DbType", "SqlServer")
                .UseSetting("Database:ConnectionString", "Server=127.0.0.1,1;Database=DataBrowser;Connect Timeout=1;Encrypt=False"));

            Assert.ThrowsAny<Microsoft.Data.SqlClient.SqlException>(() => factory.Server);
            // The absence of any .db file shows that the SQLite path was not taken, even though
            // the start failed.
            Assert.Empty(Directory.GetFiles(storage, "*.db"));
            Directory.Delete(storage, true);
        }

        [Fact]
        public async Task D2_CatalogCache_WritesACatalogPerActiveNodeAndLanguage()
        {
            (await _client.PostAsync("/Workers/CatalogCache", null)).EnsureSuccessStatusCode();

            // Two active nodes times the hub's two languages give four folders, each with one
            // catalog; inactive node 3 gets no folder.
            foreach (var folder in new[] { "Node1/Langen", "Node1/Langit", "Node2/Langen", "Node2/Langit" })
            {
                Assert.Single(Directory.GetFiles(Path.Combine(_fixture.StorageDirectory, "Cache", folder), "catalog_*.catdata.gz"));
            }
            Assert.False(Directory.Exists(Path.Combine(_fixture.StorageDirectory, "Cache", "Node3")));
            var catalog = await _fixture.InScopeAsync(sp =>
            {
                var context = sp.GetRequiredService<IRequestContext>();
                // Setting the node and the language on the scoped request context makes
                // GetNodeCatalog return node 1's catalog in Italian, which is why the labels below
                // are Italian.
                context.OverwriteNodeId(1);
                context.OverwriteUserLang("it");
                return sp.GetRequiredService<Databrowser.Interfaces.CatalogGeoInfo.IDataBrowserCatalog>().GetNodeCatalog("SDMX");
            });
            var view = DataBrowserJsonSerializer.DeserializeObject<NodeCatalogModelView>(catalog);
            // Each Single asserts that there is exactly one category group, one category and one
            // child category.
            var category = view.CategoryGroups.Single().Categories.Single().ChildrenCategories.Single();
            Assert.Equal("Popolazione", category.Label);
            Assert.Equal("Popolazione residente", view.DatasetMap[Assert.Single(category.DatasetIdentifiers)].Title);
            // The linked dataflow has no category, so it is listed as uncategorized; identifiers
            // here use '+' as the separator.
            Assert.Equal("IT1+DF_POP_LINKED+1.0", view.DatasetUncategorized.Single().Identifier);
        }

        [Fact]
        public async Task D3_TemplateCache_WritesEntriesPerLanguageAndReplacesOldOnes()
        {
            (await _client.PostAsync("/Workers/TemplateCache", null)).EnsureSuccessStatusCode();
            // Only entries for the workspace template's dataflow and criterion are taken, because
            // other tests add entries for the same node.
            var first = CacheEntries().Where(c => c.DataflowId == "IT1,DF_POP,1.0" && c.CriteriaKey == "REF_AREA=ITC").ToList();
            (await _client.PostAsync("/Workers/TemplateCache", null)).EnsureSuccessStatusCode();
            var second = CacheEntries().Where(c => c.DataflowId == "IT1,DF_POP,1.0" && c.CriteriaKey == "REF_AREA=ITC").ToList();

            Assert.Equal(new[] { "en", "it" }, second.Select(c => c.Language).OrderBy(l => l));
            Assert.All(second, c => Assert.True(File.Exists(CacheFile(c))));
            // The second run deleted the files of the first run's entries, so replacing an entry
            // writes a new file and does not reuse the old name.
            Assert.All(first, c => Assert.False(File.Exists(CacheFile(c))));
        }

        [Fact]
        public async Task D4_DataflowCache_FillsEachDataflowAndLanguageOfTheNode()
        {
            (await _client.PostAsync("/Nodes/1/Workers/DataflowCache", null)).EnsureSuccessStatusCode();
            (await _client.PostAsync("/Nodes/99/Workers/DataflowCache", null)).EnsureSuccessStatusCode();

            // An empty criteria key marks whole-dataflow entries and separates them from template
            // entries.
            var entries = CacheEntries().Where(c => c.NodeId == 1 && c.CriteriaKey == "").ToList();
            // Two dataflows times two languages give four entries; under ordinal order
            // "IT1+DF_POP+1.0" sorts first because '+' (0x2B) is below '_' (0x5F).
            Assert.Equal(new[] { "IT1+DF_POP+1.0/en", "IT1+DF_POP+1.0/it", "IT1+DF_POP_LINKED+1.0/en", "IT1+DF_POP_LINKED+1.0/it" },
                entries.Select(c => c.DataflowId + "/" + c.Language).OrderBy(k => k, StringComparer.Ordinal));
            Assert.All(entries, c => Assert.True(File.Exists(CacheFile(c))));
            Assert.DoesNotContain(CacheEntries(), c => c.NodeId == 99);
        }

        [Fact]
        public async Task D5_ExpiredCache_RemovesExpiredEntriesAndTheirFiles()
        {
            (await _client.PostAsync("/Nodes/1/Workers/DataflowCache", null)).EnsureSuccessStatusCode();
            var expired = _fixture.InScope(sp =>
            {
                var db = sp.GetRequiredService<DatabaseContext>();
                var entry = db.DataflowDataCaches.First(c => c.NodeId == 1 && c.CriteriaKey == "");
                // One entry is moved a minute into the past directly in the database, so exactly
                // that entry is expired.
                entry.Expiration = DateTime.UtcNow.AddMinutes(-1);
                db.SaveChanges();
                return entry;
            });

            // The snapshot is taken before the cleanup and also holds entries written by other
            // tests, all still unexpired.
            var fresh = CacheEntries().Where(c => c.Id != expired.Id).ToList();

            (await _client.PostAsync("/Workers/ExpiredCache", null)).EnsureSuccessStatusCode();

            Assert.False(File.Exists(CacheFile(expired)));
            // Every other entry survives, in the same order.
            Assert.Equal(fresh.Select(c => c.Id), CacheEntries().Select(c => c.Id));
            Assert.All(fresh, c => Assert.True(File.Exists(CacheFile(c))));
        }

        [Fact]
        public async Task D7_Geometries_StoredQueriedCountedResolvedAndDropped()
        {
            var geometries = new[]
            {
                new { uniqueId = 1, id = "ITC", label = "Nord-ovest", country = "IT", nutsLevel = 1, source = "test", wkt = "POINT (8 45)", alternativeIds = new[] { "ITC0" }, yearStart = 2000, yearEnd = 9999 },
                new { uniqueId = 2, id = "ITF", label = "Sud", country = "IT", nutsLevel = 1, source = "test", wkt = "POINT (15 40)", alternativeIds = new string[0], yearStart = 2000, yearEnd = 9999 }
            };
            Assert.True(await (await _client.PostAsJsonAsync("/Nodes/IT1/Geometries", geometries)).Content.ReadFromJsonAsync<bool>());

            // The lower-case "itc" still finds ITC, and only ITC.
            var byIds = await _client.GetStringAsync("/Nodes/IT1/Geometries?format=wkt&ids=itc");
            Assert.Contains("POINT (8 45)", byIds);
            Assert.DoesNotContain("POINT (15 40)", byIds);
            // ITC0 is an alternative id of ITC, and the answer keeps the id that was asked for;
            // the year 2022 lies within 2000-9999.
            Assert.Contains("\"id\":\"ITC0\"", await _client.GetStringAsync("/Nodes/IT1/Geometries?format=wkt&ids=ITC0&year=2022"));
            // The year 1990 is before yearStart 2000, so nothing matches.
            Assert.Equal("[]", await _client.GetStringAsync("/Nodes/IT1/Geometries?format=wkt&ids=ITC&year=1990"));
            Assert.Contains("\"exists\":true", await _client.GetStringAsync("/Nodes/IT1/Geometries/All"));
            // Both geometries are at NUTS level 1, so the count is 2.
            Assert.Equal("2", await _client.GetStringAsync("/Nodes/IT1/Geometries/Count?geoLevel=1"));
            // The label lookup answers with the lower-cased label as the key and the id as the
            // value.
            Assert.Contains("\"sud\":\"ITF\"", await _client.GetStringAsync("/Nodes/IT1/Geometries/Ids?labels=Sud&geoLevel=1"));
            Assert.True(await (await _client.DeleteAsync("/Nodes/IT1/Geometries")).Content.ReadFromJsonAsync<bool>());
        }

        /// <summary>
        /// Sends a mediator request inside a fresh scope as if it were made on node 1, with the
        /// request context's ignore-cache flag set.
        /// </summary>
        private Task<T> SendOnNode1<T>(MediatR.IRequest<T> request) => _fixture.InScopeAsync(sp =>
        {
            var context = sp.GetRequiredService<IRequestContext>();
            context.OverwriteNodeId(1);
            context.OverwriteIgnoreCache(true);
            return sp.GetRequiredService<IMediatorService>().Send(request);
        });

        [Fact]
        public async Task DataFromDataflow_LinkedDataflowIsReadFromItsSourceNode_MissingOneIsNotFound()
        {
            // The single ITX row is the one the fixture wrote to node 2's observations file, and
            // it comes back under the source dataflow's id.
            var data = await SendOnNode1(new DataFromDataflowRequest { DataflowId = "IT1+DF_POP_LINKED+1.0", DataCriterias = new() });
            Assert.Equal("IT1+DF_POP+1.0", data.DataflowId);
            Assert.Equal("ITX", Assert.Single(data.Observations)["REF_AREA"]);

            // The comma-separated form of the id is accepted too; with LastNObservations 2, each
            // of the two series gives its last two periods, oldest first, which yields 2022, 2023
            // twice.
            var lastTwo = await SendOnNode1(new DataFromDataflowRequest { DataflowId = "IT1,DF_POP,1.0", DataCriterias = new(), LastNObservations = 2 });
            Assert.Equal(new[] { "2022", "2023", "2022", "2023" }, lastTwo.Observations.Select(o => o["TIME_PERIOD"]));

            var error = await Assert.ThrowsAsync<ClientErrorException>(() =>
                SendOnNode1(new DataFromDataflowRequest { DataflowId = "IT1+MISSING+1.0", DataCriterias = new() }));
            // A dataflow that the node lacks gives a client error with the code
            // DATAFLOW_NOT_FOUND.
            Assert.Equal("DATAFLOW_NOT_FOUND", error.ErrorCode);
        }

        [Fact]
        public async Task ExpiredCacheCleanerWorker_SkipsARunWhileOneIsActive()
        {
            var repository = new GatedNodeRepository();
            // The derived factory swaps in the gated repository, and the lambda hands every scope
            // that same instance so the test can count its calls.
            using var factory = _fixture.Factory.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.AddScoped<IRepository<Node>>(_ => repository)));
            using var scope = factory.Services.CreateScope();
            var worker = scope.ServiceProvider.GetRequiredService<IExpiredCacheCleanerWorker>();

            var running = worker.ClearExpiredDataCache();
            // Waiting for Entered ensures that the first run is inside ListAllAsync before the
            // second run starts.
            await repository.Entered.Task;
            var skipped = worker.ClearExpiredDataCache();
            // This is read before the gate opens; afterwards the second task would complete
            // anyway, and the check would prove nothing.
            var skippedAtOnce = skipped.IsCompleted;
            repository.Gate.SetResult();
            await Task.WhenAll(running, skipped);

            Assert.True(skippedAtOnce);
            // A single call shows that the second run never reached the repository.
            Assert.Equal(1, repository.Calls);
        }

        // Node list that holds each call until the gate opens.
        private class GatedNodeRepository : IRepository<Node>
        {
            /// <summary>
            /// Entered is completed by the first call, and TrySetResult lets later calls pass
            /// without throwing.
            /// </summary>
            public TaskCompletionSource Entered { get; } = new();
            public TaskCompletionSource Gate { get; } = new();
            public int Calls;

            public async Task<IReadOnlyList<Node>> ListAllAsync()
            {
                // Interlocked keeps the count exact if calls overlap on different threads.
                Interlocked.Increment(ref Calls);
                Entered.TrySetResult();
                await Gate.Task;
                return new List<Node>();
            }

            /// <summary>
            /// Only ListAllAsync is expected on this path; any other call fails the test with
            /// NotSupportedException.
            /// </summary>
            public Task<Node?> GetByIdAsync(int id) => throw new NotSupportedException();
            public Task<IReadOnlyList<Node>> FindAsync(ISpecification<Node> specification) => throw new NotSupportedException();
        }
    }
}
