/*
 * Returns every relation of one contact as detail rows. The handler rejects a null query or a zero
 * contact id, then passes the id to the Dapper repository and wraps the list it returns unchanged.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CrmContactRelations;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using Resources;

namespace CrmWebApi.Application.Features.CRMContactRelations.Queries
{
    /// <summary>
    /// Only PkfCRMContact is used by the handler; the members inherited from CRMContactRelationBase
    /// are not read.
    /// </summary>
    public class GetByContactIdQuery : CRMContactRelationBase, IRequest<Response<List<GetCRMContactRelationByIdQueryDto>>>
    {
        public int PkfCRMContact { get; set; }
        public GetByContactIdQuery(int pkfCRMContact)
        {
            PkfCRMContact = pkfCRMContact;
        }
    }

    public class GetByContactIdQueryHandler : BaseRequestHandler<GetByContactIdQuery, Response<List<GetCRMContactRelationByIdQueryDto>>>
    {
        private readonly ICRMContactRelationDapperRepository _CRMContactRelationDapperRepository;

        public GetByContactIdQueryHandler(IMapper mapper, ICRMContactRelationDapperRepository CRMContactRelationDapperRepository, ISender mediator) : base(mapper)
        {
            _CRMContactRelationDapperRepository = CRMContactRelationDapperRepository;
        }

        protected async override Task<Response<List<GetCRMContactRelationByIdQueryDto>>> HandleRequestAsync(GetByContactIdQuery input, CancellationToken cancellationToken)
        {
            // Only zero is rejected here, so a negative id still reaches the repository.
            if (input == null || input.PkfCRMContact == 0)
                return new Response<List<GetCRMContactRelationByIdQueryDto>>(null,
                    new List<string>() { String.Format(Resources.Messages.Errors.IsRequired, "شناسه مخاطب") });

            // The repository's list is returned as is, with no filtering or mapping applied in
            // this handler.
            List<GetCRMContactRelationByIdQueryDto> item = await _CRMContactRelationDapperRepository.GetCRMContactRelationByPkfContactAsync(input.PkfCRMContact);

            return new Response<List<GetCRMContactRelationByIdQueryDto>>(item);
        }
    }
}
