/*
 * Creates a contact relation from Shamsi (Persian calendar) dates. The handler first validates the
 * dates, then fills a missing start date with today, and then requires an end date. Next it maps
 * the command to a CRMContactRelation, converts both dates to Miladi (Gregorian), stamps the
 * creator and creation time, inserts the row and commits. Each failed check returns early with a
 * formatted message, so nothing is written in that case.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CrmContactRelations;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using Resources;
using CrmWebApi.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Features.CRMContactRelations.Commands
{

    public class CRMContactRelationCreateCommand : CRMContactRelationBase, IRequest<Response<int>>, IMapFrom<CRMContactRelation>
    {
        /// <summary>
        /// The creator id is held in a field with get and set methods rather than a property, so it
        /// is not part of the command's public property set. The caller sets it with
        /// SetCreatedUserId, and the handler reads it when stamping the entity.
        /// </summary>
        private int createdUserId;

        public int GetCreatedUserId()
        {
            return createdUserId;
        }

        public void SetCreatedUserId(int value)
        {
            createdUserId = value;
        }

    }

    public class CRMContactRelationCreateCommandHandler : BaseRequestHandler<CRMContactRelationCreateCommand, Response<int>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;

        public CRMContactRelationCreateCommandHandler(ISadraUnitOfWork unitOfWork,
                                                       IMapper mapper, IDateTimeProvider dateTimeProvider)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
        }
        protected async override Task<Response<int>> HandleRequestAsync(CRMContactRelationCreateCommand model, CancellationToken cancellationToken)
        {

            // A start date is validated only when one is given. An empty start date skips this
            // check and is defaulted further down.
            if (!string.IsNullOrEmpty(model.ActiveFromDateShamsi) && !dateTimeProvider.getCorrectPersianDate(model.ActiveFromDateShamsi).Item1)
                return new Response<int>(String.Format(Resources.Messages.Errors.InvalidValue, "ActiveFromDateShamsi(از تاریخ)"));

            // The end date is checked only when given; an empty one fails the required check below.
            if (!string.IsNullOrEmpty(model.ActiveToDateShamsi) && !dateTimeProvider.getCorrectPersianDate(model.ActiveToDateShamsi).Item1)
                return new Response<int>(String.Format(Resources.Messages.Errors.InvalidValue, "ActiveToDateShamsi(تا تاریخ)"));

            // The default is filled after validation, so today's date, produced by ToPersianDate,
            // is never checked by getCorrectPersianDate.
            if (string.IsNullOrEmpty(model.ActiveFromDateShamsi))//Fill default
                model.ActiveFromDateShamsi = dateTimeProvider.ToPersianDate(DateTime.Now);

            if (string.IsNullOrEmpty(model.ActiveToDateShamsi))
                return new Response<int>(String.Format(Resources.Messages.Errors.IsRequired, "ActiveToDateShamsi(تا تاریخ)"));

            // Mapping runs after the default has been filled, so the model handed to the mapper
            // already carries a start date.
            var contactRelation = _mapper.Map<CRMContactRelation>(model);
            contactRelation.ActiveFromDate = dateTimeProvider.ToMiladiDate(model.ActiveFromDateShamsi);
            // The end date is converted from the mapped entity's Shamsi value, while the start
            // date is converted from the model's value.
            contactRelation.ActiveToDate = dateTimeProvider.ToMiladiDate(contactRelation.ActiveToDateShamsi);
            contactRelation.CreatedUserId = model.GetCreatedUserId();
            // The creation time is the server's local clock from DateTime.Now, not a value taken
            // from dateTimeProvider.
            contactRelation.CreatedDate = DateTime.Now;

            _unitOfWork.CRMContactRelations.Insert(contactRelation);
            await _unitOfWork.Commit(cancellationToken, false, false);

            return new Response<int>(contactRelation.PkfCRMContactRelation);
        }

    }
}
