namespace DataBrowser.API.Dapper
{
    using System;
    using System.Data;
    using DatabrowserAPI.INF.Domain.Configuration;
    using Microsoft.Data.Sqlite;
    using Microsoft.Data.SqlClient;

    /// <summary>
    /// Opens no connection: it creates the ADO.NET connection that matches the configured DbType.
    /// </summary>
    public static class ConnectionFactory
    {
        public static IDbConnection CreateDbConnection(DatabaseConfig databaseConfig)
        {
            if ("SqlServer".Equals(databaseConfig.DbType, StringComparison.InvariantCultureIgnoreCase))
            {
                return new SqlConnection(databaseConfig.ConnectionString);
            }
            return new SqliteConnection(databaseConfig.ConnectionString);
        }
    }
}
