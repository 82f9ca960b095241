/*
 * Starts the DataBrowser host once per test class through WebApplicationFactory, with its storage
 * in a fresh temporary folder, and seeds the database through a service scope before any test
 * runs. The node endpoints are folders of JSON files. InScope and InScopeAsync give each call its
 * own scope, disposed when the call ends, so anything they return must not depend on scoped
 * services.
 */
namespace DataBrowser.API.Tests
{
    using DataBrowser.Domain.Entities.Hubs;
    using DataBrowser.Domain.Entities.Nodes;
    using DataBrowser.Domain.Entities.ViewTemplates;
    using DataBrowser.Entities.SQLite;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Microsoft.Extensions.DependencyInjection;

    // The program on a temporary storage folder, with the sample node as node 1, a copy of it
    // holding one other observation as node 2, an inactive node 3, hub 1 in "en" and "it", and a
    // workspace template on node 1.
    public class DataBrowserApiFixture : IDisposable
    {
        public string StorageDirectory { get; } = Directory.CreateTempSubdirectory("databrowser").FullName;
        public WebApplicationFactory<Program> Factory { get; }

        public DataBrowserApiFixture()
        {
            var sample = Path.Combine(AppContext.BaseDirectory, "SampleNode");
            var node2 = Directory.CreateDirectory(Path.Combine(StorageDirectory, "Node2Endpoint")).FullName;
            File.Copy(Path.Combine(sample, "artefacts.json"), Path.Combine(node2, "artefacts.json"));
            // This single row, with REF_AREA ITX, is filed under the dataflow id IT1+DF_POP+1.0,
            // the id the tests query.
            File.WriteAllText(Path.Combine(node2, "observations.json"),
                "{\"IT1+DF_POP+1.0\":[{\"REF_AREA\":\"ITX\",\"INDICATOR\":\"POP\",\"TIME_PERIOD\":\"2023\",\"OBS_VALUE\":\"1\"}]}");

            Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b
                .UseSetting("StorageDirectory", StorageDirectory)
                .UseSetting("ExpiredCacheCleanerWorker:IntervalMinutes", "0"));
            // Reading Factory.Services builds and starts the host, so the database is in place
            // before the seed rows are added.
            using var scope = Factory.Services.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
            db.Nodes.AddRange(
                new Node { NodeId = 1, Code = "IT1", Active = true, Type = "SDMX", EndPoint = sample, CriteriaSelectionMode = "FilterBased" },
                new Node { NodeId = 2, Code = "IT2", Active = true, Type = "SDMX", EndPoint = node2 },
                new Node { NodeId = 3, Code = "OFF", Active = false, Type = "SDMX", EndPoint = sample });
            db.Hubs.Add(new Hub { HubId = 1, SupportedLanguages = "en;it" });
            // This criterion appears as the cache key REF_AREA=ITC that the template-cache test
            // looks for.
            db.ViewTemplates.Add(new ViewTemplate { DatasetId = "IT1,DF_POP,1.0", Type = "Workspace", NodeFK = 1, UserFK = 1,
                Criteria = "[{\"Id\":\"REF_AREA\",\"FilterValues\":[\"ITC\"]}]" });
            db.SaveChanges();
        }

        public T InScope<T>(Func<IServiceProvider, T> action)
        {
            using var scope = Factory.Services.CreateScope();
            return action(scope.ServiceProvider);
        }

        public async Task<T> InScopeAsync<T>(Func<IServiceProvider, Task<T>> action)
        {
            using var scope = Factory.Services.CreateScope();
            // Awaiting inside the using keeps the scope alive until the task ends; returning the
            // task without awaiting it would dispose the scope while the work is still running.
            return await action(scope.ServiceProvider);
        }

        public void Dispose()
        {
            // The host is disposed first, so it is stopped before the folder holding its databases
            // is deleted.
            Factory.Dispose();
            Directory.Delete(StorageDirectory, true);
        }
    }
}
