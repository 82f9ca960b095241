/*
 * Runs the item containers program against a local core service app and checks listing, creation,
 * reading, editing and deletion over HTTP. Hosts starts the core service first and then one
 * ApiHost on its URL. All tests in the class share that host, and therefore its database. Each
 * test puts its own word in its titles ("I2", "Rules", "Own" and so on), and the list checks
 * filter on that word to ignore containers left by other tests. Requests are made as Alice, Bob,
 * Admin or without a token. Create, CreateId and Get wrap the HTTP calls and JSON parsing.
 */
namespace ItemContainers.API.Tests
{
    using System.Net;
    using System.Text.Json;
    using Microsoft.Data.Sqlite;
    using Microsoft.Extensions.DependencyInjection;
    using Xunit;
    using static ApiHost;

    /// <summary>
    /// Class fixture that owns both hosts. Start order matters because ApiHost needs the core
    /// service's URL, and disposal runs in reverse order.
    /// </summary>
    public sealed class Hosts : IAsyncLifetime
    {
        public CoreServiceFixture Core { get; } = new();
        public ApiHost Api { get; private set; } = null!;
        /// <summary>
        /// The address the core service bound at start, including the port it picked.
        /// </summary>
        public string CoreUrl => Core.App.Urls.First();

        public async Task InitializeAsync()
        {
            await Core.InitializeAsync();
            Api = new ApiHost(CoreUrl);
        }

        public async Task DisposeAsync()
        {
            Api.Dispose();
            await Core.DisposeAsync();
        }
    }

    // Jobs I1-I7 through the real program, with the core-service stand-in answering its calls.
    public class ItemContainersApiTests : IClassFixture<Hosts>
    {
        /// <summary>
        /// Bearer tokens understood by the core service's users file.
        /// </summary>
        private const string Alice = "alice-token", Bob = "bob-token", Admin = "admin-token";
        private readonly Hosts _hosts;

        public ItemContainersApiTests(Hosts hosts) => _hosts = hosts;

        /// <summary>
        /// Builds a Dashboard body. Title must be a raw JSON object and extra is pasted in as-is,
        /// so it must begin with a comma. For example, Body("{\"en\":\"D\"}") gives
        /// {"type":"Dashboard","title":{"en":"D"}}.
        /// </summary>
        private static string Body(string title, string extra = "") =>
            $$"""{"type":"Dashboard","title":{{title}}{{extra}}}""";

        /// <summary>
        /// Posts the body to the controller path, which defaults to Dashboards, with an optional
        /// token.
        /// </summary>
        private async Task<HttpResponseMessage> Create(string? token, string body, string controller = "Dashboards") =>
            await _hosts.Api.Client(token).PostAsync(controller, Json(body));

        /// <summary>
        /// A successful POST returns the new container's identifier as its body. The numeric id is
        /// then read from the Identifier route. If either call fails, Json is null and reading
        /// Value throws, which fails the calling test.
        /// </summary>
        private async Task<int> CreateId(string token, string body, string controller = "Dashboards")
        {
            var identifier = await (await Create(token, body, controller)).Content.ReadAsStringAsync();
            return (await Get(token, $"{controller}/Identifier/{identifier}")).Json!.Value.GetProperty("id").GetInt32();
        }

        /// <summary>
        /// Parses the body only for success codes. Tests that expect errors therefore check Status,
        /// since Json is null for them.
        /// </summary>
        private async Task<(HttpStatusCode Status, JsonElement? Json)> Get(string? token, string path)
        {
            var response = await _hosts.Api.Client(token).GetAsync(path);
            var text = await response.Content.ReadAsStringAsync();
            return (response.StatusCode, response.IsSuccessStatusCode ? JsonDocument.Parse(text).RootElement : null);
        }

