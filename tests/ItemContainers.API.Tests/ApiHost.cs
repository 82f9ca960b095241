namespace ItemContainers.API.Tests
{
    using System.Net.Http.Headers;
    using System.Text;
    using System.Text.Json;
    using CoreService;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Xunit;

    // The core-service stand-in on a free loopback port, with the sample users file
    // (admin-token: admin; alice-token: user 2 with ManageConfig on node 1; bob-token: user 3).
    public sealed class CoreServiceFixture : IAsyncLifetime
    {
        public WebApplication App { get; private set; } = null!;

        public async Task InitializeAsync()
        {
            App = CoreServiceApp.Build(new[] { "--urls", "http://127.0.0.1:0", "--UsersFile", Path.Combine(AppContext.BaseDirectory, "users.json") });
            await App.StartAsync();
        }

        public async Task DisposeAsync() => await App.DisposeAsync();
    }

    // The real program on a temporary SQLite file. Its database settings are read from
    // appsettings.json in the working directory, so that file is written in a temporary folder
    // made the working directory while the host starts.
    public sealed class ApiHost : IDisposable
    {
        public WebApplicationFactory<Program> Factory { get; }
        public string Folder { get; } = Directory.CreateTempSubdirectory("ic-api-").FullName;

        public ApiHost(string coreServiceUrl, string prefix = "")
        {
            File.WriteAllText(Path.Combine(Folder, "appsettings.json"), JsonSerializer.Serialize(new
            {
                StorageDirectory = Folder,
                DatabasePrefix = prefix,
                SWAGGER = true,
                Database = new { DbType = "SQLite", ConnectionString = "Data Source=items.db" },
                CoreService = new { Url = coreServiceUrl }
            }));
            var cwd = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Folder);
            try
            {
                Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.UseContentRoot(Folder));
                _ = Factory.Server;
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
        }

        public HttpClient Client(string? token)
        {
            var client = Factory.CreateClient();
            if (token != null)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            return client;
        }

        public static StringContent Json(string json) => new StringContent(json, Encoding.UTF8, "application/json");

        public void Dispose()
        {
            Factory.Dispose();
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(Folder, true);
        }
    }
}
