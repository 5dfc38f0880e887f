/*
 * Answers KindTafziliQuery by asking the accounting service for the KindTafziliDto list of the
 * requested accounting year and returning it as response data.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Accountings;
using CrmWebApi.Application.Common.Interfaces.Services.Accounting;
using CleanArchitecture.Application.Features;
using MediatR;

namespace CrmWebApi.Application.Features.Accountings.Queries;

public class GetKindTafziliQueryHandler : BaseRequestHandler<KindTafziliQuery, Response<List<KindTafziliDto>>>
{
    private readonly IAccountingService iAccountingService;

    public GetKindTafziliQueryHandler(IMapper mapper, IAccountingService accountingService) : base(mapper)
    {
        iAccountingService = accountingService;
    }

    protected override async Task<Response<List<KindTafziliDto>>> HandleRequestAsync(KindTafziliQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<List<KindTafziliDto>>();

        // The service call is synchronous, so the method completes without awaiting anything;
        // whatever list the service returns, null included, is placed in Data unchanged.
        var details = iAccountingService.GetKindTafzilis(input.AccYearId);
        result.Data = details;

        return result;
    }

}
