/*
 * Serves the contact-type lookup list. It reads all GenTreaterLrtypes rows and projects them into
 * PublicReturnDto items with the mapper's configuration, then returns them wrapped in a Response.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.PayTblBaseInfos.Queries;

/// <summary>
/// Carries no parameters, so the full GenTreaterLrtypes set is returned each time.
/// </summary>
public record ContactTypeQuery : IRequest<Response<List<PublicReturnDto>>>;

public class ContactTypeQueryHandler : BaseRequestHandler<ContactTypeQuery, Response<List<PublicReturnDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;


    public ContactTypeQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }


    protected override async Task<Response<List<PublicReturnDto>>> HandleRequestAsync(ContactTypeQuery input, CancellationToken cancellationToken)
    {
        // No filter is applied here, unlike PayTblBaseInfoGetQuery, which keeps only active rows
        // of one type.
        var result = await _unitOfWork.GenTreaterLrtypes.GetAll.ProjectToListAsync<PublicReturnDto>(_mapper.ConfigurationProvider);
        return new Response<List<PublicReturnDto>>(result);
    }
}
