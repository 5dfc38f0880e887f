/*
 * Creates a contact relation type. The handler maps the command's title and active flag onto a
 * CRMContactRelationType, inserts it through the unit of work, commits, and returns the record's
 * key.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using Resources;
using CrmWebApi.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Features.CRMContactRelations.Commands
{

    /// <summary>
    /// No field is validated, so any title value, including an empty one, is mapped and inserted as
    /// given.
    /// </summary>
    public class CRMContactRelationTypeCreateCommand : IRequest<Response<int>>, IMapFrom<CRMContactRelationType>
    {
        public string Title { get; set; }
        public bool IsActive { get; set; }

    }

    public class CRMContactRelationTypeCreateCommandHandler : BaseRequestHandler<CRMContactRelationTypeCreateCommand, Response<int>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;

        public CRMContactRelationTypeCreateCommandHandler(ISadraUnitOfWork unitOfWork,
                                                       IMapper mapper, IDateTimeProvider dateTimeProvider)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
        }
        protected async override Task<Response<int>> HandleRequestAsync(CRMContactRelationTypeCreateCommand model, CancellationToken cancellationToken)
        {

            var item = _mapper.Map<CRMContactRelationType>(model);

            _unitOfWork.CRMContactRelationTypes.Insert(item);
            await _unitOfWork.Commit(cancellationToken, false, false);

            // The key is read after Commit, so it holds whatever PkfCRMContactRelationType
            // contains once the commit has finished.
            return new Response<int>(item.PkfCRMContactRelationType);
        }

    }
}
