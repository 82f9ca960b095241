// Plain stand-in for the core sign-in/authorization service that ItemContainers'
// CoreIntegrationService calls (CoreService:Url + the ServiceOperations paths). It is not that
// service: it answers each operation from a JSON users file (UsersFile setting, default users.json
// in the content root), read on every request: bearer token -> user id, user name, admin flag,
// permission names per node id and accessible node ids. An unknown or missing token gives 401, a
// check that fails gives 403.
namespace CoreService
{
    using System.Text.Json;
    using Databrowser.API.INF.Domain.Constants;
    using DatabrowserAPI.INF.Domain.Authorization;
    using DatabrowserAPI.Utility.HttpHeader;

    public class UserEntry
    {
        public string Token { get; set; } = "";
        public int UserId { get; set; }
        public string UserName { get; set; } = "";
        public bool IsAdmin { get; set; }
        public Dictionary<int, List<string>> Permissions { get; set; } = new();
        public List<int> Nodes { get; set; } = new();
    }

    public class UsersFile
    {
        public List<UserEntry> Users { get; set; } = new();
    }

    public static class CoreServiceApp
    {
        public static void Main(string[] args) => Build(args).Run();

        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var usersFile = Path.GetFullPath(app.Configuration["UsersFile"] ?? "users.json", app.Environment.ContentRootPath);

            // Runs the operation for the caller named by the bearer token, or gives 401.
            IResult Answer(HttpRequest request, Func<UserEntry, UsersFile, IResult> operation)
            {
                var data = JsonSerializer.Deserialize<UsersFile>(File.ReadAllText(usersFile), JsonSerializerOptions.Web)!;
                var token = TokenUtility.GetBearerTokenFromRequestHeader(request.Headers);
                var user = data.Users.FirstOrDefault(u => token != null && u.Token == token);
                return user == null ? Results.Unauthorized() : operation(user, data);
            }

            IResult Check(bool passed) => passed ? Results.Ok() : Results.StatusCode(StatusCodes.Status403Forbidden);

            // Admins hold every permission; others the names listed for the node.
            bool Holds(UserEntry u, NodeAuthorization a) =>
                u.IsAdmin || (a.NodeId is int id && u.Permissions.TryGetValue(id, out var names) && names.Contains(a.Authorization));

            // Admins reach every node; others the nodes listed for them.
            bool Reaches(UserEntry u, int id) => u.IsAdmin || u.Nodes.Contains(id);

            app.MapGet("/" + ServiceOperations.GetUserId, (HttpRequest r) => Answer(r, (u, d) => Results.Text(u.UserId.ToString())));
            app.MapPost("/" + ServiceOperations.VerifyToken(false), (HttpRequest r, List<NodeAuthorization> list) => Answer(r, (u, d) => Check(list.All(a => Holds(u, a)))));
            app.MapPost("/" + ServiceOperations.VerifyToken(true), (HttpRequest r, List<NodeAuthorization> list) => Answer(r, (u, d) => Check(list.Any(a => Holds(u, a)))));
            app.MapPost("/" + ServiceOperations.VerifyTokenAnyNode, (HttpRequest r, [Microsoft.AspNetCore.Mvc.FromBody] string permission) =>
                Answer(r, (u, d) => Check(u.IsAdmin || u.Permissions.Values.Any(names => names.Contains(permission)))));
            app.MapPost("/" + ServiceOperations.VerifyTokenFilter, (HttpRequest r, List<NodeAuthorization> list) => Answer(r, (u, d) => Results.Ok(list.Where(a => Holds(u, a)))));
            app.MapPost("/" + ServiceOperations.VerifyTokenNodeAccess(false), (HttpRequest r, List<int> ids) => Answer(r, (u, d) => Check(ids.All(id => Reaches(u, id)))));
            app.MapPost("/" + ServiceOperations.VerifyTokenNodeAccess(true), (HttpRequest r, List<int> ids) => Answer(r, (u, d) => Check(ids.Any(id => Reaches(u, id)))));
            app.MapPost("/" + ServiceOperations.VerifyTokenNodeAccessFilter, (HttpRequest r, List<int> ids) => Answer(r, (u, d) => Results.Ok(ids.Where(id => Reaches(u, id)).ToHashSet())));
            app.MapPost("/" + ServiceOperations.VerifyTokenAdmin, (HttpRequest r) => Answer(r, (u, d) => Check(u.IsAdmin)));
            app.MapGet("/" + ServiceOperations.Users, (HttpRequest r) => Answer(r, (u, d) => Results.Ok(d.Users.Select(x => new
            {
                x.UserId,
                Username = x.UserName,
                Roles = x.IsAdmin ? new List<string> { "Administrator" } : new List<string>(),
                IsActive = true
            }))));
            return app;
        }
    }
}
