/*
 * Updates an existing contact relation. The handler checks the key and both Shamsi dates, loads
 * the stored row, and copies the editable fields onto it. It converts the dates to Miladi, stamps
 * the editor and edit time, and saves the row with Update and Commit. Any failed check returns a
 * formatted message before anything is written.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CrmContactRelations;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using Resources;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMContactRelations.Commands
{

    public class CRMContactRelationUpdateCommand : CRMContactRelationBase, IRequest<Response<int>>
    {
        public int PkfCRMContactRelation { get; set; }
        /// <summary>
        /// The editor id is kept out of the public properties. The caller sets it with
        /// SetEditUserId, and the handler reads it into EditedUserId.
        /// </summary>
        private int editUserId;
        public int GetEditUserId()
        {
            return editUserId;
        }

        public void SetEditUserId(int value)
        {
            editUserId = value;
        }
    }

    public class CRMContactRelationUpdateCommandHandler : BaseRequestHandler<CRMContactRelationUpdateCommand, Response<int>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;

        public CRMContactRelationUpdateCommandHandler(ISadraUnitOfWork unitOfWork,
                                                       IMapper mapper, IDateTimeProvider dateTimeProvider)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
        }
        protected async override Task<Response<int>> HandleRequestAsync(CRMContactRelationUpdateCommand model, CancellationToken cancellationToken)
        {
            if (!(model.PkfCRMContactRelation > 0))
                return new Response<int>(string.Format(Resources.Messages.Errors.GreaterThanZero, "PkfCRMContactRelation(شناسه ارتباط مخاطب)"));


            if (!string.IsNullOrEmpty(model.ActiveFromDateShamsi) && !dateTimeProvider.getCorrectPersianDate(model.ActiveFromDateShamsi).Item1)
                return new Response<int>(String.Format(Resources.Messages.Errors.InvalidValue, "ActiveFromDateShamsi(از تاریخ)"));

            // Unlike the start date, the end date is always validated, with no emptiness check
            // first. An empty end date is therefore passed to getCorrectPersianDate as it is.
            if (!dateTimeProvider.getCorrectPersianDate(model.ActiveToDateShamsi).Item1)
                return new Response<int>(String.Format(Resources.Messages.Errors.InvalidValue, "ActiveToDateShamsi(تا تاریخ)"));

            // The row is loaded without tracking. The changes below are applied to this detached
            // instance and then sent through Update.
            var contactRelation = await _unitOfWork.CRMContactRelations.GetAll.AsNoTracking()
                                         .FirstOrDefaultAsync(r => r.PkfCRMContactRelation == model.PkfCRMContactRelation);

            if (contactRelation == null)
                return new Response<int>(string.Format(Resources.Messages.Errors.NotFoundObject, "PkfCRMContactRelation=" + model.PkfCRMContactRelation));


            contactRelation.FkfCRMContactRelationType = model.FkfCRMContactRelationType;
            contactRelation.FkfCRMContactJob = model.FkfCRMContactJob;
            // An empty start date leaves the stored start date and its Miladi value unchanged.
            // Every other field below is overwritten from the command.
            if (!string.IsNullOrEmpty(model.ActiveFromDateShamsi))
            {
                contactRelation.ActiveFromDateShamsi = model.ActiveFromDateShamsi;
                contactRelation.ActiveFromDate = dateTimeProvider.ToMiladiDate(contactRelation.ActiveFromDateShamsi);
            }
            contactRelation.ActiveToDateShamsi = model.ActiveToDateShamsi;
            contactRelation.ActiveToDate = dateTimeProvider.ToMiladiDate(contactRelation.ActiveToDateShamsi);
            contactRelation.FkfContactParent = model.FkfContactParent;
            contactRelation.FkfContactChild = model.FkfContactChild;
            contactRelation.Memo = model.Memo;
            // EditedDate uses the local clock. The created user and date are left as they were
            // loaded.
            contactRelation.EditedDate = DateTime.Now;
            contactRelation.EditedUserId = model.GetEditUserId();

            _unitOfWork.CRMContactRelations.Update(contactRelation);

            await _unitOfWork.Commit(cancellationToken, false, false);

            return new Response<int>(contactRelation.PkfCRMContactRelation);
        }

    }
}
