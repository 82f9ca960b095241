/*
 * Builds Entity Framework Core geometry database contexts for a node code, choosing SQLite or SQL
 * Server from the geo database configuration and returning only contexts that can connect. The
 * public GetGeometryDbContextAsync delegates to a protected overload with createIfMissing set, and
 * DropGeometryDb and SeedData call that overload with their own flags. SeedData reads a
 * gzip-compressed CSV from the storage directory's config folder and bulk copies it into an empty
 * Geometry table over SQL Server. Contexts not marked for manual disposal go into a shared list,
 * which Dispose or DisposeAsync empties once.
 */
using DataBrowser.API.INF.Domain.DBDefinition;
using DataBrowser.INF.GeometryDb.Context;
using DataBrowser.INF.GeometryDb.Context.Interfaces;
using DataBrowser.INF.GeometryDb.Factory.Interfaces;
using DatabrowserAPI.INF.Domain.Configuration;
using CsvHelper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.ComponentModel.DataAnnotations;
using Databrowse.API.EFCoreCommon.Utils;
using Databrowser.API.EFCoreCommon.Configuration.Base;
using Databrowser.API.EFCoreCommon;
using System.IO.Compression;
using System.Text;

namespace DataBrowser.INF.GeometryDb.Factory
{
    /// <summary>
    /// Owns every context it hands out with disposeManually false, so the factory must be disposed
    /// for those contexts to be released.
    /// </summary>
    public class GeometryDbContextFactory : IGeometryDbContextFactory
    {
        private readonly GeoDatabaseConfig _geoDatabaseConfig;
        private readonly string _storageDirectory;
        private readonly ILoggerFactory _loggerFactory;
        private readonly ILogger _logger;
        /// <summary>
        /// Only contexts requested with disposeManually false are added here; callers asking for
        /// manual disposal own their context.
        /// </summary>
        private readonly List<IGeometryDbContext> _createdContexts = new();
        /// <summary>
        /// Set by whichever dispose path runs first, after which both paths do nothing.
        /// </summary>
        private bool disposedValue;
        private readonly string _seedFilePath;

        /// <summary>
        /// Specifies the geometry database configuration and the storage directory
        /// </summary>
        public GeometryDbContextFactory(
            ILoggerFactory loggerFactory,
            IOptionsSnapshot<GeoDatabaseConfig> geoDatabaseConfig,
            IHostEnvironment hostEnvironment,
            IConfiguration configuration)
        {
            this._loggerFactory = loggerFactory;
            _logger = loggerFactory.CreateLogger<IGeometryDbContextFactory>();
            _geoDatabaseConfig = geoDatabaseConfig.Value;
            _storageDirectory = configuration?.GetSection("StorageDirectory").Value!;
            // A missing configuration or a blank StorageDirectory value falls back to the host's
            // content root.
            if (string.IsNullOrWhiteSpace(_storageDirectory))
                _storageDirectory = hostEnvironment.ContentRootPath;
            // The empty-string fallback keeps Path.Combine from receiving null, giving the
            // relative path config/GeometrySeed.csv.gz in that case.
            _seedFilePath = Path.Combine(_storageDirectory ?? "", "config", "GeometrySeed.csv.gz");
        }

        /// <summary>
        /// Unlike the first constructor, this one assigns neither the logger nor the seed file
        /// path.
        /// </summary>
        public GeometryDbContextFactory(
            ILoggerFactory loggerFactory,
            GeoDatabaseConfig geoDatabaseConfig,
            string storageDirectory)
        {
            this._loggerFactory = loggerFactory;
            _geoDatabaseConfig = geoDatabaseConfig;
            _storageDirectory = storageDirectory;
        }

        /// <summary>
        /// Gets db context according to provided node code.
        /// </summary>
        /// <param name="nodeCode">Node code of which its database context will be returning.</param>
        /// <param name="disposeManually">True if context will be disposed manually. Otherwise, context will be dispose when container will be destroyed.</param>
        /// <param name="forceNodeSpecific">Force node specific database context whether the nodecode database is under use or not under use.</param>
        public Task<IGeometryDbContext> GetGeometryDbContextAsync(string? nodeCode, bool disposeManually = false, bool forceNodeSpecific = false)
        {
            // Always passes createIfMissing true, so contexts from this public method have
            // migrations applied before they are returned.
            return GetGeometryDbContextAsync(nodeCode, true, disposeManually, forceNodeSpecific);
        }

