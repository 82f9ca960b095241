/*
 * This interface gives read access to one entity type: all rows, one row by integer id, or the
 * rows that a specification's criteria select.
 */
namespace DataBrowser.Domain.Interfaces.Repositories
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DataBrowser.Specifications;

    public interface IRepository<T> where T : class
    {
        Task<IReadOnlyList<T>> ListAllAsync();
        // Null when no row has that id.
        Task<T?> GetByIdAsync(int id);
        Task<IReadOnlyList<T>> FindAsync(ISpecification<T> specification);
    }
}
