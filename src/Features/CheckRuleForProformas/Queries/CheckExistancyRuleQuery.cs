/*
 * Checks that every detail line of a pro-forma has a matching line in the daily price list the
 * pro-forma points to. The handler first rejects a missing key. It then loads the pro-forma rows
 * through the pro-forma service and requires the first row to name a price list. Next it loads
 * that price list with its detail lines and searches them for each pro-forma detail line, matching
 * on good, row project and line store. Any early failure returns an error response with null data.
 * Otherwise the data holds one message per unmatched line, and Succeeded is true only when that
 * list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;
using CrmWebApi.Domain.Entities;
using System.Linq.Expressions;
using System.Data;

namespace CrmWebApi.Application.Features.CheckRuleForProformas.Queries
{
    /// <summary>
    /// Checks that every good on a pro-forma has a line in the daily price list it points to, for
    /// its line's store and the pro-forma's project.
    /// </summary>
    public class CheckExistancyRuleQuery : IRequest<Response<CheckExistancyRuleQueryDto>>
    {
        /// <summary>
        /// Key of the pro-forma to check; zero counts as missing and is rejected before any lookup.
        /// </summary>
        public int PkfProforma { get; set; }
    }
    public class CheckExistancyRuleQueryHandler : BaseRequestHandler<CheckExistancyRuleQuery, Response<CheckExistancyRuleQueryDto>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IProformaService proformaService;
        private readonly ISqlRunService _sqlRunService;
        private readonly IDateTimeProvider dateTimeProvider;

        public CheckExistancyRuleQueryHandler(IMapper mapper,
                                            ISadraUnitOfWork unitOfWork, ISqlRunService sqlRunService, IProformaService proformaService, IDateTimeProvider dateTimeProvider) : base(mapper)
        {
            this._unitOfWork = unitOfWork;
            this.proformaService = proformaService;
            this.dateTimeProvider = dateTimeProvider;
            _sqlRunService = sqlRunService;
        }
        protected override async Task<Response<CheckExistancyRuleQueryDto>> HandleRequestAsync(CheckExistancyRuleQuery input, CancellationToken cancellationToken)
        {
            if (input == null || input.PkfProforma == 0)
                return new Response<CheckExistancyRuleQueryDto>(null, new List<string>() { String.Format(Messages.Errors.IsRequired, "شناسه پیش فاکتور") });
            // The service is searched with a filter string built from the key, and the result is
            // used as a list of rows. An empty list, or a first row whose key is zero, is reported
            // as not defined.
            var proforma = proformaService.SelectAll(SearchStr: $" pkfProforma={input.PkfProforma}");
            if (proforma == null || proforma.Count == 0 || proforma[0].pkfProforma == 0)
                return new Response<CheckExistancyRuleQueryDto>(null, new List<string>() { String.Format(Messages.Errors.IsNotDefined, "پیش فاکتور با این شناسه") });


            string currentDate = await dateTimeProvider.GetCurrentDatePersianAsync();
            Response<CheckExistancyRuleQueryDto> result = new Response<CheckExistancyRuleQueryDto>();

            // Only the first row's price-list key is checked and used; a zero means no daily price
            // list has been chosen, so no price-list query runs.
            if (proforma[0].FkfCRMDailyPrice == 0)
                return new Response<CheckExistancyRuleQueryDto>(null, new List<string>() { Messages.Errors.NotSetFKFCrmDailyPrice });

            // The price-list header is projected to a DTO, and its detail lines are then loaded in
            // a separate untracked query and assigned to that DTO, so the checks below always read
            // the lines from that second query.
            var daily = _unitOfWork.CRMDailyPrices.GetAll.Include(c => c.CRMDailyPriceDetails).Where(r => r.PkfCRMDailyPrice == proforma[0].FkfCRMDailyPrice);
            var dailyDto = await daily.ProjectTo<CRMDailyPriceByIdDto>(_mapper.ConfigurationProvider).FirstOrDefaultAsync(cancellationToken);

            var dailyDetails =await _unitOfWork.CRMDailyPriceDetails.GetAll.AsNoTracking().Where(r => r.FkfCrmDailyPrice == proforma[0].FkfCRMDailyPrice).ProjectTo<CreateCrmDailyPriceDetailCommandDto>(_mapper.ConfigurationProvider).ToListAsync();
            if (dailyDto != null)
                dailyDto.createCrmDailyPriceDetailCommandDtos=dailyDetails;

            // Tested after the assignment because the assignment itself is skipped when the header
            // is missing.
            if (dailyDto == null)
                return new Response<CheckExistancyRuleQueryDto>(null, new List<string>() { String.Format(Messages.Errors.NotFoundObject, "لیست قیمت روزانه") });


            bool isValid = true;
            List<string> InvalidText = new List<string>();
            // Every row is checked against the one price list taken from the first row. Project
            // comes from each row, the good and store from each of its detail lines.
            foreach (var item in proforma)
            {
                var fkfStore = item.FkfStore;
                var fkfProject = item.FkfProject;
                var pkfProforma = item.pkfProforma;
                var usance = item.usance;
                var weight = item.weight;
                foreach (var itemDetail in item.ProformaDetail)
                {
                    // A price line matches only when all three keys agree: the good and store come
                    // from the pro-forma detail line, and the project comes from its row. For
                    // example, good 10 in store 3 on a row with project 5 needs a line with
                    // FkfGood 10, FkfProject 5 and FkfStore 3. The row's own FkfStore plays no
                    // part in the match.
                    var dailyDetail = dailyDto.createCrmDailyPriceDetailCommandDtos.FirstOrDefault(r => r.FkfGood == itemDetail.FkfGoods
                                        && r.FkfProject == fkfProject && r.FkfStore == itemDetail.FkfStore);
                    if (dailyDetail == null)
                        InvalidText.Add($"در لیست قیمت روزانه کالای={itemDetail.goodName} در انبار={itemDetail.storeName} در پروژه={itemDetail.project} تعریف نشده است");
                }
            }

            // Data is filled even when the check fails, so the caller receives both Succeeded
            // false and the list of missing lines.
            isValid = InvalidText.Count == 0;
            result.Data = new()
            {
                AllRuleValidate = isValid,
                InvalidText = InvalidText,
            };
            result.Succeeded = isValid;
            return result;
        }
    }
    public class CheckExistancyRuleQueryDto
    {
        /// <summary>
        /// True only when InvalidText is empty.
        /// </summary>
        public bool AllRuleValidate { get; set; }
        public List<string> InvalidText { get; set; }
    }
}
