/*
 * Extension methods that wire the API's services at startup: controllers with Newtonsoft JSON, the
 * database context and options, optional Swagger, IP and client rate limiting, repositories,
 * MediatR, AutoMapper, authorization filters, and a database migration step. Two helpers scan
 * assemblies and register every type implementing a given interface or open generic interface. The
 * same prefix string picks the Swagger title and which authorization filters are registered. The
 * context and rate-limit setup each build their own configuration from appsettings.json in the
 * current working directory instead of using the host's configuration. MigrateDB can only run
 * after the application, and so its service provider, has been built.
 */
using System.Reflection;
using AspNetCoreRateLimit;
using AutoMapper;
using Databrowse.API.EFCoreCommon.Utils;
using Databrowser.API.EFCoreCommon;
using DataBrowser.API.Dapper;
using DatabrowserAPI.AC.CQRS.Mediator;
using DatabrowserAPI.AC.Serialization;
using DatabrowserAPI.Interfaces.Mediator;
using DatabrowserAPI.INF.Domain.Configuration;
using ItemContainers.API.Services;
using ItemContainers.CQRS.Commands.ItemContainers;
using ItemContainers.CQRS.Common.Authorization;
using ItemContainers.CQRS.Rules;
using ItemContainers.Domain;
using ItemContainers.Domain.Authorization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Specifications.Rules;
using ItemContainers.Infrastructure;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using ItemContainers.Infrastructure.Repositories;
using Ganss.Xss;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace ItemContainers.API.Extensions.ExternalService;

public static class ExternalServiceCollectionExtentions
{
    /// <summary>
    /// This method register all types in the assembly of type <typeparamref name="T"/>
    /// </summary>
    public static void AddAllTypes<T>(this IServiceCollection services, Assembly[] assemblies, bool additionalRegisterTypesByThemself = false, ServiceLifetime lifetime = ServiceLifetime.Transient)
    {
        // Keeps each defined type whose implemented interfaces include T itself. Several matches
        // all stay registered, so IEnumerable<T> yields every one while a single T resolves to the
        // last one added.
        var typesFromAssemblies = assemblies.SelectMany(a =>
            a.DefinedTypes.Where(
                x => x.GetInterfaces().Any(i => i == typeof(T))));
        foreach (var type in typesFromAssemblies)
        {
            services.Add(new ServiceDescriptor(typeof(T), type, lifetime));
            // The optional self-registration lets a matching class also be injected by its
            // concrete type; it is a separate descriptor, so it yields its own instance under the
            // chosen lifetime.
            if (additionalRegisterTypesByThemself)
                services.Add(new ServiceDescriptor(type, type, lifetime));
        }
    }

