/*
 * Answers a get-by-id request for a goods request and returns it wrapped in a Response. An input
 * that is null or has a zero id gets back a failure response with no payload. Otherwise the Dapper
 * repository loads the header and its details. Null final amounts then fall back to the ordered
 * amounts. Last, a display status label is chosen from FkfStatus. The result is never written back
 * to storage.
 */
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMRequestGoods;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using Microsoft.EntityFrameworkCore;
using Resources;
using AutoMapper;
using Microsoft.Extensions.Logging;
using Sadra.DynamicGrid;

namespace CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries
{
    public class CrmRequestGoodByIdQueryHandler : BaseRequestHandler<CrmRequestGoodByIdQuery, Response<CrmRequestGoodByIdQueryDto>>
    {
        #region Fields
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly IStoreHouseService _storeHouseService;
        private readonly ICrmRequestGoodDapperRepository _CrmRequestGoodDapperRepository;
        #endregion

        #region Ctor        
        /// <summary>
        /// The mapper is passed to the base handler. The other services are only stored here.
        /// </summary>
        public CrmRequestGoodByIdQueryHandler(ICrmRequestGoodDapperRepository CrmRequestGoodDapperRepository, IMapper mapper, ISadraUnitOfWork unitOfWork, IStoreHouseService storeHouseService) : base(mapper)
        {
            _unitOfWork = unitOfWork;
            _storeHouseService = storeHouseService;
            _CrmRequestGoodDapperRepository = CrmRequestGoodDapperRepository;
        }
        #endregion

        protected override async Task<Response<CrmRequestGoodByIdQueryDto>> HandleRequestAsync(CrmRequestGoodByIdQuery input, CancellationToken cancellationToken)
        {

            // Only null input and an id of exactly zero are rejected here. A negative id goes on
            // to the repository. The rejection is a Response with a null payload and one message,
            // not an exception.
            if (input == null || input.PkfCrmRequestGood == 0)
                return new Response<CrmRequestGoodByIdQueryDto>(null,
                    new List<string> { "شناسه لیست قیمت اجباری است" });

            CrmRequestGoodByIdQueryDto requestGood = await _CrmRequestGoodDapperRepository.GetCrmRequestGoodByIdAsync(input.PkfCrmRequestGood);


            // The fallback only applies where a final amount is null. For example, amountFinal1
            // null with amountOrder1 5 becomes 5, but an amountFinal1 of 0 stays 0.
            foreach (var item in requestGood.CrmRequestGoodDetailQueryDtos)
            {
                item.amountFinal1 = item.amountFinal1 ?? item.amountOrder1;
                item.amountFinal2 = item.amountFinal2 ?? item.amountOrder2;
            }
            // Each of the three known enum values gets its own label. Any other FkfStatus value
            // gets the last fallback label instead of an error.
            requestGood.Status = requestGood.FkfStatus == (int)Sale_Entity.Enums.CrmRequestGoodStatus.Pending ? "جاری(پیش نویس)" :
                requestGood.FkfStatus == (int)Sale_Entity.Enums.CrmRequestGoodStatus.Confirmed ? "قطعی شده" :
                requestGood.FkfStatus == (int)Sale_Entity.Enums.CrmRequestGoodStatus.Cancelled ? "باطل شده" : "نامشخص";


            return new Response<CrmRequestGoodByIdQueryDto>(requestGood);

        }
    }
}
