/*
 * Answers a bank-list query for one accounting year: the handler passes AccYear to the bank
 * service and wraps the returned list in a Response.
 */
using CrmWebApi.Application.Common.Dtos.Banks;
using CrmWebApi.Application.Common.Interfaces.Services.Banks;
using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.Banks.Queries
{
    public class GetBanksListQueryHandler : IRequestHandler<GetBanksListQuery, Response<List<BankDto>>>
    {
        private readonly ICasBankService casBankService;

        public GetBanksListQueryHandler(ICasBankService casBankService)
        {
            this.casBankService = casBankService;
        }
        public async Task<Response<List<BankDto>>> Handle(GetBanksListQuery request, CancellationToken cancellationToken)
        {
            // Nothing here is awaited, and the cancellation token is not passed on, so the year
            // filter is applied entirely by GetBankList.
            var bankList = casBankService.GetBankList(request.AccYear);

            return new Response<List<BankDto>>(bankList);
        }
    }
    public record GetBanksListQuery(int AccYear) : IRequest<Response<List<BankDto>>> { }
}
