/*
 * EF repository for contacts that adds a query returning the direct-report contacts of a given
 * contact key.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Repository.EF;

public interface ICRMContactRepository : IRepository<CRMContact>
{
    Task<List<CRMContact>> GetDirectReportContacts(int pkfContact);
}
