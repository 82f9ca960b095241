/*
 * Supplies the connection string of a configured database.
 */
namespace DatabrowserAPI.Interfaces.Database
{
    public interface IDBDefinition
    {
        string GetConnectionString();
    }
}