        [Fact]
        public async Task I1_Start_MigratesAnEmptyDatabase_AndThePrefixChoosesTheServedTypes()
        {
            // A second host with its own folder and database, sharing the same core service. The
            // "Dashboards_" prefix is prepended to the table names.
            using var prefixed = new ApiHost(_hosts.CoreUrl, "Dashboards_");
            using var db = new SqliteConnection($"Data Source={Path.Combine(prefixed.Folder, "items.db")}");
            db.Open();
            var command = db.CreateCommand();
            command.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = 'Dashboards_ItemContainers'";
            // SQLite returns count(*) as a 64-bit integer, hence 1L.
            Assert.Equal(1L, command.ExecuteScalar());
            using (var scope = prefixed.Factory.Services.CreateScope())
            {
                // The plain connection opens the file the context migrated.
                var connection = scope.ServiceProvider.GetRequiredService<System.Data.IDbConnection>();
                // The settings give the relative "items.db", yet the registered connection points
                // at the file inside the host's folder.
                Assert.Equal(Path.Combine(prefixed.Folder, "items.db"), new SqliteConnectionStringBuilder(connection.ConnectionString).DataSource);
            }
            Assert.Equal(HttpStatusCode.OK, (await prefixed.Client(null).GetAsync("swagger/swagger/swagger.json")).StatusCode);

            // Only the dashboard filter is registered for this prefix.
            Assert.Equal(HttpStatusCode.Created, (await prefixed.Client(Admin).PostAsync("Dashboards", Json(Body("""{"en":"D"}""")))).StatusCode);
            // With the prefix, POST CustomPages is refused even for the admin, while the
            // unprefixed host below accepts the same request.
            Assert.Equal(HttpStatusCode.Unauthorized, (await prefixed.Client(Admin).PostAsync("CustomPages", Json("""{"type":"CustomPage","title":{"en":"P"}}"""))).StatusCode);
            Assert.Equal(HttpStatusCode.Created, (await Create(Admin, """{"type":"CustomPage","title":{"en":"P"}}""", "CustomPages")).StatusCode);
        }

        [Fact]
        public async Task I2_List_ShowsPublicContainersAndTheCallersOwn()
        {
            await CreateId(Alice, Body("""{"en":"I2 public"}"""));
            // Two of Alice's dashboards, the second one private.
            await CreateId(Alice, Body("""{"en":"I2 private"}""", ",\"isPrivate\":true"));

            // Returns the English titles of the listed dashboards, keeping only this test's "I2"
            // entries.
            async Task<string[]> Titles(string? token) => (await Get(token, "Dashboards")).Json!.Value.EnumerateArray()
                .Select(c => c.GetProperty("title").GetProperty("en").GetString()!).Where(t => t.StartsWith("I2")).ToArray();
            // The owner and the admin see the private container; Bob and anonymous callers see
            // only the public one.
            Assert.Equal(new[] { "I2 public", "I2 private" }, await Titles(Alice));
            Assert.Equal(new[] { "I2 public", "I2 private" }, await Titles(Admin));
            Assert.Equal(new[] { "I2 public" }, await Titles(Bob));
            Assert.Equal(new[] { "I2 public" }, await Titles(null));

            // Bob, as a signed-in caller, sees each container's owner name. Anonymous listings
            // carry no owner field at all.
            var owners = (await Get(Bob, "Dashboards")).Json!.Value.EnumerateArray().Select(c => c.GetProperty("owner").GetString()).ToArray();
            Assert.Contains("alice", owners);
            Assert.All((await Get(null, "Dashboards")).Json!.Value.EnumerateArray(), c => Assert.False(c.TryGetProperty("owner", out _)));
        }

        [Fact]
        public async Task I3_I4_I5_Create_ThenGetByIdAndByIdentifier()
        {
            // One grid row with a rich-text cell containing a script tag and a view-template cell.
            // It also adds a menu placement on node 1 and a share with node 2.
            var response = await Create(Alice, Body("""{"en":"I3 Sales","it":"I3 Vendite"}""", """
                ,"item":[[{"type":"itemRichTextDto","data":{"en":"<p>Hi<script>alert(1)</script></p>"}},
                          {"type":"itemViewTemplateDto","id":7,"nodeId":1,"viewTemplate":{"datasetId":"DF"}}]],
                "configNodes":[{"type":"ConfigNodesDto","nodeId":1,"configMenus":[{"menuId":"m","order":1,"label":{"en":"Menu"}}]}],
                "sharedOnNodes":[2]
                """));
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            var identifier = await response.Content.ReadAsStringAsync();

            // Read anonymously, which works because the container is not private.
            var byIdentifier = (await Get(null, $"Dashboards/Identifier/{identifier}")).Json!.Value;
            var byId = (await Get(null, $"Dashboards/{byIdentifier.GetProperty("id").GetInt32()}")).Json!.Value;
            // Both routes must return identical JSON.
            Assert.Equal(byIdentifier.ToString(), byId.ToString());
            Assert.Equal("I3 Vendite", byId.GetProperty("title").GetProperty("it").GetString());
            // The stored user is Alice's user id, 2.
            Assert.Equal(2, byId.GetProperty("userId").GetInt32());
            var cells = byId.GetProperty("item")[0];
            // The script element is stripped from the rich text, while the surrounding markup is
            // kept.
            Assert.Equal("<p>Hi</p>", cells[0].GetProperty("data").GetProperty("en").GetString());
            Assert.Equal(7, cells[1].GetProperty("id").GetInt32());
            Assert.Equal("Menu", byId.GetProperty("configNodes")[0].GetProperty("configMenus")[0].GetProperty("label").GetProperty("en").GetString());
            Assert.Equal(2, byId.GetProperty("sharedOnNodes")[0].GetInt32());
        }