    /// <summary>
    /// This method register all types in the assembly of type <paramref name="t"/>
    /// </summary>
    public static void AddAllGenericTypes(this IServiceCollection services, Type t, Assembly[] assemblies, bool additionalRegisterTypesByThemself = false, ServiceLifetime lifetime = ServiceLifetime.Transient)
    {
        // Matches interfaces by their generic definition, so with t = IRepository<> an open
        // implementation such as GenericRepository<> is registered and IRepository<Foo> resolves
        // to GenericRepository<Foo>.
        var typesFromAssemblies = assemblies.SelectMany(a =>
            a.DefinedTypes.Where(
                x => x.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == t)));
        foreach (var type in typesFromAssemblies)
        {
            services.Add(new ServiceDescriptor(t, type, lifetime));
            if (additionalRegisterTypesByThemself)
                services.Add(new ServiceDescriptor(type, type, lifetime));
        }
    }

    public static void AddControllerConfigurations(this IServiceCollection services)
    {
        services.AddControllers()
            .AddNewtonsoftJson(options =>
            {
                // Contract resolver and null handling come from the shared serializer settings so
                // controller output follows the same rules; enums are written as their names.
                options.SerializerSettings.ContractResolver = DataBrowserJsonSerializer.Settings.ContractResolver;
                options.SerializerSettings.NullValueHandling = DataBrowserJsonSerializer.Settings.NullValueHandling;
                options.SerializerSettings.Formatting = Formatting.None;
                options.SerializerSettings.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
            });
    }

    public static void AddcontextConfiguration(this IServiceCollection services, string contentRootPath, string prefix, string assemblyName)
    {
        // AddJsonFile is not optional here, so Build throws when appsettings.json is missing from
        // the working directory.
        var builder = new ConfigurationBuilder()
            .SetBasePath(Directory.GetCurrentDirectory())
            .AddJsonFile("appsettings.json");

        var configuration = builder.Build();

        // GetSection never returns null; a missing key gives a null Value, which falls through to
        // the fallback below.
        var storageDirectory = configuration.GetSection("StorageDirectory")?.Value;
        if (string.IsNullOrWhiteSpace(storageDirectory))
        {
            // When no StorageDirectory is set, a relative SQLite path resolves under
            // contentRootPath.
            storageDirectory = contentRootPath;
        }

        // storageDirectory is combined with the SQLite data source in AddCustomDbContext.
        services.AddCustomDbContext<ItemContainerDBContext>(configuration, storageDirectory, prefix);

        services.AddCustomOptions(configuration);

        // Convert.ToBoolean returns false for a null value, so a missing SWAGGER key disables
        // Swagger, while text such as "yes" throws a FormatException.
        if (Convert.ToBoolean(configuration.GetSection("SWAGGER")?.Value))
        {
            services.AddSwaggerGen(options =>
            {
                // Unknown or empty prefixes fall back to the generic title.
                options.SwaggerDoc("swagger", new() { Title = prefix switch {
                    "Dashboards_" => "Dashboards API",
                    "CustomPages_" => "Custom Pages API",
                    "Widgets_" => "Widgets API",
                    _ => "ItemContainers API",
                } });

                // The XML documentation file is expected next to the running binaries, named after
                // the given assembly.
                string xmlFilename = assemblyName + ".xml";
                string xmlPath = Path.Combine(AppContext.BaseDirectory, xmlFilename);

                options.IncludeXmlComments(xmlPath);
                options.UseOneOfForPolymorphism();
                // Polymorphic schemas are emitted as oneOf, with a discriminator property named
                // "Type".
                options.SelectDiscriminatorNameUsing(_ => "Type");
            });
            // Lets Swashbuckle read the Newtonsoft contract, so schemas match the serializer
            // configured for controllers.
            services.AddSwaggerGenNewtonsoftSupport();
        };
    }

    public static void AddLimitRequestConfigurations(this IServiceCollection services)
    {
        //FOR RATE LIMIT
        var builder = new ConfigurationBuilder()
                   .SetBasePath(Directory.GetCurrentDirectory())
                   .AddJsonFile("appsettings.json");

        var configuration = builder.Build();
        // The memory cache backs the in-memory rate-limit counters, so limits are counted per
        // running instance.
        services.AddMemoryCache();

        services.Configure<IpRateLimitOptions>(configuration.GetSection("IpRateLimiting"));
        services.Configure<ClientRateLimitOptions>(configuration.GetSection("ClientRateLimiting"));

        services.Configure<IpRateLimitPolicies>(configuration.GetSection("IpRateLimitPolicies"));
        services.Configure<ClientRateLimitPolicies>(configuration.GetSection("ClientRateLimitPolicies"));
        // The IRateLimitConfiguration these options are read through is registered in
        // AddOtherInfraestructureConfigurations, so both methods are needed.
        services.AddInMemoryRateLimiting();
    }

    public static void AddOtherInfraestructureConfigurations(this IServiceCollection services, string? dbPrefix = null)
    {
        // Repository implementations are taken only from the assembly that holds
        // GenericRepository<>.
        AddAllGenericTypes(services, typeof(IRepository<>), new[] { typeof(GenericRepository<>).GetTypeInfo().Assembly }, false, ServiceLifetime.Transient);

        //REGISTER MEDIATR
        services.AddMediatR(cf =>
        {
            cf.RegisterServicesFromAssembly(typeof(CreateItemContainerCommand).Assembly);
        });
        services.AddScoped<IMediatorService, MediatorService>();
        services.AddSingleton<IRateLimitConfiguration, RateLimitConfiguration>();
        //Config AutoMapper
        var mapperConfiguration = new MapperConfiguration(mc =>
        {
            // The mapper is built once from both profiles, and that one instance is shared as a
            // singleton.
            mc.AddProfile(new MappingProfileConfiguration());
            mc.AddProfile(new DashboardMappingProfileConfiguration());
        });

        var mapper = mapperConfiguration.CreateMapper();
        services.AddSingleton(mapper);

        services.AddSingleton<ICoreIntegrationService, CoreIntegrationService>();

        // Each filter is registered under the same interface and kept side by side. Widgets_ adds
        // two filters, while a null or unrecognised prefix adds all four.
        switch (dbPrefix)
        {
            case "Dashboards_":
                services.AddScoped<IAuthorizationFilter, DashboardSpecificAuthorizationFilter>();
                break;
            case "CustomPages_":
                services.AddScoped<IAuthorizationFilter, CustomPageSpecificAuthorizationFilter>();
                break;
            case "Widgets_":
                services.AddScoped<IAuthorizationFilter, WidgetSpecificAuthorizationFilter>();
                services.AddScoped<IAuthorizationFilter, WidgetDashboardSpecificAuthorizationFilter>();
                break;
            default:
                services.AddScoped<IAuthorizationFilter, CustomPageSpecificAuthorizationFilter>();
                services.AddScoped<IAuthorizationFilter, DashboardSpecificAuthorizationFilter>();
                services.AddScoped<IAuthorizationFilter, WidgetSpecificAuthorizationFilter>();
                services.AddScoped<IAuthorizationFilter, WidgetDashboardSpecificAuthorizationFilter>();
                break;
        }

        services.AddScoped<IAuthorizationFilterFactory, AuthorizationFilterFactory>();

        services.AddScoped<IRuleSpecification<ItemContainerDto>, ItemContainersNameRulesSpecifications>();

        // One sanitizer instance is shared for the application's lifetime.
        services.AddSingleton<IHtmlSanitizer>(_ => new HtmlSanitizer());

        //For http services
        services.AddHttpServices();
    }

    /// <summary>
    ///  If this run successfuly, you can run dotnet ef database update with no problem
    /// API should have a reference to the Infrastructure project for this to work
    /// </summary>
    public static async Task<ItemContainerDBContext> MigrateDB(this WebApplication app)
    {

        // An async scope is used because the context is scoped and cannot be resolved from the
        // root provider. It is not disposed here, so the returned context stays usable.
        var scope = app.Services.CreateAsyncScope();
        var sp = scope.ServiceProvider;
        // GetService returns null when no context was registered, which happens when the Database
        // section is missing or DbType is neither SQLite nor SqlServer; migration is then skipped
        // and null is returned.
        var dbContext = sp.GetService<ItemContainerDBContext>();

        if (dbContext != null) await dbContext.Database.RetryMigrateAsync(3, 1000);

        return dbContext;
    }

}
