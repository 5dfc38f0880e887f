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
    /// For each parent goods id, returns the child goods of its package lines as id and name. Ids
    /// with no package line are skipped. Order follows the input, and a repeated id gives repeated
    /// entries.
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
                List<SalGoodsDto> childGoods = new List<SalGoodsDto>();
                foreach (var parentGoods in input.pkfParentGoods)
                {
                    SalGoodsDto childGood = new SalGoodsDto();

                    // One query per input id. Goods, the child, is loaded because the mapping below
                    // reads its key and name.
                    var salGoodsPackageDetails = await _unitOfWork.SalGoodsPackageDetails
                                                               .GetAll
                                                               .Include(sd => sd.Goods)
                                                               .Where(f => f.FkfParentGoods == parentGoods).ToListAsync();

                    foreach (var salGoodsPackageDetail in salGoodsPackageDetails)
                    {
                        childGood = new SalGoodsDto { PkfSalGoods = salGoodsPackageDetail.Goods.PkfGood, GoodsName = salGoodsPackageDetail.Goods.GoodName };

                        childGoods.Add(childGood);
                    }
                }

                result.Data = childGoods;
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
