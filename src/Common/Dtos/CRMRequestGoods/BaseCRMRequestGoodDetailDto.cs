using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.CRMRequestGoods;

/// <summary>
/// One line of a goods request. Both amounts are nullable, so zero and missing differ.
/// </summary>
public class BaseCRMRequestGoodDetailDto : IMapFrom<CrmRequestGoodDetail>
{
    public int? FkfGoods { get; set; }
    public decimal? amountOrder1 { get; set; }
    public decimal? amountOrder2 { get; set; }
    public string? Memo { get; set; }

    /// <summary>
    /// Each line DTO (this one and those derived from it) maps to a new line; a line's own key is never copied.
    /// </summary>
    public void Mapping(Profile profile)
        => profile.CreateMap(GetType(), typeof(CrmRequestGoodDetail)).ForMember(nameof(CrmRequestGoodDetail.PkfCrmRequestGoodDetail), o => o.Ignore());
}
