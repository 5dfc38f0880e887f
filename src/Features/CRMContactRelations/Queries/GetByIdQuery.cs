/*
 * Returns one contact relation by its key. The handler rejects a null query or a zero key with a
 * required-field message, then asks the Dapper repository for the row and wraps the result.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CrmContactRelations;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using Resources;

namespace CrmWebApi.Application.Features.CRMContactRelations.Queries
{
    public class GetByIdQuery : CRMContactRelationBase, IRequest<Response<GetCRMContactRelationByIdQueryDto>>
    {
        public int PkfCRMContactRelation { get; set; }
        public GetByIdQuery(int pkfCRMContactRelation)
        {
            PkfCRMContactRelation = pkfCRMContactRelation;
        }
    }

    public class GetByIdQueryHandler : BaseRequestHandler<GetByIdQuery, Response<GetCRMContactRelationByIdQueryDto>>
    {
        private readonly ICRMContactRelationDapperRepository _CRMContactRelationDapperRepository;

        public GetByIdQueryHandler(IMapper mapper, ICRMContactRelationDapperRepository CRMContactRelationDapperRepository, ISender mediator) : base(mapper)
        {
            _CRMContactRelationDapperRepository = CRMContactRelationDapperRepository;
        }

        protected async override Task<Response<GetCRMContactRelationByIdQueryDto>> HandleRequestAsync(GetByIdQuery input, CancellationToken cancellationToken)
        {
            // Only zero is treated as missing; negative keys pass through to the repository.
            if (input == null || input.PkfCRMContactRelation == 0)
                return new Response<GetCRMContactRelationByIdQueryDto>(null,
                    new List<string>() { String.Format( Resources.Messages.Errors.IsRequired, "شناسه ارتباط مخاطبین") });

            // No not-found check follows, so whatever the repository returns, including null, is
            // wrapped as the response value.
            var item = await _CRMContactRelationDapperRepository.GetCRMContactRelationByIdAsync(input.PkfCRMContactRelation);

            return new Response<GetCRMContactRelationByIdQueryDto>(item);
        }
    }
}
