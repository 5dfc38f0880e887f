/*
 * Checks a saved proforma against its daily price list and returns every broken rule as text. It
 * loads the proforma through the proforma service and projects its price list with details. For
 * each proforma line it finds the matching price-list line and checks usance caps, a price floor
 * against the fee calculator's total, a minimum secondary fee, the inventory date window and
 * remaining stock from raw SQL. After the loop it checks the total weight bounds. The pass flag
 * depends only on whether any message was added, and Succeeded mirrors it.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Helpers;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Infrastructure.Helpers;
using Microsoft.EntityFrameworkCore;
using Resources;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Features.CheckRuleForProformas.Queries
{
    public class CheckRuleForProformaQueryHandler(IFeeCalculatorFromFeeAgreement feeCalculatorFromFeeAgreement,IMapper mapper, ISylerioUnitOfWork unitOfWork, ISqlRunService sqlRunService
        , IProformaService proformaService,IDateTimeProvider dateTimeProvider) :
         BaseRequestHandler<CheckRuleForProformaQuery, Response<CheckRuleForProformaQueryDto>>(mapper)

    {
        private readonly ISylerioUnitOfWork _unitOfWork = unitOfWork;
        private readonly IProformaService proformaService = proformaService;
        private readonly ISqlRunService _sqlRunService = sqlRunService;
        private readonly IDateTimeProvider dateTimeProvider = dateTimeProvider;
        private readonly IFeeCalculatorFromFeeAgreement _feeCalculatorFromFeeAgreement= feeCalculatorFromFeeAgreement;
        protected override async Task<Response<CheckRuleForProformaQueryDto>> HandleRequestAsync(CheckRuleForProformaQuery input, CancellationToken cancellationToken)
        {
            // A null request or a zero key is rejected before any query runs.
            if (input == null || input.PkfProforma == 0)
                return new Response<CheckRuleForProformaQueryDto>(null, [
                   String.Format(Messages.Errors.IsRequired, "شناسه پیش فاکتور")]);


            List<Application.Common.Dtos.Sales.Proformas.ProformaGetViewDto> proforma = proformaService.SelectAll($" pkfProforma={input.PkfProforma}");
            // A first row with key 0 is treated the same as no row.
            if(proforma == null || proforma.Count == 0 || proforma[0].pkfProforma == 0)
                return new Response<CheckRuleForProformaQueryDto>(null, [
                   String.Format(Messages.Errors.IsNotDefined, "پیش فاکتور با این شناسه")]);

            var currentDate = await dateTimeProvider.GetCurrentDatePersianAsync();

            var result = new Response<CheckRuleForProformaQueryDto>();
            // Only builds the query; it runs when projected below.
            var daily = _unitOfWork.CRMDailyPrices.GetAll
                         .Include(c => c.CRMDailyPriceDetails)
                         .Where(r => r.PkfCRMDailyPrice == proforma[0].FkfCRMDailyPrice);


           CRMDailyPriceByIdDto dailyDto = await daily.Include(r => r.CRMDailyPriceDetails)
                   .ProjectTo<CRMDailyPriceByIdDto>(_mapper.ConfigurationProvider)
                   .FirstOrDefaultAsync(cancellationToken);
            if (dailyDto == null)
                return new Response<CheckRuleForProformaQueryDto>(null, [
                   String.Format(Messages.Errors.NotFoundObject, "لیست قیمت روزانه")]);
            bool isValid = true;
            List<string> InvalidText = new List<string>();
            // Only the first proforma returned is checked; its lines are the ones iterated.
            if (proforma.Count > 0)
            {
                var item = proforma[0];
                {
                    var fkfStore = item.FkfStore;
                    var fkfProject = item.FkfProject;
                    var fkfGoods = item.FkfGoods;                 
                    var pkfProforma = item.pkfProforma;
                    var usance = item.usance;
                    var weight = item.weight;
                    // A missing price-list line adds a message and skips the remaining checks for
                    // that line only, so one proforma can yield several messages.
                    foreach (var itemDetail in item.ProformaDetail)
                    {
                        // The match uses the line's goods and store with the proforma header's project.
                        var dailyDetail = dailyDto.createCrmDailyPriceDetailCommandDtos
                              .FirstOrDefault(r => r.FkfGood == itemDetail.FkfGoods && r.FkfProject == fkfProject && r.FkfStore == itemDetail.FkfStore);
                        if (dailyDetail == null)
                        {
                            InvalidText.Add("در لیست قیمت روزانه کالای انتخابی، تعریف نشده است");
                        }
                        else
                        {

                            // Usance limits apply only when usance is positive: the weight cap
                            // with the weight flag, the usance cap without it. A zero usance skips both caps.
                            if (proforma[0].usance > 0)
                            {
                                // In C#, a null cap compares false, so a price-list line without a
                                // cap never fails here; with the weight flag set, usance 60
                                // against UsanceWeight 45 adds the message.
                                if (weight && dailyDetail.UsanceWeight<usance)
                                {                             
                                    isValid = false;
                                    InvalidText.Add("خطا در مدت سر رسید از وزن");
                                }
                                if (!weight && dailyDetail.Usance < usance)
                                {                                         
                                    isValid = false;
                                    InvalidText.Add("خطا در مدت سر رسید از فاکتور.");
                                }
                        }
                         
                            // The calculator's total for this line, built from its amounts, fee,
                            // agreed fee and discount, is the value the price floor is checked
                            // against.
                            var dtoVat = await _feeCalculatorFromFeeAgreement.GetCalculationForFee(new ProformaCalcInputDto
                            {
                                accYear = proforma[0].accYear,
                                amount1 = (decimal)itemDetail.amount1,
                                calcBase = getCalcBase(itemDetail),
                                amount2 = (decimal)itemDetail.amount2,
                                discountP = itemDetail.discountP,
                                discountPercent = (decimal)itemDetail.discountPercent,
                                fee = (decimal)itemDetail.fee,
                                feeAgreement = (decimal)itemDetail.feeAgreement,
                                fkfGood = itemDetail.FkfGoods,
                                isLegal = proforma[0].isLegal
                            });
                            // Calc base 1 prices on amount1 with Fee1 and Discount1, anything else
                            // on amount2 with Fee2 and Discount2; Fee1 1000, Discount1 100 and
                            // amount1 50 give a floor of 45000, so a total of 44000 adds the
                            // message.
                            if (getCalcBase(itemDetail) == 1)
                            {
                                if ((dailyDetail.Fee1 - (dailyDetail.Discount1 ?? 0)) * itemDetail.amount1 > dtoVat.totalPrice)
                                    InvalidText.Add("مبلغ تخفیف بیش از حد مجاز است");

                            }
                            else
                            {

                                if ((dailyDetail.Fee2 - (dailyDetail.Discount2 ?? 0)) * itemDetail.amount2 > dtoVat.totalPrice)
                                    InvalidText.Add("مبلغ تخفیف بیش از حد مجاز است");
                            }
                            // With Discount2 null the difference is null and the comparison is
                            // false, so the minimum secondary fee is only enforced when a discount
                            // is set.
                            if (getCalcBase(itemDetail) != 1 && (dailyDetail.Fee2 - dailyDetail.Discount2) > itemDetail.fee)
                                InvalidText.Add($"فی فرعی حداقل باید {((int)dailyDetail.Fee2 - dailyDetail.Discount2 ?? 0).ToString("N0")} باشد");
                            // Dates compare as text; a null start passes because any string sorts
                            // after null, but a null end sorts before today and adds the message.
                            if (string.Compare(currentDate, dailyDetail.validityDateInventoryStart)<0 || string.Compare(dailyDetail.validityDateInventoryEnd,currentDate)<0)
                                InvalidText.Add("در این بازه تاریخی نمیتوان به فروش رساند.");
                            // Stock is measured for the header's price list with the line's
                            // project, store and goods, so lines sharing those values share one
                            // remainder.
                            long remain = remainOfThisRule(item.FkfCRMDailyPrice, dailyDetail.FkfProject, dailyDetail.FkfStore, dailyDetail.FkfGood);
                            // The remainder already counts this proforma's own rows, so it falls
                            // below zero only when they pass the stock.
                            if (remain < 0)
                                InvalidText.Add("بیشتر از سقف موجودی فعلی است.");
                        }
                    }
                    {
                        // Total amount1 over all lines must lie from 22000 to 24000 inclusive;
                        // 23500 passes, and a proforma with no lines sums to 0 and fails the
                        // minimum.
                        if (proforma[0].ProformaDetail.Sum(r => r.amount1) < 22000)
                            InvalidText.Add("وزن کل اقلام در پیش فاکتور کمتر از 22 تن است.");

                        if (proforma[0].ProformaDetail.Sum(r => r.amount1) > 24000)
                            InvalidText.Add("وزن کل اقلام در پیش فاکتور بیشتر از 24 تن است.");

                    }

                }
            }
            // The outcome rests only on the message list, so every rule that adds text fails the
            // check, including those that never touch isValid.
            isValid = InvalidText.Count == 0;
            result.Data = new CheckRuleForProformaQueryDto
            {
                AllRuleValidate = isValid,
                InvalidText = InvalidText
            };

            result.Succeeded = isValid;
            return result;
        }

        /// <summary>
        /// A nonzero FkfCalcBase wins. Otherwise a null calcBase text counts as "1", text
        /// containing the checked letter gives 1, and any other text is parsed as an integer, so
        /// "2" gives 2 and non-numeric text throws.
        /// </summary>
        private int getCalcBase(Application.Common.Dtos.Sales.Proformas.ProformaDetailGetViewDto item)
        {
            if (item.FkfCalcBase == 0)
            {

                if ((item.calcBase??"").IndexOf("ا") < 0)
                    return int.Parse(item.calcBase ?? "1");
                else return 1;
            }
            else return item.FkfCalcBase;
        }
        private long remainOfThisRule(int pkfDailyPrice, int fkfProject, int fkfStore, int fkfGood)
        {


            // An aggregate without GROUP BY always returns exactly one row, and the isnull
            // wrappers keep it non-null. with(nolock) lets the count include uncommitted proformas
            // without waiting on locks. Every joined row carries the same price-list line, so its
            // salable inventory is taken once.
            var data = _sqlRunService.GetSqlRun($@"select cast(isnull(max(dpd.SalableInventory),0)-isnull(sum(case when pd.amount1>0 then pd.amount1 else pd.amount2 end),0)as bigint) remain from salproforma p with(nolock) "
         + " left join salProformaDetail pd on p.pkfProforma=pd.FkfProforma "
         + " left join CrmDailyPriceDetail dpd on dpd.FkfCrmDailyPrice=p.FkfCRMDailyPrice "
         + " and p.FkfProject=dpd.FkfProject and pd.FkfStore=dpd.FkfStore and pd.FkfGoods=dpd.FkfGood "
        +
            $@" where p.FkfCRMDailyPrice={pkfDailyPrice} and p.FkfProject={fkfProject} and pd.FkfStore={fkfStore} and pd.FkfGoods={fkfGood}", CancellationToken.None);

            // Direct unboxing to long works because the query casts to bigint; SalableInventory
            // 30000 against lines summing 28000 gives 2000.
            return (long)data.FirstOrDefault()["remain"];
        }

    }
}
