/*
 * Saves pending repository changes with Commit, whose two flags default to true, and exposes
 * beginning and committing an explicit transaction.
 */
namespace CleanArchitecture.Application.Common.Interfaces.Repository.Base;

public interface IUnitOfWork
{
    Task<int> Commit(CancellationToken cancellationToken = default, bool withDateTrace = true, bool withEditUser = true);
    Task BeginTransaction(CancellationToken cancellationToken);
    Task CommitTransaction(CancellationToken cancellationToken);
}