        /// <summary>
        /// Gets db context according to provided node code.
        /// </summary>
        /// <param name="nodeCode">Node code of which its database context will be returning.</param>
        /// <param name="createIfMissing">True if database will be created if  it is not in storage directory.</param>
        /// <param name="disposeManually">True if context will be disposed manually. Otherwise, context will be dispose when container will be destroyed.</param>
        /// <param name="forceNodeSpecific">Force node specific database context whether the nodecode database is under use or not under use.</param>
        protected async Task<IGeometryDbContext?> GetGeometryDbContextAsync(string? nodeCode, bool createIfMissing, bool disposeManually, bool forceNodeSpecific = false)
        {
            // A context is built only for GeoType Database with a non-empty DbType and
            // ConnectionString; any other configuration falls through to the final null.
            if (_geoDatabaseConfig?.GeoType == GeoDatabaseType.Database &&
                !string.IsNullOrEmpty(_geoDatabaseConfig?.DbType) &&
                !string.IsNullOrEmpty(_geoDatabaseConfig?.ConnectionString))
            {
                var dbType = _geoDatabaseConfig!.DbType;

                var optionsBuilder = new DbContextOptionsBuilder<GeometryDbContext>();
                GeometryDbContext? context = null;

                // DbType is matched case-insensitively, so "sqlite" or "NOSQL" both take this
                // SQLite branch; the definition returns the connection string and whether it
                // points at node-specific storage.
                if (dbType.Equals("NoSql", StringComparison.InvariantCultureIgnoreCase) || dbType!.Equals("SQLite", StringComparison.InvariantCultureIgnoreCase))
                {
                    (string connectionString, bool isNodeSpecific) = new SqliteNodeDbDefinition(_loggerFactory, _geoDatabaseConfig).GetConnectionStringByNodeCode(
                        nodeCode,
                        _storageDirectory,
                        forceNodeSpecific);
                    optionsBuilder.UseSqlite(connectionString, x => x.MigrationsAssembly("DataBrowser.DB.EFCore.MigrationsSQLite"));
                    optionsBuilder.ReplaceService<Microsoft.EntityFrameworkCore.Migrations.IMigrationsSqlGenerator, PrefixedSqlLiteMigrationsGenerator>();
                    // The node code is passed only for node-specific storage; otherwise null
                    // selects the shared tables.
                    context = new GeometryDbContext(
                        optionsBuilder.Options,
                        isNodeSpecific ? nodeCode : null,
                        false);
                }

                // This is a separate check rather than an else, so a DbType matching none of the
                // three names leaves context null and the method returns null.
                if (dbType!.Equals("SqlServer", StringComparison.InvariantCultureIgnoreCase))
                {
                    var prefix = CommonTableNames.NodePrefix(nodeCode);
                    // Node-specific tables are used when forced or when a table named with the
                    // node prefix plus "Geometry" exists; the existence check returns false on any
                    // error, so a failed lookup selects the shared tables.
                    bool isNodeSpecific = forceNodeSpecific || await CheckIfTableExistsSqlServer(prefix + "Geometry");
                    // The prefixed migrations SQL generator is registered for both SQL Server
                    // branches before the provider is configured.
                    optionsBuilder.ReplaceService<Microsoft.EntityFrameworkCore.Migrations.IMigrationsSqlGenerator, PrefixedSqlServerMigrationsGenerator>();
                    if (isNodeSpecific)
                    {
                        // A node-specific context records its migrations in a history table
                        // derived from the node prefix, keeping its migration state apart from the
                        // shared one.
                        optionsBuilder.UseSqlServer(_geoDatabaseConfig.ConnectionString!, x =>
                            x.MigrationsAssembly("DataBrowser.DB.EFCore.MigrationsSqlServer")
                            .MigrationsHistoryTable(CommonTableNames.GetMigrationHistoryTableName(CommonTableNames.NodePrefix(nodeCode))));

                        context = new GeometryDbContext(
                            optionsBuilder.Options,
                            nodeCode,
                            true);
                    }
                    else
                    {
                        optionsBuilder.UseSqlServer(_geoDatabaseConfig.ConnectionString!, x =>
                            x.MigrationsAssembly("DataBrowser.DB.EFCore.MigrationsSqlServer"));

                        context = new GeometryDbContext(
                            optionsBuilder.Options,
                            null,
                            true);
                    }

                    // A SQL Server database that cannot be reached yields null before any
                    // migration is attempted, and the context is disposed.
                    if (!await context.Database.CanConnectAsync())
                    {
                        await context.DisposeAsync();
                        return null;
                    }
                }

                // SQLite contexts reach this point without an earlier connection check, so the
                // check below is their only one.
                if (context is not null)
                {
                    // DropGeometryDb passes false here, so a database about to be deleted is never
                    // migrated first.
                    if (createIfMissing)
                    {
                        await context.Database.RetryMigrateAsync(3, 1000);
                    }

                    // The context is checked again after migrating, so callers receive either a
                    // reachable context or null; an unreachable one is disposed.
                    if (!await context.Database.CanConnectAsync())
                    {
                        await context.DisposeAsync();
                        return null;
                    }

                    // With disposeManually false the factory keeps the context so Dispose or
                    // DisposeAsync can release it.
                    if (!disposeManually)
                        _createdContexts.Add(context);
                }

                return context;
            }

            return null;
        }