        [Fact]
        public async Task I6_Edit_RenamesStoresTheSentGridAndReplacesPlacementsAndShares()
        {
            // Starts with cells "a" and "b", a placement on node 1 and a share with node 1.
            var id = await CreateId(Alice, Body("""{"en":"I6 Old"}""", ""","item":[[{"type":"itemRichTextDto","data":{"en":"a"}},{"type":"itemRichTextDto","column":1,"data":{"en":"b"}}]]"""
                + ""","configNodes":[{"type":"ConfigNodesDto","nodeId":1}],"sharedOnNodes":[1]"""));
            var stored = (await Get(Alice, $"Dashboards/{id}")).Json!.Value.GetProperty("item")[0];
            // The first stored cell's itemId is sent back in the edit to mark that cell as kept.
            var kept = stored[0].GetProperty("itemId").GetInt32();
            // The edit sends the kept cell with new data, a new cell "c" in column 2, weight 4 and
            // share [2]. It omits cell "b" and sends no configNodes.
            var edit = await _hosts.Api.Client(Alice).PutAsync($"Dashboards/{id}", Json(Body("""{"en":"I6 New"}""",
                $$$""","weight":4,"item":[[{"type":"itemRichTextDto","itemId":{{{kept}}},"data":{"en":"changed"}},"""
                + """{"type":"itemRichTextDto","column":2,"data":{"en":"c"}}]],"sharedOnNodes":[2]""")));
            Assert.Equal(HttpStatusCode.OK, edit.StatusCode);
            // A successful edit answers with the container id as its body.
            Assert.Equal($"{id}", await edit.Content.ReadAsStringAsync());

            var dto = (await Get(Alice, $"Dashboards/{id}")).Json!.Value;
            Assert.Equal("I6 New", dto.GetProperty("title").GetProperty("en").GetString());
            Assert.Equal(4, dto.GetProperty("weight").GetInt32());
            var cells = dto.GetProperty("item").EnumerateArray().SelectMany(row => row.EnumerateArray()).ToArray();
            // The kept cell still shows "a", not the "changed" text sent with it. Cell "b" is gone
            // and "c" is added.
            Assert.Equal(new[] { "a", "c" }, cells.Select(c => c.GetProperty("data").GetProperty("en").GetString()));
            Assert.Equal(kept, cells[0].GetProperty("itemId").GetInt32());
            // The omitted placements are cleared and the shares are replaced by exactly [2].
            Assert.Equal(0, dto.GetProperty("configNodes").GetArrayLength());
            Assert.Equal("[2]", dto.GetProperty("sharedOnNodes").ToString());
        }

        [Fact]
        public async Task I7_Delete_RemovesTheContainer_ThenUnknown()
        {
            var id = await CreateId(Alice, Body("""{"en":"I7"}""", ""","item":[[{"type":"itemRichTextDto","data":{"en":"x"}}]]"""));
            var delete = await _hosts.Api.Client(Alice).DeleteAsync($"Dashboards/{id}");
            // Deletion answers with the body "true". Reading or deleting the same id afterwards
            // gives 404.
            Assert.Equal("true", await delete.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.NotFound, (await Get(Alice, $"Dashboards/{id}")).Status);
            Assert.Equal(HttpStatusCode.NotFound, (await _hosts.Api.Client(Alice).DeleteAsync($"Dashboards/{id}")).StatusCode);
        }

        [Fact]
        public async Task Create_RefusesMissingUser_PlacementWithoutPermission_BadTitles_AndNonAdminCustomPages()
        {
            // This title is the one that the duplicate check below collides with.
            await CreateId(Alice, Body("""{"en":"Rules Taken"}"""));
            Assert.Equal(HttpStatusCode.Unauthorized, (await Create(null, Body("""{"en":"Rules A"}"""))).StatusCode);
            // Bob may not place a container on node 1.
            Assert.Equal(HttpStatusCode.Unauthorized, (await Create(Bob, Body("""{"en":"Rules B"}""", ""","configNodes":[{"type":"ConfigNodesDto","nodeId":1}]"""))).StatusCode);
            // Hub placement is refused for Alice, as is creating a custom page.
            Assert.Equal(HttpStatusCode.Unauthorized, (await Create(Alice, Body("""{"en":"Rules C"}""", ""","configHubs":[{"type":"ConfigHubsDto","hubId":1}]"""))).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await Create(Alice, """{"type":"CustomPage","title":{"en":"Rules D"}}""", "CustomPages")).StatusCode);

