/*
 * Holds a read model of a CRM request inquiry and its detail rows, with AutoMapper maps from the
 * domain entities. AutoMapper copies members by matching names, so each property here is filled
 * from the entity member with the same name. The one custom rule takes each detail's goods name
 * from its related Goods entity.
 */
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Queries;

public record CrmRequestInquiryDto : IMapFrom<CrmRequestInquiry>
{
    public int PkfCrmRequestInquiry { get; set; }
    public int AccYear { get; set; }
    public int Serial { get; set; }
    public string CreateDate { get; set; } = string.Empty;
    public int? FkfProject { get; set; }
    public string Address { get; set; } = string.Empty;
    public int? DeliveryMethodBaseInfo { get; set; }
    public int? FkfContact { get; set; }
    public string ContactName { get; set; } = string.Empty;
    public int? FkfWorkflowInstance { get; set; }
    public int FkfStore { get; set; }
    public string CrmRequestInquiryDate { get; set; } = string.Empty;
    public bool IsLegal { get; set; }
    public bool IsLegalSupplier { get; set; }
    public int Usance { get; set; }
    public int UsanceSupplier { get; set; }
    public int FkfTreaterSupplier { get; set; }
    public string SupplierName { get; set; } = string.Empty;
    public int FkfStatus { get; set; }
    public bool Weight { get; set; }
    public bool WeightSupplier { get; set; }
    public int workflowDefinitionId { get; set; }
    public string PayoffDate { get; set; } = string.Empty;
    public string PayoffDateSupplier { get; set; } = string.Empty;
    public string Memo { get; set; } = string.Empty;
    public string MemoSupplier { get; set; } = string.Empty;
    /// <summary>
    /// Starts as an empty list, so callers get no rows instead of null when nothing is mapped into
    /// it.
    /// </summary>
    public List<CrmRequestInquiryDetailDto> Details { get; set; } = [];

    /// <summary>
    /// Registers both maps on the same profile. The detail map is what lets AutoMapper convert the
    /// elements of Details.
    /// </summary>
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CrmRequestInquiry, CrmRequestInquiryDto>();
        // The `!` only silences the compiler's nullable warning and adds no runtime check.
        // GoodsName comes from the detail's Goods navigation, not from a same-named member.
        profile.CreateMap<CrmRequestInquiryDetail, CrmRequestInquiryDetailDto>()
            .ForMember(d => d.GoodsName, o => o.MapFrom(s => s.Goods!.GoodName));
    }

    public record CrmRequestInquiryDetailDto
    {
        public int PkfCrmRequestInquiryDetail { get; set; }
        public int FkfGoods { get; set; }
        public string GoodsName { get; set; } = string.Empty;
        public decimal Amount1 { get; set; }
        public decimal Amount2 { get; set; }
        public int CalcBase { get; set; }
        public int CalcBaseSupplier { get; set; }
        public double RequestedFee { get; set; }
        public double FinalFee { get; set; }
        public double BuyFee { get; set; }
        /// <summary>
        /// Declared nullable but starts as an empty string, so it is null only if a null is
        /// assigned or mapped in.
        /// </summary>
        public string? Memo { get; set; } = string.Empty;
        public string? unitName1 { get; set; }
        public string? unitName2 { get; set; }
        public decimal AmountBuyPrint { get; set; }
        public decimal AmountFinalPrint { get; set; }
        public string? unitNameBuyPrint { get; set; } 
        public string? unitNameFinalPrint { get; set; } 
    }
}
