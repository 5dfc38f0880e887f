using AutoMapper;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Treater;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Base;
using MediatR;

namespace CrmWebApi.Application.Features.TreaterAccountNumbers.Queries;
/// <summary>
/// FkfTreater is passed as the only argument to TreaterAccountNumberByPkfTreater.
/// </summary>
public record TreaterAccountNumberQuery(int FkfTreater) : IRequest<Response<List<PublicReturnDto>>>;
/// <summary>
/// Handles TreaterAccountNumberQuery, whatever the class name says. It lists the account details of
/// one party.
/// </summary>
public class GenTitleGetQueryHandler : BaseRequestHandler<TreaterAccountNumberQuery, Response<List<PublicReturnDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private ITreaterService treaterService;



    public GenTitleGetQueryHandler(ITreaterService treaterService
        , IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
    {
        this.treaterService = treaterService;
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<PublicReturnDto>>> HandleRequestAsync(TreaterAccountNumberQuery input, CancellationToken cancellationToken)
    {
        // The party id is not checked. Whatever list the service returns is wrapped as Data.
        var res =treaterService.TreaterAccountNumberByPkfTreater(input.FkfTreater);
        return new Response<List<PublicReturnDto>>(res);
    }
}
