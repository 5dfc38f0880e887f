/*
 * Short projection of the SalGoods entity, declared for mapping through IMapFrom, with key, code
 * and name plus nullable keys for three group levels and a goods matter.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalGoods;

public class SalGoodsGetShortDto : IMapFrom<CrmWebApi.Domain.Entities.SalGoods>
{
    public int PkfGood { get; set; }
    public string GoodCode { get; set; } = string.Empty;
    public string GoodName { get; set; } = string.Empty;
    public int? FKFGroupGood1 { get; set; }
    public int? FKFGroupGood2 { get; set; }
    public int? FKFGroupGood3 { get; set; }
    public int? FkfGoodsMatter { get; set; }
}
