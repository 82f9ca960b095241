/*
 * Defines a per-node geometry store that saves a batch and loads all geometries, with an existence
 * flag.
 */
using DataBrowser.INF.GeometryDb.Model.Interfaces;
using DataBrowser.Interfaces.Database;
namespace DataBrowser.INF.GeometryDb.Manager.Interfaces;

public interface IGeometryManager : IGeoDB
{
    Task<bool> SaveGeometriesRange(string nodeCode, IEnumerable<IGeometry> geometries);
    Task<(List<IGeometry> geometries, bool exists)?> GetAllGeometriesAsync(string nodeCode);
}
