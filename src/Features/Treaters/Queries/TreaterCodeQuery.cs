/*
 * MediatR query for a treater code. The record carries the accounting year and the treater
 * accounting type. The handler passes both to ITreaterService.GetCode and wraps the returned
 * string in a Response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;
using System.Threading;
using System.Threading.Tasks;
using CrmWebApi.Application.Common.Interfaces.Services.Treater;

namespace CrmWebApi.Application.Features.Treaters.Queries
{
    public record TreaterCodeQuery : IRequest<Response<string>>
    {
        public int AccYearId { get; set; }
         
        public int TreaterTypeAccountingId { get; set; }

    }



    public class TreaterCodeQueryHandler : BaseRequestHandler<TreaterCodeQuery, Response<string>>
    {
       
        private readonly ITreaterService iTreaterService;
        public TreaterCodeQueryHandler(IMapper mapper,  ITreaterService treaterService) : base(mapper)
        {
            iTreaterService = treaterService;
        }

        protected override async Task<Response<string>> HandleRequestAsync(TreaterCodeQuery input, CancellationToken cancellationToken)
        {
            var result=new Response<string>();
            // GetCode takes the type id first and the year second. Both are int, so swapping them
            // would still compile.
            var details =  iTreaterService.GetCode(input.TreaterTypeAccountingId,input.AccYearId);
            result.Data = details;
            return result;      
        }
    }

}
