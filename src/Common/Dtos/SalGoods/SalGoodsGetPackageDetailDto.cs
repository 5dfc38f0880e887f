/*
 * Holds a decimal amount and fee pair and declares no mapping from any entity.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalGoods;

public class SalGoodsGetPackageDetailDto 
{
    public decimal Amount { get; set; }

    public decimal Fee { get; set; }
    
}
