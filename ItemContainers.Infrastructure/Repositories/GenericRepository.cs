/*
 * Gives generic data access for aggregate roots over the shared item container context: lookups,
 * spec-driven queries and counts, tracking changes and saving. Add, Update, Delete and the range
 * methods only change tracked state. Nothing reaches the database until SaveChangeAsync,
 * optionally inside a transaction from BeginTransaction.
 */
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Interfaces.Entities;
using ItemContainers.Domain.Specifications.Query;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using ItemContainers.Infrastructure.Specifications;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Linq;

namespace ItemContainers.Infrastructure.Repositories;
public class GenericRepository<T> : IRepository<T>
    where T : class, IAggregateRoot
{
    protected readonly ItemContainerDBContext _dbContext;

    public GenericRepository(ItemContainerDBContext dbContext)
    {
        _dbContext = dbContext;
    }
    public void ChangeAutoDetect()
    {
        // Turns automatic change detection off for the rest of this context's life. This class has
        // no way to turn it back on.
        _dbContext.ChangeTracker.AutoDetectChangesEnabled = false;
    }

    public async Task<IDbContextTransaction> BeginTransaction()
    {
        return await _dbContext.Database.BeginTransactionAsync();
    }

    public virtual async Task<T> GetByIdAsync(int id)
    {
        // FindAsync returns an already tracked entity without a query. Otherwise it queries by the
        // single key and returns null when none matches.
        return await _dbContext.Set<T>().FindAsync(id).ConfigureAwait(true);
    }

    public async Task<IReadOnlyList<T>> ListAllAsync()
    {
        return await _dbContext.Set<T>().ToListAsync().ConfigureAwait(true);
    }

    public async Task<IReadOnlyList<T>> FindAsync(IQuerySpecification<T> spec)
    {
        return await ApplySpecification(spec).ToListAsync().ConfigureAwait(true);
    }

    public async Task<int> CountAsync(IQuerySpecification<T> spec)
    {
        return await ApplySpecification(spec).CountAsync().ConfigureAwait(true);
    }

    public async Task<int> SaveChangeAsync()
    {
        return await _dbContext.SaveChangesAsync();
    }

    public T Add(T entity)
    {
        _dbContext.Set<T>().Add(entity);

        return entity;
    }

    public void Update(T entity)
    {
        // Marks every property as modified, so the save writes all columns. A detached entity is
        // attached as well; only this entity is affected, not related ones.
        _dbContext.Entry(entity).State = EntityState.Modified;
    }

    public virtual void Delete(T entity)
    {
        _dbContext.Set<T>().Remove(entity);
    }

    /// <summary>
    /// Both FindAsync and CountAsync build their query here, so paging from the spec also limits
    /// the count.
    /// </summary>
    private IQueryable<T> ApplySpecification(IQuerySpecification<T> spec)
    {
        return SpecificationEvaluator<T>.GetQuery(_dbContext.Set<T>().AsQueryable(), spec);
    }

    public void AddRange(IList<T> entities)
    {
        _dbContext.Set<T>().AddRange(entities);
    }

    public void UpdateRange(IList<T> entities)
    {
        // Unlike Update, DbSet.UpdateRange also walks related entities reachable from each item.
        _dbContext.Set<T>().UpdateRange(entities);
    }

    public void DeleteRange(IList<T> entities)
    {
        _dbContext.Set<T>().RemoveRange(entities);
    }

    public void Detach(T entity)
    {
        // Stops tracking the entity, so later changes to it are not saved.
        _dbContext.Entry(entity).State = EntityState.Detached;
    }

}
