/*
 * Result of a proforma line calculation. Quantities, fee and total discount are decimal, while
 * VAT, discount and price totals are long values.
 */
namespace CrmWebApi.Infrastructure.Helpers
{
    public class ProformaCalcDto
    {
        public decimal amount1 { get; set; }
        public decimal amount2 { get; set; }
        public decimal fee { get; set; }
        public long vat { get; set; }
        public long discountP { get; set; }
        public decimal totalDiscount { get; set; }
        public long totalPriceAfterDiscount { get; set; }
        public long totalPrice { get; set; }
    }
}
