/*
 * Registers a database context of type ICContext and a transient IDbConnection for the same
 * database, choosing SQLite or SQL Server from the configured DbType, plus a singleton holding the
 * table prefix. For SQLite the data source is rebased under storageDirectory and its folder is
 * created during registration. Both providers load migrations from a provider-specific assembly,
 * use a prefix-derived history table when a prefix is given, and replace the migrations SQL
 * generator. A missing section or any other DbType registers no context.
 */
using System.Data;
using Databrowser.API.EFCoreCommon.Configuration.Base;
using Databrowser.API.EFCoreCommon;
using DataBrowser.API.Dapper;
using DatabrowserAPI.INF.Domain.Configuration;
using ItemContainers.Infrastructure;
using ItemContainers.Infrastructure.Infrastructure;
using ItemContainers.Infrastructure.Interfaces;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace ItemContainers.API.Extensions;

public static class IServiceCollectionExtensions
{
    public static IServiceCollection AddCustomDbContext<ICContext>(this IServiceCollection services,
        IConfiguration configuration, string storageDirectory, string prefix,
        string configSection = "Database", bool useLazyLoadingProxies = true) where ICContext : ItemContainerDBContext
    {
        var databaseConfig = configuration.GetSection(configSection).Get<DatabaseConfig>();

        // Registered before the null check, so the prefix service exists even without database
        // settings.
        services.AddSingleton<IDbContextPrefixService<ICContext>>(new DbContextPrefixService<ICContext>(prefix));

        if (databaseConfig == null) return services;

        if (databaseConfig.DbType != null &&
            databaseConfig.DbType.Equals("SQLite", StringComparison.InvariantCultureIgnoreCase))
        {
            //Config sqlite local storage
            var stringBuilder = new SqliteConnectionStringBuilder
            {
                ConnectionString = databaseConfig.ConnectionString.Replace('\\', Path.DirectorySeparatorChar)
                    .Replace('/', Path.DirectorySeparatorChar)
            };
            // Path.Combine returns a rooted DataSource unchanged; otherwise "/app" with
            // "db/items.db" gives "/app/db/items.db".
            stringBuilder.DataSource = Path.Combine(storageDirectory, stringBuilder.DataSource).Replace('\\', Path.DirectorySeparatorChar)
                .Replace('/', Path.DirectorySeparatorChar);

            var sqliteDBDirectory = Path.GetDirectoryName(stringBuilder.DataSource);

            // The folder is created up front so SQLite can create the database file on first open.
            if (!Directory.Exists(sqliteDBDirectory))
            {
                Directory.CreateDirectory(sqliteDBDirectory);
            }


            // The connection opens the same file as the context below.
            services.AddTransient<IDbConnection>(sp => ConnectionFactory.CreateDbConnection(new DatabaseConfig { DbType = databaseConfig.DbType, ConnectionString = stringBuilder.ConnectionString }));

            // The context and its options are both scoped, and lazy-loading proxies are on unless
            // the caller turns them off.
            services.AddDbContext<ICContext>(options =>
            {
                var dbContextOptionsBuilder = useLazyLoadingProxies
                    ? options.UseLazyLoadingProxies()
                    : options;
                var connectionString = stringBuilder.ConnectionString;
                // Migrations come from a separate assembly, and the replaced generator emits their
                // SQL.
                dbContextOptionsBuilder.UseSqlite(connectionString, sqlOptions =>
                {
                    sqlOptions.MigrationsAssembly("ItemContainers.SqlLite");

                    if (!string.IsNullOrWhiteSpace(prefix))
                    {
                        // A prefix gives each prefixed context its own migration history table.
                        sqlOptions.MigrationsHistoryTable(CommonTableNames.GetMigrationHistoryTableName(prefix));
                    }
                }).ReplaceService<IMigrationsSqlGenerator, PrefixedSqlLiteMigrationsGenerator>();
            }, ServiceLifetime.Scoped, ServiceLifetime.Scoped);
        }

        // The DbType check ignores case, so "sqlserver" also matches.
        if (databaseConfig.DbType != null &&
            databaseConfig.DbType.Equals("SqlServer", StringComparison.InvariantCultureIgnoreCase))
        {
            //Config sqlserver
            services.AddTransient<IDbConnection>(sp => ConnectionFactory.CreateDbConnection(databaseConfig));

            services.AddDbContext<ICContext>(options =>
            {
                var dbContextOptionsBuilder = useLazyLoadingProxies
                    ? options.UseLazyLoadingProxies()
                    : options;
                dbContextOptionsBuilder
                    .UseSqlServer(databaseConfig.ConnectionString, sqlOptions =>
                    {
                        sqlOptions.MigrationsAssembly("ItemContainers.SqlServer");

                        if (!string.IsNullOrWhiteSpace(prefix))
                        {
                            sqlOptions.MigrationsHistoryTable(
                                CommonTableNames.GetMigrationHistoryTableName(prefix));
                        }
                    }).ReplaceService<IMigrationsSqlGenerator, PrefixedSqlServerMigrationsGenerator>();
            }, ServiceLifetime.Scoped, ServiceLifetime.Scoped);
        }


        return services;
    }
}
