namespace DatabrowserAPI.INF.Domain.Configuration
{
    // Database: geometries in the EF store read by the geometry manager; Ast: the SQL Server store.
    public enum GeoDatabaseType
    {
        Database,
        Ast
    }
}