            // The English title differs from Alice's "Rules Taken" only in case. It is still a
            // conflict, even from another user and with an Italian title added.
            var duplicate = await Create(Bob, Body("""{"it":"Altro","en":"rules taken"}"""));
            Assert.Equal(HttpStatusCode.Conflict, duplicate.StatusCode);
            Assert.Contains("DuplicateName", await duplicate.Content.ReadAsStringAsync());
            // A title made only of spaces is rejected as InvalidName, and an empty body gives 400.
            var blank = await Create(Bob, Body("""{"en":"  "}"""));
            Assert.Equal(HttpStatusCode.BadRequest, blank.StatusCode);
            Assert.Contains("InvalidName", await blank.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.BadRequest, (await Create(Bob, "")).StatusCode);
            // The same title is free for another type.
            Assert.Equal(HttpStatusCode.Created, (await Create(Alice, """{"type":"Widget","title":{"en":"Rules Taken"}}""", "Widgets")).StatusCode);
        }

        [Fact]
        public async Task EditAndDelete_RefuseOtherUsersContainers_UnknownIds_AndDuplicates()
        {
            // A private container of Alice's, plus a second container titled "Own other" to
            // collide with.
            var id = await CreateId(Alice, Body("""{"en":"Own"}""", ",\"isPrivate\":true"));
            await CreateId(Alice, Body("""{"en":"Own other"}"""));
            // Bob gets 404 reading the private container but 401 trying to edit or delete it.
            Assert.Equal(HttpStatusCode.NotFound, (await Get(Bob, $"Dashboards/{id}")).Status);
            Assert.Equal(HttpStatusCode.Unauthorized, (await _hosts.Api.Client(Bob).PutAsync($"Dashboards/{id}", Json(Body("""{"en":"Bob's"}""")))).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await _hosts.Api.Client(Bob).DeleteAsync($"Dashboards/{id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await _hosts.Api.Client(Alice).PutAsync("Dashboards/99999", Json(Body("""{"en":"x"}""")))).StatusCode);
            // Renaming to "own OTHER" matches "Own other" regardless of case, so it gives 409.
            Assert.Equal(HttpStatusCode.Conflict, (await _hosts.Api.Client(Alice).PutAsync($"Dashboards/{id}", Json(Body("""{"en":"own OTHER"}""")))).StatusCode);
            // The admin may edit Alice's container. Keeping its current title "Own" is not a
            // conflict with itself.
            Assert.Equal(HttpStatusCode.OK, (await _hosts.Api.Client(Admin).PutAsync($"Dashboards/{id}", Json(Body("""{"en":"Own"}""")))).StatusCode);
        }

        [Fact]
        public async Task Widgets_StoreViewCellsAsSnapshots_DashboardsDoNot()
        {
            // One view-template cell and one rich-text cell. The same grid and title go to a
            // widget and to a dashboard, since titles only need to be unique per type.
            const string cell = ""","item":[[{"type":"itemViewTemplateDto","id":3,"nodeId":1,"viewTemplate":{"datasetId":"DF"}},{"type":"itemRichTextDto","column":1,"data":{"en":"text"}}]]""";
            var widget = await CreateId(Alice, """{"type":"Widget","title":{"en":"Snap"}""" + cell + "}", "Widgets");
            var dashboard = await CreateId(Alice, Body("""{"en":"Snap"}""", cell));

            JsonElement Cell(JsonElement dto) => dto.GetProperty("item")[0][0];
            // The widget returns the view template stored with the cell, unless
            // includeViewsData=false is passed. The dashboard never includes it.
            Assert.Equal("DF", Cell((await Get(Alice, $"Widgets/{widget}")).Json!.Value).GetProperty("viewTemplate").GetProperty("datasetId").GetString());
            Assert.False(Cell((await Get(Alice, $"Widgets/{widget}?includeViewsData=false")).Json!.Value).TryGetProperty("viewTemplate", out _));
            Assert.False(Cell((await Get(Alice, $"Dashboards/{dashboard}")).Json!.Value).TryGetProperty("viewTemplate", out _));
            // The rich-text cell after the view cell is returned unchanged.
            Assert.Equal("text", (await Get(Alice, $"Widgets/{widget}")).Json!.Value.GetProperty("item")[0][1].GetProperty("data").GetProperty("en").GetString());
        }
    }
}
