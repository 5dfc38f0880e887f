/*
 * EF repository for print definitions that returns a single GenFormPrint for a form id, with
 * cancellation.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Repository.EF;

public interface IGenFormPrintRepository : IRepository<GenFormPrint>
{
    Task<GenFormPrint> GetByFormId(int formId, CancellationToken cancellationToken);
}
