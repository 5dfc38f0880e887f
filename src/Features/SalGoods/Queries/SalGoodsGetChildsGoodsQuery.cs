/*
 * Defines an immutable MediatR request that carries a list of integer keys in pkfParentGoods and
 * expects a Response wrapping a list of SalGoodsDto.
 */
using System.Collections.Generic;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Mappings;
using MediatR;

namespace CrmWebApi.Application.Features.SalGoods.Queries
{
    public record SalGoodsGetChildsGoodsQuery(List<int> pkfParentGoods) : IRequest<Response<List<SalGoodsDto>>>;

}
