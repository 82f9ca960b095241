namespace DatabrowserAPI.INF.Domain.Configuration
{
    // Selects the geometry store: the mode, the provider ("SQLite", "NoSql" or "SqlServer") and
    // its connection string. For SQLite the data source names the shared file, relative to the
    // storage directory.
    public class GeoDatabaseConfig
    {
        public GeoDatabaseType GeoType { get; set; }
        public string DbType { get; set; }
        public string ConnectionString { get; set; }
    }
}
