using DataBrowser.INF.GeometryDb.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace DataBrowser.INF.GeometryDb.Context.Interfaces;

/// <summary>
/// Defines the operations that GeometryDbContext offers callers. Geometries are exposed only
/// through the IGeometry interface. Disposal is part of the contract, so whoever holds a context
/// controls its lifetime.
/// </summary>
public interface IGeometryDbContext: IAsyncDisposable, IDisposable
{
    string? NodeCode { get; }
    IQueryable<Model.Interfaces.IGeometry> Geometries { get; }
    Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry Remove(object entity);
    Task<bool> RemoveAllRangeAsync(IEnumerable<Model.Interfaces.IGeometry> geometries, CancellationToken cancellationToken = default);
    Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry Update(object entity);
    /// <summary>
    /// Remove and Update only stage changes; nothing reaches the database until this or a range
    /// helper commits.
    /// </summary>
    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default(CancellationToken));
    Task<bool> SaveRangeChangesAsync(IEnumerable<Model.Interfaces.IGeometry> geometries,
        CancellationToken cancellationToken = default);
    DatabaseFacade GetDatabase();
}
