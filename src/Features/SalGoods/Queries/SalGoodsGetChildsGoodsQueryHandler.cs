using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.SalGoods.Queries
{
    /// <summary>
    /// For each package detail id, returns its parent goods as id and name. Ids with no matching
    /// detail are skipped, so the result can be shorter than the input. Order follows the input,
    /// and a repeated id gives a repeated entry.
    /// </summary>
    public class SalGoodsGetChildsGoodsQueryHandler : BaseRequestHandler<SalGoodsGetChildsGoodsQuery, Response<List<SalGoodsDto>>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        public SalGoodsGetChildsGoodsQueryHandler(IMapper mapper,
            ISadraUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<List<SalGoodsDto>>> HandleRequestAsync(SalGoodsGetChildsGoodsQuery input, CancellationToken cancellationToken)
        {
            Response<List<SalGoodsDto>> result = new Response<List<SalGoodsDto>>();

            try
            {
                List<SalGoodsDto> salGoodsGetPackageDetailDtos = new List<SalGoodsDto>();
                foreach (var parentGoods in input.pkfParentGoods)
                {
                    SalGoodsDto salGoodsGetPackageDetailDto = new SalGoodsDto();

                    // One query per input id. ParentGoods is loaded because the mapping below
                    // reads its key and name.
                    var salGoodsPackageDetails = await _unitOfWork.SalGoodsPackageDetails
                                                               .GetAll
                                                               .Include(sd => sd.ParentGoods)
                                                               .FirstOrDefaultAsync(f => f.PkfGoodsPackageDetail == parentGoods);

                    if (salGoodsPackageDetails == null) continue;

                    salGoodsGetPackageDetailDto = new SalGoodsDto { PkfSalGoods = salGoodsPackageDetails.ParentGoods.PkfGood, GoodsName = salGoodsPackageDetails.ParentGoods.GoodName };

                    salGoodsGetPackageDetailDtos.Add(salGoodsGetPackageDetailDto);
                }

                result.Data = salGoodsGetPackageDetailDtos;
                result.Succeeded = true;
                // The message list is filled on success too, not only on failure.
                result.ErrorList = new List<string>()
                {
                    "با موفقیت انجام شد"
                };
            }
            catch (Exception)
            {
                // Any exception becomes a failed response with null Data, so callers never see the
                // exception.
                result.Data = null;
                result.Succeeded = false;
                result.ErrorList = new List<string>() { "با خطا مواجه گردید" };
            }
            return result;
        }
    }
}
