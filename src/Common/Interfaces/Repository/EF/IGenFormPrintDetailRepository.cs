/*
 * EF repository for print details that adds a cancellable lookup by print id, with an optional
 * user id.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Repository.EF;

public interface IGenFormPrintDetailRepository : IRepository<GenFormPrintDetail>
{
    Task<List<GenFormPrintDetail>> GetByPrintId(int printId, int? userId, CancellationToken cancellationToken);
}
