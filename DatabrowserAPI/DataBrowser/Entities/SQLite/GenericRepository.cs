/*
 * The repository queries DatabaseContext.Set<T>, so every result includes the AutoInclude
 * navigations configured there. Each result is turned into a list before it is returned, so
 * callers never receive a deferred query.
 */
namespace DataBrowser.Entities.SQLite
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DataBrowser.Domain.Interfaces.Repositories;
    using DataBrowser.Specifications;
    using Microsoft.EntityFrameworkCore;

    // Reads the entities of DatabaseContext, with what they always load.
    public class GenericRepository<T> : IRepository<T>
        where T : class
    {
        protected readonly DatabaseContext _dbContext;

        public GenericRepository(DatabaseContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task<IReadOnlyList<T>> ListAllAsync()
        {
            return await _dbContext.Set<T>().ToListAsync().ConfigureAwait(true);
        }

        public async Task<T?> GetByIdAsync(int id)
        {
            // The method reads the key name from the EF model, so it works for NodeId, HubId or
            // ViewTemplateId alike. T must be an entity type of the context whose first key
            // property is an int.
            var key = _dbContext.Model.FindEntityType(typeof(T))!.FindPrimaryKey()!.Properties[0].Name;
            return await _dbContext.Set<T>().FirstOrDefaultAsync(e => EF.Property<int>(e, key) == id).ConfigureAwait(true);
        }

        public async Task<IReadOnlyList<T>> FindAsync(ISpecification<T> specification)
        {
            // Criteria is applied as a query expression, so EF translates it into the database
            // query where it can.
            return await _dbContext.Set<T>().Where(specification.Criteria).ToListAsync().ConfigureAwait(true);
        }
    }
}
