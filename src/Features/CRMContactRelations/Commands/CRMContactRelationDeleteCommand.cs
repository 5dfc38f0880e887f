/*
 * Deletes one contact relation by key. The handler rejects keys that are not positive, loads the
 * row, returns a not-found message when the row is absent, and otherwise deletes it, commits, and
 * returns the key.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using Resources;
using Microsoft.EntityFrameworkCore;


namespace CrmWebApi.Application.Features.CRMContactRelations.Commands
{

    public class CRMContactRelationDeleteCommand : IRequest<Response<int>>
    {
        public int PkfCRMContactRelation { get; set; }

        public CRMContactRelationDeleteCommand(int pkfCRMContactRelation)
        {
            PkfCRMContactRelation = pkfCRMContactRelation;
        }
    }

    public class CRMContactRelationDeleteCommandHandler : BaseRequestHandler<CRMContactRelationDeleteCommand, Response<int>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;

        public CRMContactRelationDeleteCommandHandler(ISadraUnitOfWork unitOfWork,
                                                       IMapper mapper, IDateTimeProvider dateTimeProvider)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
        }
        protected async override Task<Response<int>> HandleRequestAsync(CRMContactRelationDeleteCommand model, CancellationToken cancellationToken)
        {
            // Zero and negative keys are rejected here, before any database call.
            if (!(model.PkfCRMContactRelation > 0))
                return new Response<int>(string.Format( Resources.Messages.Errors.GreaterThanZero, "PkfCRMContactRelation(شناسه ارتباط مخاطب)"));

            // The row is loaded without change tracking. That detached instance is what gets
            // passed to Delete.
            var contactRelation = await _unitOfWork.CRMContactRelations.GetAll.AsNoTracking()
                                            .FirstOrDefaultAsync(r => r.PkfCRMContactRelation == model.PkfCRMContactRelation);

            // A positive key that matches no row ends here, and nothing is deleted or committed.
            if (contactRelation == null)
                return new Response<int>(string.Format(Resources.Messages.Errors.NotFoundObject, "PkfCRMContactRelation=" + model.PkfCRMContactRelation));

            _unitOfWork.CRMContactRelations.Delete(contactRelation);

            await _unitOfWork.Commit(cancellationToken, false, false);

            // The returned value is the key of the row that was just deleted.
            return new Response<int>(contactRelation.PkfCRMContactRelation);
        }

    }
}
