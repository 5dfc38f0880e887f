/*
 * Creates a contact job record. The handler maps the command onto a new CRMContactJob with
 * AutoMapper, inserts it through the unit of work, commits, and returns the record's key.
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
    /// Carries only a title and an active flag. There is no validation step, so an empty or null
    /// title goes straight to mapping and insert.
    /// </summary>
    public class CRMContactJobCreateCommand : IRequest<Response<int>>, IMapFrom<CRMContactJob>
    {
        public string Title { get; set; }
        public bool IsActive { get; set; }

    }

    public class CRMContactJobCreateCommandHandler : BaseRequestHandler<CRMContactJobCreateCommand, Response<int>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;

        public CRMContactJobCreateCommandHandler(ISadraUnitOfWork unitOfWork,
                                                       IMapper mapper, IDateTimeProvider dateTimeProvider)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
        }
        protected async override Task<Response<int>> HandleRequestAsync(CRMContactJobCreateCommand model, CancellationToken cancellationToken)
        {

            var item = _mapper.Map<CRMContactJob>(model);


            _unitOfWork.CRMContactJobs.Insert(item);
            await _unitOfWork.Commit(cancellationToken, false, false);

            // The key is read only after Commit has run, so the value returned is whatever
            // PkfCRMContactJob holds once the commit completes.
            return new Response<int>(item.PkfCRMContactJob);
        }

    }
}
