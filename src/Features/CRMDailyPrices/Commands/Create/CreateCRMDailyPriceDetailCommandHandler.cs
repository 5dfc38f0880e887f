/*
 * Creates a daily price detail line. It first checks the fees and the stock. It then settles which
 * daily price list the line belongs to and rejects a second line with the same goods, store and
 * project in that list. Last, it maps the input to an entity, stamps the creating user, date and
 * time, commits, and returns the new key.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Resources;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;

public class CreateCRMDailyPriceDetailCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper, IDateTimeProvider dateTimeProvider, IProformaService proformaService) : BaseRequestHandler<CreateCRMDailyPriceDetailCommandDto, Response<int>>(mapper)
{
    private readonly ISylerioUnitOfWork _unitOfWork = unitOfWork;

    private readonly IDateTimeProvider _dateTimeProvider = dateTimeProvider;
    private readonly IProformaService proformaService = proformaService;

    protected override async Task<Response<int>> HandleRequestAsync(CreateCRMDailyPriceDetailCommandDto input, CancellationToken cancellationToken)
    {
        Response<int> result = new Response<int>();
       
        // Fee1 must be positive, while Fee2 is only rejected when negative, so a zero Fee2 passes.
        if (input.Fee1 <=0)
            return new Response<int>(0, [String.Format(Messages.Errors.GreaterThanZero, "مبلغ واحد اصلی")]);
        if (input.Fee2 < 0)
            return new Response<int>(0, [String.Format(Messages.Errors.GreaterThanZero, "مبلغ واحد فرعی")]);
        if (input.SalableInventory <= 0)
            return new Response<int>(0, [String.Format(Messages.Errors.GreaterThanZero, "حداکثر موجودی در انبار")]);
        if (input.SalableInventory <= 0)
            return new Response<int>(0, [String.Format(Messages.Errors.GreaterThanZero, "حداکثر موجودی در انبار")]);

        int fkfCrmDailyPrice = -1;
        // Fetched once and used both to pick the active price list and to stamp the new row.
        var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
        var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");
        if (input.FkfCRMDailyPrice.HasValue)
            fkfCrmDailyPrice = input.FkfCRMDailyPrice.Value;
        else
        {
            // A list is active when all four bounds are filled and "date time" text for now lies
            // between its from and to stamps, compared as text; with equal dates, a list from
            // 08:30 to 14:00 covers a request at 09:15.
            var currentDailyPrice= await _unitOfWork.CRMDailyPrices.GetAll
              .Where(x => !string.IsNullOrWhiteSpace(x.ValidityFromDate)
             && !string.IsNullOrWhiteSpace(x.ValidityToDate)
             && !string.IsNullOrWhiteSpace(x.ValidityFromTime)
             && !string.IsNullOrWhiteSpace(x.ValidityToTime)
             && (x.ValidityFromDate + " " + x.ValidityFromTime).CompareTo(currentDate + " " + currentTime) <= 0
             &&(currentDate + " " + currentTime).CompareTo(x.ValidityToDate + " " + x.ValidityToTime) <= 0)
             .ProjectTo<CurrentCRMDailyPriceQueryDto>(_mapper.ConfigurationProvider).FirstOrDefaultAsync();
            // When no list covers the current moment, the list with the highest key is used
            // instead.
            if (currentDailyPrice == null)
                currentDailyPrice = await _unitOfWork.CRMDailyPrices.GetAll.AsNoTracking().OrderByDescending(r => r.PkfCRMDailyPrice)
                     .ProjectTo<CurrentCRMDailyPriceQueryDto>(_mapper.ConfigurationProvider).FirstOrDefaultAsync();
            
            // Reached only when no daily price list exists at all.
            if (currentDailyPrice == null)
                return new Response<int>(0, [String.Format(Messages.Errors.NotFoundObject, "لیست قیمت روزانه")]);
            fkfCrmDailyPrice = currentDailyPrice.PkfCRMDailyPrice;

        }
        CRMDailyPriceDetail entity = new CRMDailyPriceDetail();

        // One line per store, goods, project and price list; a match returns an error instead of
        // inserting.
        var existingDetail = await _unitOfWork.CRMDailyPriceDetails.GetAll.AsNoTracking().Where(r => r.FkfStore == input.FkfStore &&
r.FkfGood == input.FkfGood &&
r.FkfProject == input.FkfProject &&
r.FkfCrmDailyPrice == fkfCrmDailyPrice
).FirstOrDefaultAsync();
        if (existingDetail != null)
            return new Response<int>(0, [Messages.Errors.DailyPriceDetailExists]);



        // The mapped entity replaces the empty one created above, and the list key is set
        // afterwards because the input's own value may be null.
        entity = _mapper.Map<CRMDailyPriceDetail>(input);
        entity.FkfCrmDailyPrice = fkfCrmDailyPrice;
        entity.CreateUser = input.GetPkfUser();
        entity.CreateDate = currentDate;
        entity.CreateTime = currentTime;
        _unitOfWork.CRMDailyPriceDetails.Insert(entity);
        await _unitOfWork.Commit(cancellationToken);
        // Read after Commit, which is where a store-generated key would be filled in.
        result.Data = entity.PkfCRMDailyPriceDetail;

        return result;
    }
     




}
