/*
 * Looks up the one active contact whose FkfTreater matches the query, with its groups and each
 * group's type loaded, and maps it to a DTO. It then fills Tell and Mobile with two more queries
 * on stored property values. When nothing matches, the response carries null data.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMContact.Queries;
public class CRMContactGetByPkfTreaterQueryHandler :
    BaseRequestHandler<CRMContactGetByPkfTreaterQuery, Response<CRMContactGetDto>>

{
    /// <summary>
    /// Serves both the contact repository and the property-value repository used below.
    /// </summary>
    private readonly ISadraUnitOfWork _unitOfWork;

    public CRMContactGetByPkfTreaterQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected async override Task<Response<CRMContactGetDto>> HandleRequestAsync(CRMContactGetByPkfTreaterQuery input, CancellationToken cancellationToken)
    {
        // SingleOrDefaultAsync gives null when no active contact matches and throws when two or
        // more do, so each treater may have at most one active contact.
        var data = await _unitOfWork.CRMContact.GetAll.
            Include(t => t.CRMContactGroupsFkfContactNavigations).
            ThenInclude(t => t.FkfContactGroupTypeNavigation).Where(s => s.FkfTreater == input.pkfTreater && s.IsActive == true).
            AsNoTracking().
            SingleOrDefaultAsync();
        var viewModel = _mapper.Map<CRMContactGetDto>(data);
        // A null view model here means no contact was found, and returning early keeps
        // data.PkfContact from being read on null.
        if (viewModel == null)
            return new Response<CRMContactGetDto>(null, true);
        // Property values are matched by the contact id. When no value is stored, Tell or Mobile
        // stays null.
        viewModel.Tell = await _unitOfWork.CRMContactPropertyValues
             .GetAll.Where(x => x.FkfCustomer == data.PkfContact && x.FkfProperty == (int)EContactProperty.Phone).Select(y => y.UserValue)
            .FirstOrDefaultAsync();
        viewModel.Mobile = await _unitOfWork.CRMContactPropertyValues
            .GetAll.Where(x => x.FkfCustomer == data.PkfContact && x.FkfProperty == (int)EContactProperty.Mobile).Select(y => y.UserValue)
            .FirstOrDefaultAsync();
        return new Response<CRMContactGetDto>(viewModel, true);
    }
}
