namespace CrmWebApi.Application.Common.Dtos.CRMRequestGoods;

/// <summary>
/// One line of a goods request. Both amounts are nullable, so zero and missing differ.
/// </summary>
public class BaseCRMRequestGoodDetailDto
{
    public int? FkfGoods { get; set; }
    public decimal? amountOrder1 { get; set; }
    public decimal? amountOrder2 { get; set; }
    public string? Memo { get; set; }
}
