/*
 * Exports one daily price list's details to an Excel stream. After rejecting ids of zero or less,
 * it loads the list through CRMDailyPriceByIdLightQuery and builds a header row plus one string
 * row per detail. It then hands the row array to ExcelWriterCommand and returns that response as
 * it is. An empty or missing detail list is reported as an error instead of producing a
 * header-only file.
 */
using System.Linq;
using AutoMapper.Features;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Application.Features.CRMCamaignTreater.Commands.ExportExcel;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using CrmWebApi.Application.Features.Treaters;
using MediatR;
using Newtonsoft.Json;
using Resources;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create
{

    public class CreateExcelFileFromCRMDailyPriceDetailCommandHandler : BaseRequestHandler<CreateExcelFileFromCRMDailyPriceDetailCommandDto, Response<MemoryStream>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly ISender _mediator;
        public CreateExcelFileFromCRMDailyPriceDetailCommandHandler(ISylerioUnitOfWork unitOfWork, AutoMapper.IMapper mapper, IDateTimeProvider dateTimeProvider, ISender mediator) : base(mapper)
        {
            _unitOfWork = unitOfWork;
            _dateTimeProvider = dateTimeProvider;
            _mediator = mediator;
        }

        protected override async Task<Response<MemoryStream>> HandleRequestAsync(CreateExcelFileFromCRMDailyPriceDetailCommandDto input, CancellationToken cancellationToken)
        {
            if (input.PkfCRMDailyPrice <= 0)
                return new Response<MemoryStream>(default, new List<string> { string.Format(Messages.Errors.NotFoundObject, "لیست قیمت روزانه") });

            string currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            string currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");


            var dailyPrice = await _mediator.Send(new CRMDailyPriceByIdLightQuery { PkfCRMDailyPrice = input.PkfCRMDailyPrice }, default(CancellationToken));
            // Errors from the query are passed back unchanged.
            if (!dailyPrice.Succeeded)
                return new Response<MemoryStream>(default, dailyPrice.ErrorList);
            List<string[]> dataForExcel = new List<string[]>();
            //  کد_کالا	کد_انبار	کد_پروژه	سررسید_از_فاکتور	سررسید_از_وزن	حداکثر_مقدار_قابل_فروش	قیمت_واحد_اصلی	حداکثر_تخفیف_مقدار_اصلی	قیمت_واحد_فرعی	حداکثر_تخفیف_مقدار_فرعی	تاریخ_شروع_اعتبار_موجودی_در_انبار	تاریخ_پایان_اعتبار_موجودی_در_انبار

            dataForExcel.Add(new string[] { "کد_کالا", "کد_انبار", "کد_پروژه", "سررسید_از_فاکتور", "سررسید_از_وزن", "حداکثر_مقدار_قابل_فروش",
                     "قیمت_واحد_اصلی", "حداکثر_تخفیف_مقدار_اصلی","قیمت_واحد_فرعی" , "حداکثر_تخفیف_مقدار_فرعی" , "تاریخ_شروع_اعتبار_موجودی_در_انبار" , "تاریخ_پایان_اعتبار_موجودی_در_انبار" ,
                    "نام_کالا","نام_انبار","نام_پروژه"});
            if (dailyPrice.Data != null && dailyPrice.Data.CrmDailyPriceDetailQueryDtos != null && dailyPrice.Data.CrmDailyPriceDetailQueryDtos.Count > 0)
            {
                // Each detail becomes fifteen strings in the header's order. Null store and
                // project codes become empty strings, while the dates and names are passed through
                // without substitution.
                var detailRows = dailyPrice.Data.CrmDailyPriceDetailQueryDtos.Select(r => new string[] { r.goodCode.ToString(),
                r.storeCode  ?? "",r.projectCode ?? "", r.Usance.ToString()??"", r.UsanceWeight.ToString()??"",
                r.SalableInventory.ToString()??"",r.Fee1.ToString()??"",r.Discount1.ToString()??"",r.Fee2.ToString()??"",r.Discount2.ToString()??"",
                r.validityDateInventoryStart,r.validityDateInventoryEnd,r.goodName,r.storeName,r.project}).ToList();

                if (detailRows != null && detailRows.Count > 0)
                    dataForExcel.AddRange(detailRows);
            }
            else
                return new Response<MemoryStream>(default, new List<string> { string.Format(Messages.Errors.IsNotDefined, "لیست قیمت روزانه") });
            // The writer receives the header as row 0, followed by the detail rows.
            return await _mediator.Send(new ExcelWriterCommand(dataForExcel.ToArray()));
        }

    }
}
