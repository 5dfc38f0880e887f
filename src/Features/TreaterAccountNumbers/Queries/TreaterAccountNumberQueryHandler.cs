/*
 * Passes the treater key from the query to the treater service and wraps the returned list of
 * PublicReturnDto in a Response.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Treater;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Base;
using MediatR;

namespace CrmWebApi.Application.Features.TreaterAccountNumbers.Queries;
public record TreaterAccountNumberQuery(int FkfTreater) : IRequest<Response<List<PublicReturnDto>>>;
/// <summary>
/// Lists the account details of one party.
/// </summary>
public class TreaterAccountNumberQueryHandler : BaseRequestHandler<TreaterAccountNumberQuery, Response<List<PublicReturnDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private ITreaterService treaterService;



    public TreaterAccountNumberQueryHandler(ITreaterService treaterService
        , IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
    {
        this.treaterService = treaterService;
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<PublicReturnDto>>> HandleRequestAsync(TreaterAccountNumberQuery input, CancellationToken cancellationToken)
    {
        // FkfTreater is handed to a service method keyed by PkfTreater, so the value is the
        // treater's own key. The handler neither checks the value nor catches exceptions from this
        // call.
        var accountNumbers =treaterService.TreaterAccountNumberByPkfTreater(input.FkfTreater);
        return new Response<List<PublicReturnDto>>(accountNumbers);
    }
}
