/*
 * EF repository for grid fields that adds a cancellable lookup by grid id. Both the grid id and
 * the user id are nullable.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Repository.EF;

public interface IGenFormGridFieldRepository : IRepository<GenFormGridField>
{
    Task<List<GenFormGridField>> GetByGridId(int? gridId, int? userId, CancellationToken cancellationToken);
}
