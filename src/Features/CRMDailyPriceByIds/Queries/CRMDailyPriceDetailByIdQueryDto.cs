using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// One line of CRMDailyPriceByIdQueryDto: the CRMDailyPriceDetail columns plus the goods, unit,
/// store and project names and codes and the goods' VAT rate. Same-named members are copied when it
/// is mapped onto CRMDailyPriceDetail.
/// </summary>
public class CRMDailyPriceDetailByIdQueryDto : IMapFrom<CRMDailyPriceDetail>
{
    public int PkfCrmDailyPriceDetail { get; set; }
    public int FkfGood { get; set; }
    public int FkfStore { get; set; }
    public int FkfProject { get; set; }
    public int? Usance { get; set; }
    public int? UsanceWeight { get; set; }
    public int SalableInventory { get; set; }
    public int Fee1 { get; set; }
    public int? Fee2 { get; set; }
    public int? Discount1 { get; set; }
    public int? Discount2 { get; set; }
    public string? Description { get; set; }
    public string? validityDateInventoryStart { get; set; }
    public string? validityDateInventoryEnd { get; set; }
    public string? goodCode { get; set; }
    public string? goodName { get; set; }
    public string? unitName1 { get; set; }
    public string? unitName2 { get; set; }
    public string? storeCode { get; set; }
    public string? storeName { get; set; }
    public string? projectCode { get; set; }
    public string? project { get; set; }
    public double vatTax { get; set; }
}
