/*
 * Answers the general bank-list query: the handler reads nothing from the request, asks the
 * general bank service for its whole list and wraps it in a Response.
 */
using CrmWebApi.Application.Common.Dtos.Banks;
using CrmWebApi.Application.Common.Interfaces.Services.Banks;
using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.Banks.Queries
{
    public class GetGenBanksListQueryHandler : IRequestHandler<GetGenBanksListQuery, Response<List<GenBankDto>>>
    {
        private readonly IGenBankService genBankService;

        public GetGenBanksListQueryHandler(IGenBankService genBankService)
        {
            this.genBankService = genBankService;
        }
        public async Task<Response<List<GenBankDto>>> Handle(GetGenBanksListQuery request, CancellationToken cancellationToken)
        {
            // No request value is passed, so every call returns whatever GetBankList gives, and
            // the cancellation token is ignored.
            var bankList = genBankService.GetBankList();

            return new Response<List<GenBankDto>>(bankList);
        }
    }
}
