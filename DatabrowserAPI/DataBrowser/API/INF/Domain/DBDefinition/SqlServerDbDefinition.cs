/*
 * This class gives IDBDefinition the SQL Server connection string taken unchanged from
 * GeoDatabaseConfig. Unlike the SQLite definition, it does not use a node code or a storage
 * directory.
 */
namespace DataBrowser.API.INF.Domain.DBDefinition
{
    using DatabrowserAPI.INF.Domain.Configuration;
    using DatabrowserAPI.Interfaces.Database;
    using Microsoft.Extensions.Logging;

    // The SQL Server geometry database named by the configured connection string.
    public class SqlServerDbDefinition : IDBDefinition
    {
        private readonly GeoDatabaseConfig _geoDatabaseConfig;

        public SqlServerDbDefinition(ILoggerFactory loggerFactory, GeoDatabaseConfig geoDatabaseConfig)
        {
            _geoDatabaseConfig = geoDatabaseConfig;
        }

        /// <summary>
        /// The value is read on every call, so later calls see any change to the config object's
        /// ConnectionString.
        /// </summary>
        public string GetConnectionString() => _geoDatabaseConfig.ConnectionString;
    }
}
