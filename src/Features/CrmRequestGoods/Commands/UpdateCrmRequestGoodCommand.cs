/*
 * Updates a goods request and replaces its full set of detail lines. The handler first runs every
 * validation check and gathers the messages. If any check fails, it returns a Response with id 0
 * and all errors together. If the header loaded with its details is not found, it returns a
 * not-found error. Otherwise it overwrites the header fields and stamps the editor and edit dates.
 * It then deletes every existing detail, inserts new ones mapped from the input, and commits once.
 * The editor contact id is not a public property, so the caller must call SetFkfContactEditor
 * before sending the command, or validation reports an invalid token.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using RavandEngine.Application.Interfaces;
using Resources.Messages;
using CrmWebApi.Application.Common.Dtos.CRMRequestGoods;

namespace CrmWebApi.Application.Features.CrmRequestGoods.Commands
{
    public class UpdateCrmRequestGoodCommandHandler : IRequestHandler<UpdateCrmRequestGoodCommand, Response<int>>
    {
        private readonly ISender _mediator;
        private readonly ISadraUnitOfWork _context;
        private readonly IWorkflowInstanceService workflowInstanceService;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IMapper _mapper;

        public UpdateCrmRequestGoodCommandHandler(ISadraUnitOfWork context, IMapper mapper,
            IWorkflowInstanceService workflowInstanceService, IDateTimeProvider dateTimeProvider, ISender mediator)
        {
            _mapper = mapper;
            _context = context;
            this.workflowInstanceService = workflowInstanceService;
            this.dateTimeProvider = dateTimeProvider;
            _mediator = mediator;
        }


        public async Task<Response<int>> Handle(UpdateCrmRequestGoodCommand input, CancellationToken cancellationToken)
        {




            List<string> errorList = new List<string>();

            // For an int, this negated test is the same as a value of 0 or less.
            if (!(input.PkfCrmRequestGood > 0))
                errorList.Add(string.Format(Errors.GreaterThanZero, " شناسه درخواست کالا "));

      


            // A project id of 0 fails both this check and the IsRequired check below, so two
            // messages are added. The same happens for a store id of 0.
            if (!(input.FkfProject > 0))
                errorList.Add(string.Format(Errors.GreaterThanZero, " پروژه "));

            if (!(input.FkfStore > 0))
                errorList.Add(string.Format(Errors.NotFoundObject, " انبار با شناسه " + input.FkfStore));

            if (!(input.FkfTreater > 0))
                errorList.Add(string.Format(Errors.NotFoundObject, " ذینفع "));

            if (input.Details.Count == 0) errorList.Add(string.Format(Errors.AtLeastMustHaveOneDetail, " درخواست کالا "));
            // The editor id keeps its default of 0 unless SetFkfContactEditor was called with a
            // non-zero value.
            if (input.GetFkfContactEditor() == 0) errorList.Add(Errors.InvalidToken);

            // amountOrder1 must be positive. amountOrder2 may be zero or null but not negative.
            if (input.Details.Any(r => r.amountOrder1 <= 0)) errorList.Add(string.Format(Errors.IsRequired, "مقدار درخواستی واحد اصلی"));
            // A null amountOrder2 passes this check, because a comparison with null is false.
            if (input.Details.Any(r => r.amountOrder2 < 0)) errorList.Add(string.Format(Errors.IsRequired, "مقدار درخواستی واحد فرعی"));
            if (input.FkfProject == 0) errorList.Add(string.Format(Errors.IsRequired, "پروژه"));
            if (input.FkfStore == 0) errorList.Add(string.Format(Errors.IsRequired, "انبار"));



            // Returning only after every check has run gives the caller all problems in one
            // response, not just the first.
            if (errorList.Count > 0)
                return new(0, errorList);

            var dbItem = await _context.CrmRequestGoods.GetAll
                .Include(i => i.CrmRequestGoodDetails).FirstOrDefaultAsync(i => i.PkfCrmRequestGood == input.PkfCrmRequestGood, cancellationToken);

            // The not-found message is formatted with the raw id alone.
            if (dbItem == null)
                return new(0, [string.Format(Errors.NotFoundObject, input.PkfCrmRequestGood)]);



            dbItem.FkfProject = input.FkfProject;
            dbItem.Description = input.Description;
            dbItem.FkfStore = input.FkfStore;
            dbItem.FkfTreater = input.FkfTreater;
            // A null or empty date is stored as given. Any other value goes through ToEngNumber
            // before it is stored.
            dbItem.RequestedDate = String.IsNullOrEmpty(input.RequestedDate) ? input.RequestedDate : dateTimeProvider.ToEngNumber(input.RequestedDate);


            // RequestedDateM is updated only when a date is supplied. Clearing the date therefore
            // blanks RequestedDate but leaves the previous RequestedDateM in place.
            if (!String.IsNullOrEmpty(input.RequestedDate))
                dbItem.RequestedDateM = DateOnly.FromDateTime(dateTimeProvider.ToMiladiDate(input.RequestedDate));

            dbItem.FkfContactEditor = input.GetFkfContactEditor();
            dbItem.EditDate = await dateTimeProvider.GetCurrentDatePersianAsync();
            dbItem.EditDateM = await dateTimeProvider.GetCurrentDateAsync();


            // The existing detail rows are removed wholesale instead of being matched against the
            // input. The new rows come only from input.Details.
            foreach (var item in dbItem.CrmRequestGoodDetails) { _context.CrmRequestGoodDetails.Delete(item); }

            foreach (var detailDto in input.Details)
            {
                var detail = _mapper.Map<CrmRequestGoodDetail>(detailDto);
                // The parent key is forced to the id of the request being edited, whatever the
                // mapped DTO held.
                detail.FkfCrmRequestGood = input.PkfCrmRequestGood;
                _context.CrmRequestGoodDetails.Insert(detail);
            }

            // One commit applies the header changes, the deletes and the inserts together.
            await _context.Commit(cancellationToken);


            return new(dbItem.PkfCrmRequestGood);
        }

    }

    /// <summary>
    /// Carries the edited header fields from the base DTO, plus the target id and the replacement
    /// detail lines.
    /// </summary>
    public class UpdateCrmRequestGoodCommand : BaseCRMRequestGoodDto, IRequest<Response<int>>
    {        
        public int PkfCrmRequestGood { get; set; }

        /// <summary>
        /// This is a private field behind methods, not a property, so the caller sets it explicitly
        /// with SetFkfContactEditor.
        /// </summary>
        int fkfContactEditor = 0;      
        public int GetFkfContactEditor() { return fkfContactEditor; }
        public void SetFkfContactEditor(int value) { fkfContactEditor = value; }
    
        /// <summary>
        /// Validation reads Count on this list directly, so it must not be null, even when it holds
        /// no lines.
        /// </summary>
        public List<UpdateCrmRequestGoodDetailDto> Details { get; set; }
    }

    /// <summary>
    /// Adds only a detail id to the base detail fields. The handler does not read that id when it
    /// replaces the detail lines.
    /// </summary>
    public class UpdateCrmRequestGoodDetailDto: BaseCRMRequestGoodDetailDto
    {
        
    
        public UpdateCrmRequestGoodDetailDto() { }

        public int PkfCrmRequestGoodDetail { get; set; }
    }
}
