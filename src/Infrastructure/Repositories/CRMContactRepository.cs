using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Repositories;

public class CRMContactRepository(CrmDbContext context) : Repository<CRMContact>(context), ICRMContactRepository
{
    /// <summary>
    /// The contacts that are children of the given contact in a relation that still holds today.
    /// </summary>
    public Task<List<CRMContact>> GetDirectReportContacts(int pkfContact)
        => (from relation in _context.Set<CRMContactRelation>()
            join contact in _context.Set<CRMContact>() on relation.FkfContactChild equals (int?)contact.PkfContact
            where relation.FkfContactParent == pkfContact && (relation.ActiveToDate == null || relation.ActiveToDate >= DateTime.Today)
            select contact).ToListAsync();
}
