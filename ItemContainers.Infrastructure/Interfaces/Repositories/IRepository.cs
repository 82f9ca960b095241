/*
 * Contract for storing and reading aggregate roots of type T: synchronous add, update, delete and
 * detach calls sit beside async reads by id, by full list or by query specification, with
 * SaveChangeAsync returning an int.
 */
using ItemContainers.Domain.Interfaces.Entities;
using ItemContainers.Domain.Specifications.Query;
using Microsoft.EntityFrameworkCore.Storage;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ItemContainers.Infrastructure.Interfaces.Repositories;

/// <summary>
/// The generic repository interface.
/// </summary>
/// <typeparam name="T">A type whic implements <see cref="IAggregateRoot"/>.</typeparam>
public interface IRepository<T> where T : IAggregateRoot
{
    T Add(T entity);

    void Update(T entity);

    void Delete(T entity);

    void Detach(T entity);

    Task<T> GetByIdAsync(int id);

    Task<IReadOnlyList<T>> ListAllAsync();

    Task<IReadOnlyList<T>> FindAsync(IQuerySpecification<T> spec);

    Task<int> CountAsync(IQuerySpecification<T> spec);

    void AddRange(IList<T> entities);

    void UpdateRange(IList<T> entities);

    void DeleteRange(IList<T> entities);

    void ChangeAutoDetect();

    Task<int> SaveChangeAsync();

    /// <summary>
    /// The caller must commit or roll back the returned transaction and then dispose it.
    /// </summary>
    Task<IDbContextTransaction> BeginTransaction();
}
