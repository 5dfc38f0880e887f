/*
 * EF repository for form grids that adds a cancellable lookup of a form's grids, given a form id
 * and a user id.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Repository.EF;

public interface IGenFormGridRepository : IRepository<GenFormGrid>
{
    Task<List<GenFormGrid>> GetByFormId(int formId, int userId, CancellationToken cancellationToken);
}
