using AspNetCoreRateLimit;
using Microsoft.AspNetCore.Mvc;
using ItemContainers.API.Extensions.ExternalService;

var builder = WebApplication.CreateBuilder(args);

// "Dashboards_", "CustomPages_" or "Widgets_" serve one kind of container from prefixed tables;
// empty serves all kinds from unprefixed tables.
string? prefix = builder.Configuration["DatabasePrefix"];
if (string.IsNullOrWhiteSpace(prefix))
{
    prefix = null;
}

builder.Services.AddcontextConfiguration(builder.Environment.ContentRootPath, prefix, typeof(Program).Assembly.GetName().Name!);
builder.Services.AddControllerConfigurations();
// The projects compile with nullable annotations; a body need not carry every non-nullable member.
builder.Services.Configure<MvcOptions>(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true);
builder.Services.AddLimitRequestConfigurations();
builder.Services.AddOtherInfraestructureConfigurations(prefix);

var app = builder.Build();

await app.MigrateDB();

app.UseIpRateLimiting();

if (Convert.ToBoolean(app.Configuration["SWAGGER"]))
{
    app.UseSwagger();
    app.UseSwaggerUI(options => options.SwaggerEndpoint("/swagger/swagger/swagger.json", "ItemContainers API"));
}

app.MapControllers();

app.Run();

public partial class Program { }