        /// <summary>
        /// Provides dropping geometry database by its type.
        /// </summary>
        /// <param name="nodeCode">Node code of database.</param>
        /// <param name="onlyNodeSpecific">Only drops database if it is not the originating database.</param>
        public async Task<bool> DropGeometryDb(string nodeCode, bool onlyNodeSpecific = true)
        {
            // Returns true only when a SQLite-type database was deleted; a SQL Server DbType, a
            // null context or a missing DbType all yield false.
            var dbType = _geoDatabaseConfig?.DbType;
            if (dbType is not null)
            {
                // onlyNodeSpecific is passed as forceNodeSpecific and createIfMissing is false, so
                // the database is located without being migrated.
                var db = await GetGeometryDbContextAsync(nodeCode, false, false, onlyNodeSpecific) as GeometryDbContext;
                if (db is not null)
                {
                    if (dbType.Equals("NoSql", StringComparison.InvariantCultureIgnoreCase) || dbType!.Equals("SQLite", StringComparison.InvariantCultureIgnoreCase))
                    {
                        await db.Database.EnsureDeletedAsync();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Opens its own System.Data.SqlClient connection rather than the context's, and returns
        /// false on any exception, including an unreachable server.
        /// </summary>
        private async Task<bool> CheckIfTableExistsSqlServer(string tableName)
        {
            try
            {
                using System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(_geoDatabaseConfig!.ConnectionString);
                // The connection is opened synchronously even though the query itself runs
                // asynchronously.
                conn.Open();
                using System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand()
                {
                    Connection = conn,
                    CommandText =
                            "IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @TableName) " +
                            "SELECT 1 AS res ELSE SELECT 0 AS res; "
                };
                // The table name is sent as a parameter rather than concatenated into the SQL
                // text.
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TableName", DbType.String) { Value = tableName });

                // Convert.ToBoolean maps the returned 1 to true and 0 to false.
                return Convert.ToBoolean(await command.ExecuteScalarAsync());
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only after the bulk copy commits; a missing file, a non-empty table, an
        /// unsupported provider or any failure is logged and yields false.
        /// </summary>
        public async Task<bool> SeedData()
        {
            // An empty node code requests the shared context, and createIfMissing true applies
            // migrations so the Geometry table exists before it is queried.
            using var context = await GetGeometryDbContextAsync("", true, false) as GeometryDbContext;
            FileInfo file = new(_seedFilePath);
            if (file.Exists)
            {
                // Seeding runs only while the Geo set is empty, so repeated calls do not insert
                // the seed rows twice.
                if (context is not null && !await context.Geo!.AnyAsync())
                {
                    try
                    {
                        if (_geoDatabaseConfig.GeoType == GeoDatabaseType.Database)
                        {
                            var conn = context!.Database.GetDbConnection();

                            // Only a Microsoft.Data.SqlClient connection is supported; other
                            // providers throw NotImplementedException, which the outer catch logs.
                            if (conn is SqlConnection connection)
                            {
                                // Records whether the connection was closed so the finally block
                                // closes only a connection this method opened.
                                var closed = connection.State == ConnectionState.Closed;

                                try
                                {
                                    if (closed)
                                        await connection.OpenAsync();

                                    // TOP(1) with FillSchema loads column names, types and
                                    // nullability without needing existing rows, giving a
                                    // DataTable shaped like the target table.
                                    string query = @"SELECT TOP(1) * FROM Geometry";

                                    using DataTable schemaTable = new DataTable();

                                    using (SqlDataAdapter adapter = new SqlDataAdapter(query, connection))
                                    {
                                        adapter.FillSchema(schemaTable, SchemaType.Source);
                                    }

                                    using (FileStream csvStream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
                                    using (GZipStream decompressionStream = new GZipStream(csvStream, CompressionMode.Decompress))
                                    using (StreamReader csvStreamReader = new StreamReader(decompressionStream, Encoding.UTF8))
                                    using (CsvReader csvReader = new CsvReader(csvStreamReader,
                                        new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture)
                                        {
                                            HasHeaderRecord = true,
                                            Delimiter = ",",
                                            Quote = '\"',
                                            Encoding = Encoding.UTF8,
                                            Escape = '\"',
                                        }))
                                    {
                                        // The first read positions on the header record and
                                        // ReadHeader registers its names, so fields can be fetched
                                        // by column name and the CSV column order need not match
                                        // the table.
                                        await csvReader.ReadAsync();
                                        csvReader.ReadHeader();

                                        // Every remaining record becomes one DataRow; the whole
                                        // file is parsed into memory before anything is written.
                                        while (await csvReader.ReadAsync())
                                        {
                                            DataRow row = schemaTable.NewRow();
                                            foreach (DataColumn col in schemaTable.Columns)
                                            {
                                                Type type = col.DataType;
                                                if (type == typeof(string))
                                                {
                                                    var value = csvReader.GetField<string>(col.ColumnName);
                                                    // An empty CSV value becomes null only in a nullable
                                                    // string column; a non-nullable string column
                                                    // receives the empty string.
                                                    if (string.IsNullOrEmpty(value) && col.AllowDBNull)
                                                        row[col.Ordinal] = null;
                                                    else
                                                        row[col.Ordinal] = value;
                                                }
                                                else
                                                {
                                                    // Non-string columns are converted by CsvHelper
                                                    // using invariant culture; a value that cannot
                                                    // convert throws before the bulk copy, so nothing is
                                                    // written.
                                                    row[col.Ordinal] = csvReader.GetField(type, col.ColumnName);
                                                }
                                            }
                                            schemaTable.Rows.Add(row);
                                        }
                                    }

                                    // Running the bulk copy inside a transaction means a failure
                                    // part way through leaves no seed rows committed.
                                    using var transaction = await connection.BeginTransactionAsync();
                                    using SqlBulkCopy bulkCopy = new(connection, SqlBulkCopyOptions.KeepIdentity, transaction as SqlTransaction)
                                    {
                                        DestinationTableName = "Geometry"
                                    };

                                    await bulkCopy.WriteToServerAsync(schemaTable);

                                    await transaction.CommitAsync();
                                    return true;
                                }
                                finally
                                {
                                    // Closing here restores the connection to the state the
                                    // context had it in.
                                    if (closed)
                                        await connection.CloseAsync();
                                }
                            }
                            else
                            {
                                throw new NotImplementedException("Geometry table data seeding not implemented for this provider");
                            }
                        }
                        else
                            throw new NotImplementedException("Geometry table data seeding not implemented for this GeoType");
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and not rethrown, so callers see only the false
                        // result.
                        _logger.LogError(ex, "Geometry table data could not be seeded.");
                    }
                }
                else
                    _logger.LogInformation("Geometry table data seeding was not needed");
            }
            else
                _logger.LogWarning("Geometry table data could not be seeded because {file} was not found.", file.FullName);
            return false;
        }

        /// <summary>
        /// Disposes tracked contexts synchronously and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public async ValueTask DisposeAsync()
        {
            // Contexts are disposed asynchronously first; the following Dispose(false) then finds
            // disposedValue set and does nothing.
            await DisposeAsyncCore().ConfigureAwait(false);

            Dispose(disposing: false);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Each context handed out with disposeManually false is disposed here.
                    foreach (IGeometryDbContext context in _createdContexts)
                        context.Dispose();
                    // Clearing the list drops the factory's references to contexts it has already
                    // disposed.
                    _createdContexts.Clear();
                }

                disposedValue = true;
            }
        }

        protected virtual async ValueTask DisposeAsyncCore()
        {
            if (!disposedValue)
            {
                // Mirrors the synchronous path but awaits each context's asynchronous disposal.
                foreach (IGeometryDbContext context in _createdContexts)
                    await context.DisposeAsync();
                _createdContexts.Clear();

                disposedValue = true;
            }
        }
    }
}
