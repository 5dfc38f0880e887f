/*
 * Builds the active personnel list that a given contact may see. It first loads the contact's tree
 * data record. If that record has any non-empty ContactAccess string, every active contact in the
 * personnel group is returned. Otherwise only the contact's direct reports are returned,
 * de-duplicated by contact key.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMContact.Queries;

public record CRMContactGetActivePersonelsQuery(int? contactId) : IRequest<Response<List<CRMContactGetActivePersonelsDto>>>;

public class CRMContactGetActivePersonelsQueryHandler : BaseRequestHandler<CRMContactGetActivePersonelsQuery, Response<List<CRMContactGetActivePersonelsDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    public CRMContactGetActivePersonelsQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<CRMContactGetActivePersonelsDto>>> HandleRequestAsync(CRMContactGetActivePersonelsQuery input,
                                                                                                       CancellationToken cancellationToken)
    {
        // A missing record gives null, which the null-conditional access below turns into the
        // direct-report branch.
        var contactTreeDataInfo = await _unitOfWork.ContactTreeDataInfo.Get(x => x.FkfContact == input.contactId);
        // The access string's content is never inspected. Any value such as "x" grants the full
        // list, while null or "" falls through.
        if (!string.IsNullOrEmpty(contactTreeDataInfo?.ContactAccess) && contactTreeDataInfo.ContactAccess.Length > 0)
        {
            return await GetAllActivePersonels(cancellationToken);
        }

        return await GetAllActivePersonelsOfCurrentUser(input, cancellationToken);
    }

    private async Task<Response<List<CRMContactGetActivePersonelsDto>>> GetAllActivePersonels(CancellationToken cancellationToken)
    {
        // ToListAsync runs the join and DISTINCT in the database, so a contact listed in several
        // personnel-group rows comes back once.
        var activePersonels = await (from con in _unitOfWork.CRMContact.GetAll
                       join gro in _unitOfWork.CRMContactGroups.GetAll on con.PkfContact equals gro.FkfContact
                       where con.IsActive.Value && gro.FkfContactGroupType == (int)EnumCRMContactGroupType.Personel
                       select new CRMContactGetActivePersonelsDto
                       {
                           PkfContact = con.PkfContact,
                           Name = con.Name,
                           Family = con.Family,
                           FkfTreater = con.FkfTreater,
                       }).Distinct().ToListAsync();

        return new Response<List<CRMContactGetActivePersonelsDto>>(activePersonels);
    }

    private async Task<Response<List<CRMContactGetActivePersonelsDto>>> GetAllActivePersonelsOfCurrentUser(CRMContactGetActivePersonelsQuery input, CancellationToken cancellationToken)
    {
        // This branch reads contactId.Value, which throws InvalidOperationException when the query
        // carried no id. The call blocks on Result instead of awaiting.
        List<CrmWebApi.Domain.Entities.CRMContact> contacts = _unitOfWork.CRMContact.GetDirectReportContacts(input.contactId.Value).Result;

        var query = contacts.Select(x => new CRMContactGetActivePersonelsDto()
        {
            PkfContact = x.PkfContact,
            Name = x.Name,
            Family = x.Family,
            FkfTreater = x.FkfTreater
        });

        // DistinctBy keeps the first DTO seen for each PkfContact and drops later ones, even if
        // their names differ.
        return new Response<List<CRMContactGetActivePersonelsDto>>(query.DistinctBy(x => x.PkfContact).ToList());
    }
}
