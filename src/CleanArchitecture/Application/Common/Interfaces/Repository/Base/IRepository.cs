/*
 * Generic repository for one entity type: a queryable over all rows, insert, update and delete,
 * and async lookup by key or by predicate, each lookup giving null when nothing matches.
 */
using System.Linq.Expressions;

namespace CleanArchitecture.Application.Common.Interfaces.Repository.Base;

public interface IRepository<T> where T : class
{
    IQueryable<T> GetAll { get; }
    void Insert(T entity);
    void Update(T entity);
    void Delete(T entity);
    Task<T?> FindByIdAsync(object id, CancellationToken cancellationToken = default);
    Task<T?> Get(Expression<Func<T, bool>> predicate);
}
