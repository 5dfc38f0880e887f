/*
 * Creates a new daily price list by copying an existing one, or creates an empty first list when
 * none exists. With no source key, it asks the mediator for the current list and uses its key. If
 * there is no current list, it sends the create-first command and returns that result without
 * copying anything. Otherwise it loads the source list with its details, blanks its version and
 * window, inserts a new header with the next serial, commits to get its key, and inserts a copy of
 * each detail row under that key inside one transaction. Exceptions become a failed response with
 * Data 0.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;

public class CreateDuplicateDailyPriceCommandHandler : BaseRequestHandler<CreateDuplicateDailyPriceCommandDto, Response<int>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly ISender _mediator;

    public CreateDuplicateDailyPriceCommandHandler(ISadraUnitOfWork unitOfWork, IMapper mapper, IDateTimeProvider dateTimeProvider, ISender mediator) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
        _mediator = mediator;
    }
    protected override async Task<Response<int>> HandleRequestAsync(CreateDuplicateDailyPriceCommandDto input, CancellationToken cancellationToken)
    {
        Response<int> result = new();
        try
        {

            #region check last daily price
            var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");
            // A missing or zero key means "copy the current list"; an explicit key skips this
            // lookup.
            if (input == null || input.pkfDailyPrice.GetValueOrDefault() == 0)
            {
                var currentDailyPrice = await _mediator.Send(new CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries.CurrentCRMDailyPriceQuery());
                if (currentDailyPrice.Data is not null)
                    input.pkfDailyPrice = currentDailyPrice.Data.PkfCRMDailyPrice;
                else
                {
                    // The first list gets the year and contact from this request, and nothing else
                    // is set on it.
                    CreateFirstCRMDailyPriceCommandDto firstDaily = new CreateFirstCRMDailyPriceCommandDto();

                    firstDaily.SetAccYear(input.GetAccYear());firstDaily.SetPkfContact(input.GetPkfContact());
                    var firstDailyRes = await _mediator.Send(firstDaily);
                    if (firstDailyRes.Succeeded)
                    {
                        input.pkfDailyPrice = firstDailyRes.Data;
                        // This return ends the call, so a store with no current list ends up with
                        // one empty list and no copied rows.
                        return new Response<int>(input.pkfDailyPrice.GetValueOrDefault());
                    }
                    else
                        return new Response<int>(input.pkfDailyPrice.GetValueOrDefault(),new List<string> { firstDailyRes.Messages });
                }
            }
            #endregion
            // The source's Data is used as is from here on; if the query returns no Data, the
            // property access throws and the catch returns a failed response.
            var DailyPriceForDuplicate = await _mediator.Send(new CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries.CRMDailyPriceByIdQuery { PkfCRMDailyPrice = input.pkfDailyPrice.GetValueOrDefault() });
            var Maxserial = 0;
            // Same serial rule as the create command: the next serial after the highest one, or
            // 1111 when the table is empty.
            if (_unitOfWork.CRMDailyPrices.GetAll.Count() > 0)
                Maxserial = await _unitOfWork.CRMDailyPrices.GetAll.MaxAsync(r => r.Serial);
            else
                Maxserial = 1110;


            // The copy starts with an empty version and window; the overlap and version checks of
            // the create command are not run on this path.
            DailyPriceForDuplicate.Data.ValidityFromDate = "";
            DailyPriceForDuplicate.Data.ValidityFromTime = "";
            DailyPriceForDuplicate.Data.ValidityToDate = "";
            DailyPriceForDuplicate.Data.ValidityToTime = "";
            DailyPriceForDuplicate.Data.Version = "";
            var entity = _mapper.Map<CRMDailyPrice>(DailyPriceForDuplicate.Data);
            // Resetting the key lets the store assign a new one instead of carrying over the
            // source's key.
            entity.PkfCRMDailyPrice = 0;
            entity.Serial = Maxserial + 1;
            // The creator is the contact from this request, not the creator of the source list;
            // the copied rows take it from the header.
            entity.CreateUser = input.GetPkfContact();
            entity.CreateDate = currentDate;
            entity.CreateTime = currentTime;
            _unitOfWork.CRMDailyPrices.Insert(entity);
            // Committed first so the new key exists before the copied rows point to it; both
            // commits stand only once the transaction is committed.
            await _unitOfWork.BeginTransaction(cancellationToken);
            await _unitOfWork.Commit(cancellationToken, false, false);

            foreach (var item in DailyPriceForDuplicate.Data.CrmDailyPriceDetailQueryDtos)
            {
                var entityDetail = _mapper.Map<CRMDailyPriceDetail>(item);
                // Each copied row also gets its key reset and is pointed at the new header.
                entityDetail.PkfCRMDailyPriceDetail = 0;
                entityDetail.FkfCrmDailyPrice = entity.PkfCRMDailyPrice;
                entityDetail.CreateUser = entity.CreateUser;
                entityDetail.CreateDate = currentDate;
                entityDetail.CreateTime = currentTime;
                _unitOfWork.CRMDailyPriceDetails.Insert(entityDetail);
            }

            result.Data = entity.PkfCRMDailyPrice;
            await _unitOfWork.Commit(cancellationToken, false, false);
            await _unitOfWork.CommitTransaction(cancellationToken);
        }
        catch (Exception ex)
        {
            return new Response<int>(0, new List<string> { ex.Message });
        }
        return result;
    }
}
/// <summary>
/// Request for the duplicate handler: only the source key is public, while the contact and year are
/// private fields behind get/set methods.
/// </summary>
public class CreateDuplicateDailyPriceCommandDto : CreateAuditableDto, IMapFrom<CRMDailyPrice>, IRequest<Response<int>>
{
    private int pkfContact;
    private int accYear;
    public int? pkfDailyPrice { get; set; }

        public int GetPkfContact()
        {
            return pkfContact;
        }

        public void SetPkfContact(int value)
        {
            pkfContact = value;
        }
    public int GetAccYear()
    {
        return accYear;
    }

    public void SetAccYear(int value)
    {
        accYear = value;
    }
}
