/*
 * Returns every contact relation. The handler ignores the query's contents, asks the Dapper
 * repository for the full list, and wraps it in a response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CrmContactRelations;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;


namespace CrmWebApi.Application.Features.CRMContactRelations.Queries
{

    public class GetQuery : CRMContactRelationBase, IRequest<Response<List<GetCRMContactRelationQueryDto>>>
    {

    }

    public class GetQueryHandler : BaseRequestHandler<GetQuery, Response<List<GetCRMContactRelationQueryDto>>>
    {
        private readonly ICRMContactRelationDapperRepository _CRMContactRelationDapperRepository;

        public GetQueryHandler(IMapper mapper, ICRMContactRelationDapperRepository CRMContactRelationDapperRepository, ISender mediator) : base(mapper)
        {
            _CRMContactRelationDapperRepository = CRMContactRelationDapperRepository;
        }

        protected async override Task<Response<List<GetCRMContactRelationQueryDto>>> HandleRequestAsync(GetQuery input, CancellationToken cancellationToken)
        {

            // No filter from the query is passed on, so the inherited base members have no effect
            // on which rows come back.
            List<GetCRMContactRelationQueryDto> items = await _CRMContactRelationDapperRepository.GetCRMContactRelationAsync();

            return new Response<List<GetCRMContactRelationQueryDto>>(items);
        }
    }
}
