using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A line of a sale contract (table salcontractdetail): the stored columns of SalContractDetailDto.
/// TotalPrice is the line's price after discount, TotalPriceVatTax its VAT.
/// </summary>
public class SalContractDetail
{
    [Key]
    public int PkfContractDetail { get; set; }
    public int FkfContract { get; set; }
    public int? FkfGoods { get; set; }
    public int? FkfPorterage { get; set; }
    public decimal Amount1 { get; set; }
    public decimal Amount2 { get; set; }
    public double Fee { get; set; }
    public double FeeAgreement { get; set; }
    public int FkfCalcBase { get; set; }
    public long DiscountP { get; set; }
    public long TotalPrice { get; set; }
    public double VatTax { get; set; }
    public double TotalPriceVatTax { get; set; }
    public string? OrderNo { get; set; }
    public int CarCount { get; set; }
    public bool? Estimate { get; set; }
    public string? Memo { get; set; }
}
