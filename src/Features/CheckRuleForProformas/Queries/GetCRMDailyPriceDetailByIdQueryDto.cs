/*
 * Holds one daily price-list line for editing, mapped from CRMDailyPriceDetail through IMapFrom.
 * The first group of properties is filled by that mapping. The edit query then fills the display
 * names, codes, VAT rate and the line's key from the price-list read, and the two stock amounts
 * from the store-house report.
 */
namespace CrmWebApi.Application.Features.CheckRuleForProformas.Queries
{
    public class GetCRMDailyPriceDetailByIdQueryDto : IMapFrom<CrmWebApi.Domain.Entities.CRMDailyPriceDetail>
    {
        /// <summary>
        /// Nullable, so a line can map without a parent price-list key.
        /// </summary>
        public int? FkfCRMDailyPrice { get; set; }
        public int FkfGood { get; set; }
        public int FkfStore { get; set; }
        public int FkfProject { get; set; }
        public int? Usance { get; set; }
        public int? UsanceWeight { get; set; }
        public string? validityDateInventoryStart { get; set; }
        public string? validityDateInventoryEnd { get; set; }
        public int SalableInventory { get; set; }
        public int Fee1 { get; set; }
        public int Fee2 { get; set; }
        public int? Discount1 { get; set; }
        public int? Discount2 { get; set; }
        public string? Description { get; set; }
        public int amount1 { get; set; }
        public int amountMandehProject { get; set; }

        public string? unitName1 { get; set; }
        public string? unitName2 { get; set; }
        public string? goodName { get; set; }
        public string? storeName { get; set; }
        public string? project { get; set; }
        public string? goodCode { get; set; }
        public string? storeCode { get; set; }
        public string? projectCode { get; set; }
        public double vatTax { get; set; }
        /// <summary>
        /// The internal setter lets only code in this assembly assign it; the edit handler copies
        /// it from the matched price-list line.
        /// </summary>
        public int pkfCrmDailyPriceDetail { get; internal set; }
    }
}
