/*
 * Generic EF repository over one entity set of the context. Insert, Update and Delete only mark
 * entities in the change tracker, and nothing is written until the context saves. GetAll returns
 * the set as a query that has not run yet, so callers can compose filters before it executes.
 */
using System.Linq.Expressions;
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Repositories;

public class Repository<T>(CrmDbContext context) : IRepository<T> where T : class
{
    protected readonly CrmDbContext _context = context;

    public IQueryable<T> GetAll => _context.Set<T>();

    public void Insert(T entity) => _context.Set<T>().Add(entity);

    public void Update(T entity) => _context.Set<T>().Update(entity);

    public void Delete(T entity) => _context.Set<T>().Remove(entity);

    /// <summary>
    /// FindAsync returns an entity the context already tracks without a query. The id must match
    /// the entity's key type.
    /// </summary>
    public async Task<T?> FindByIdAsync(object id, CancellationToken cancellationToken = default)
        => await _context.Set<T>().FindAsync([id], cancellationToken);

    /// <summary>
    /// This gives null when nothing matches. With no ordering, which of several matches comes back
    /// is up to the database.
    /// </summary>
    public Task<T?> Get(Expression<Func<T, bool>> predicate) => _context.Set<T>().FirstOrDefaultAsync(predicate);
}
