namespace DatabrowserAPI.INF.Domain.Configuration
{
    /// <summary>
    /// Bound from a database section: DbType ("SQLite" or "SqlServer") and its connection string.
    /// </summary>
    public class DatabaseConfig
    {
        public string DbType { get; set; }
        public string ConnectionString { get; set; }
    }
}
