namespace DataBrowser.API.INF.Domain.DBDefinition
{
    using System.IO;
    using Databrowser.API.EFCoreCommon.Configuration.Base;
    using DatabrowserAPI.INF.Domain.Configuration;
    using Microsoft.Data.Sqlite;
    using Microsoft.Extensions.Logging;

    // Places the SQLite geometry databases under the storage directory: the shared file named by
    // the configured connection string, and beside it one file per node, "Node_<CODE>_<file>".
    public class SqliteNodeDbDefinition
    {
        private readonly ILogger<SqliteNodeDbDefinition> _logger;
        private readonly GeoDatabaseConfig _geoDatabaseConfig;

        public SqliteNodeDbDefinition(ILoggerFactory loggerFactory, GeoDatabaseConfig geoDatabaseConfig)
        {
            _logger = loggerFactory.CreateLogger<SqliteNodeDbDefinition>();
            _geoDatabaseConfig = geoDatabaseConfig;
        }

        // The node's own file is used when it exists or when forced; a blank node code, or a node
        // with no file of its own, gets the shared file.
        public (string connectionString, bool isNodeSpecific) GetConnectionStringByNodeCode(string? nodeCode, string storageDirectory, bool forceNodeSpecific)
        {
            var builder = new SqliteConnectionStringBuilder(_geoDatabaseConfig.ConnectionString);
            var sharedPath = Path.Combine(storageDirectory ?? "", builder.DataSource);
            var nodePath = string.IsNullOrWhiteSpace(nodeCode)
                ? null
                : Path.Combine(Path.GetDirectoryName(sharedPath) ?? "", CommonTableNames.NodePrefix(nodeCode) + Path.GetFileName(sharedPath));
            var isNodeSpecific = nodePath != null && (forceNodeSpecific || File.Exists(nodePath));
            builder.DataSource = isNodeSpecific ? nodePath : sharedPath;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(builder.DataSource))!);
            _logger.LogDebug("Geometry database for node {nodeCode}: {file}", nodeCode, builder.DataSource);
            return (builder.ToString(), isNodeSpecific);
        }
    }
}
