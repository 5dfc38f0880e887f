/*
 * Loads one daily price-list line for editing and enriches it for display. The handler requires
 * all four keys to be non-zero and finds the line by price list, store, project and good. It maps
 * that line to the DTO, then reads the whole price list through the Dapper repository to copy
 * names, codes and VAT for the same line. Finally it asks the store-house service for stock
 * amounts for that store, good, project and accounting year. If the names or the stock are not
 * found, those fields keep what the mapping gave them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;

namespace CrmWebApi.Application.Features.CheckRuleForProformas.Queries
{
    /// <summary>
    /// Loads one daily price-list line, chosen in the price list by store, project and good, for editing. It adds
    /// display names, codes, VAT and stock figures.
    /// </summary>
    public class GetDetailForEditQuery : IRequest<Response<GetCRMDailyPriceDetailByIdQueryDto>>
    {
        public int pkfDailyPrice { get; set; }
        public int fkfProject { get; set; }
        public int fkfStore { get; set; }
        public int fkfGood { get; set; }
        /// <summary>
        /// Kept as a private field behind methods rather than a public property, so binders and
        /// serializers that work on public properties do not fill it. The caller must call
        /// SetAccYear before sending, otherwise the stock report receives zero.
        /// </summary>
        private int accYear;
        public int GetAccYear()
        {
            return this.accYear;
        }
        public void SetAccYear(int value)
        {
            this.accYear = value;
        }
    }
    public class GetDetailForEditQueryHandler : BaseRequestHandler<GetDetailForEditQuery, Response<GetCRMDailyPriceDetailByIdQueryDto>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IProformaService proformaService;
        private readonly IStoreHouseService _storeHouseService;
        private readonly ISender _mediator;

        private readonly ICrmDailyPriceDapperRepository _crmDailyPriceDapperRepository;

        public GetDetailForEditQueryHandler(IMapper mapper, ICrmDailyPriceDapperRepository crmDailyPriceDapperRepository,
        ISender mediator,
     ISadraUnitOfWork unitOfWork, IProformaService proformaService, IStoreHouseService storeHouseService) : base(mapper)
        {
            this._unitOfWork = unitOfWork;

            this.proformaService = proformaService;
            this._storeHouseService = storeHouseService;
            this._mediator = mediator;
            this._crmDailyPriceDapperRepository = crmDailyPriceDapperRepository;
        }
        protected override async Task<Response<GetCRMDailyPriceDetailByIdQueryDto>> HandleRequestAsync(GetDetailForEditQuery input, CancellationToken cancellationToken)
        {
            // The keys are checked in a fixed order, and only the first zero key is reported.
            if (input == null || input.pkfDailyPrice == 0)
                return new Response<GetCRMDailyPriceDetailByIdQueryDto>(null, new List<string>() { string.Format(Messages.Errors.IsRequired, "شناسه لیست قیمت") });
            if (input == null || input.fkfStore == 0)
                return new Response<GetCRMDailyPriceDetailByIdQueryDto>(null, new List<string>() { string.Format(Messages.Errors.IsRequired, "شناسه انبار") });
            if (input == null || input.fkfGood == 0)
                return new Response<GetCRMDailyPriceDetailByIdQueryDto>(null, new List<string>() { string.Format(Messages.Errors.IsRequired, "شناسه کالا") });
            if (input == null || input.fkfProject == 0)
                return new Response<GetCRMDailyPriceDetailByIdQueryDto>(null, new List<string>() { string.Format(Messages.Errors.IsRequired, "شناسه پروژه") });

            Response<GetCRMDailyPriceDetailByIdQueryDto> result = new Response<GetCRMDailyPriceDetailByIdQueryDto>();
            // The line is matched on price list, store, project and good.
            var priceDetail =await _unitOfWork.CRMDailyPriceDetails.GetAll.FirstOrDefaultAsync(r=>r.FkfCrmDailyPrice== input.pkfDailyPrice && r.FkfStore== input.fkfStore &&
                                                        r.FkfProject== input.fkfProject &&
                                                        r.FkfGood== input.fkfGood
                            );
            if (priceDetail == null)
                return new Response<GetCRMDailyPriceDetailByIdQueryDto>(null, new List<string>() { string.Format(Messages.Errors.IsNotDefined, "جزئیات لیست قیمت") });
            var item = _mapper.Map<GetCRMDailyPriceDetailByIdQueryDto>(priceDetail);

            // The whole price list is read again so the display fields can be taken from its
            // detail list. The line is picked there by its own primary key, not by the four search
            // keys.
            var dailyPrice= await _crmDailyPriceDapperRepository.GetCRMDailyPriceByIdAsync(priceDetail.FkfCrmDailyPrice);
            var detail= dailyPrice.CrmDailyPriceDetailQueryDtos.FirstOrDefault(t=>t.PkfCrmDailyPriceDetail==priceDetail.PkfCRMDailyPriceDetail);
            if (detail!=null)
            {
                item.unitName1 = detail.unitName1;
                item.unitName2 = detail.unitName2;
                item.goodName = detail.goodName;
                item.goodCode = detail.goodCode;
                item.storeName = detail.storeName;
                item.storeCode = detail.storeCode;
                item.project = detail.project;
                item.projectCode = detail.projectCode;
                item.vatTax = detail.vatTax;
                item.pkfCrmDailyPriceDetail= detail.PkfCrmDailyPriceDetail;
            }

            // انبار
            var goodReport= this._storeHouseService.GetReportGoodReport(fkfStore: priceDetail.FkfStore, fkfGood: priceDetail.FkfGood, fkfProject: priceDetail.FkfProject, accYear: input.GetAccYear() );
            if(goodReport!=null)
            {
                item.amount1 = goodReport.amount1;
                item.amountMandehProject = goodReport.amountMandehProject;
            }

            result.Data = item;

            return result;
        }

    }
}
