/*
 * Defines a factory that hands out node-scoped geometry contexts. It can also drop a node's
 * database, seed data, and be disposed.
 */
using DataBrowser.INF.GeometryDb.Context.Interfaces;

namespace DataBrowser.INF.GeometryDb.Factory.Interfaces;

public interface IGeometryDbContextFactory
{
    void Dispose();
    ValueTask DisposeAsync();
    Task<bool> DropGeometryDb(string nodeCode, bool onlyNodeSpecific = true);
    Task<IGeometryDbContext> GetGeometryDbContextAsync(string nodeCode, bool disposeManually = false, bool forceNodeSpecific = false);
    Task<bool> SeedData();
}
