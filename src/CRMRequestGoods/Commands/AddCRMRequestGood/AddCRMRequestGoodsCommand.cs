/*
 * MediatR request answered with an int, pairing a goods-request header with its list of detail
 * lines.
 */
using CrmWebApi.Application.Common.Dtos.CRMRequestGoods;
using MediatR;
using System.Collections.Generic;

namespace CrmWebApi.Application.CRMRequestGoods.Commands.AddCRMRequestGood
{
    public class AddCRMRequestGoodsCommand : BaseCRMRequestGoodDto, IRequest<int>
    {
        public List<BaseCRMRequestGoodDetailDto> CRMRequestGoodDetail { get; set; } = new();
    }
}
