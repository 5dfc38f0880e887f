/*
 * Overwrites an existing price-list detail row. The input is checked first: fee 1 and salable
 * inventory must be positive, and fee 2 must not be negative. The row is then loaded by id, and
 * the update is refused if any proforma already uses the row's stored price list, good, store and
 * project. Otherwise the editable fields and the edit stamp are copied onto the entity and
 * committed, and the response carries the detail id.
 */
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using CrmWebApi.Application.Common.Dtos.Sales.Stores;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Features.Treaters;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Resources;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create
{

    public class UpdateCRMDailyPriceDetailCommandHandler : BaseRequestHandler<UpdateCRMDailyPriceDetailCommandDto, Response<int>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IProformaService proformaService;
        public UpdateCRMDailyPriceDetailCommandHandler(ISylerioUnitOfWork unitOfWork, AutoMapper.IMapper mapper, IDateTimeProvider dateTimeProvider, IProformaService proformaService) : base(mapper)
        {
            _unitOfWork = unitOfWork;
            _dateTimeProvider = dateTimeProvider;
            this.proformaService = proformaService;
        }

        protected override async Task<Response<int>> HandleRequestAsync(UpdateCRMDailyPriceDetailCommandDto input, CancellationToken cancellationToken)
        {
            Response<int> result = new Response<int>();
            // The first failing check returns on its own and the later checks do not run, so only
            // one message comes back.
            if (input.Fee1 <= 0)
                return new Response<int>(0, new List<string> { string.Format(Messages.Errors.GreaterThanZero, "مبلغ واحد اصلی") });

            // Zero is accepted for fee 2; only negative values are rejected.
            if (input.Fee2 < 0)
                return new Response<int>(0, new List<string> { string.Format(Messages.Errors.GreaterThanZero, "مبلغ واحد فرعی") });
            if (input.SalableInventory <= 0)
                return new Response<int>(0, new List<string>(1) { string.Format(Messages.Errors.GreaterThanZero, "حداکثر موجودی در انبار") });

            // The row is loaded with AsNoTracking, so the changes below reach the database only
            // through the explicit Update call.
            var entity =await _unitOfWork.CRMDailyPriceDetails.GetAll.AsNoTracking().FirstOrDefaultAsync(r => r.PkfCRMDailyPriceDetail == input.PkfCRMDailyPriceDetail, default(CancellationToken));
            if (entity == null)
                return new Response<int>(0, new List<string> { string.Format(Messages.Errors.IsNotDefined, "جزئیات لیست قیمت") });
 

            // The match uses the values already stored in the row, not the incoming ones. A row
            // referenced by any proforma therefore cannot be changed, even to new keys, and the
            // message names the first proforma returned.
            var getAllProformaByFkfDailyPrice =proformaService.SelectAll($" FkfCRMDailyPrice={entity.FkfCrmDailyPrice} and  fkfGoods={entity.FkfGood} and fkfstore={entity.FkfStore} and FkfProject={entity.FkfProject}");

            if(getAllProformaByFkfDailyPrice  is not null && getAllProformaByFkfDailyPrice.Count > 0)
                return new Response<int>(0, new List<string> { string.Format(Messages.Errors.DailyPriceDetailExistsInProforma, getAllProformaByFkfDailyPrice[0].pkfProforma) });

            string currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
            string currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");


            // FkfCrmDailyPrice is not copied, so this command cannot move a detail to another
            // price list.
            entity.Discount1 = input.Discount1;
            entity.Discount2 = input.Discount2;
            entity.FkfProject = input.FkfProject;
            entity.FkfGood = input.FkfGood;
            entity.FkfStore = input.FkfStore;
            entity.Fee1 = input.Fee1;
            entity.Fee2 = input.Fee2;
            entity.Description = input.Description;
            entity.SalableInventory = input.SalableInventory;
            entity.Usance = input.Usance;
            entity.UsanceWeight = input.UsanceWeight;
            entity.validityDateInventoryStart= input.validityDateInventoryStart;
            entity.validityDateInventoryEnd= input.validityDateInventoryEnd;
            // The user comes from the private field on the request, which the caller sets with
            // SetPkfUser.
            entity.EditUser = input.GetPkfUser();
            entity.EditDate = currentDate;
            entity.EditTime = currentTime;

            _unitOfWork.CRMDailyPriceDetails.Update(entity);
            await _unitOfWork.Commit(cancellationToken, false, false);
            result.Data = entity.PkfCRMDailyPriceDetail;
            return result;
        }
    }

}
