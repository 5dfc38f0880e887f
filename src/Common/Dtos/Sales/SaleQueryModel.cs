/*
 * Flat row of sale-related values for one goods item in a project and store: integer amounts and
 * discounts, codes and names, usance values and validity values held as strings.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class SaleQueryModel
    {
        public int amount1Dar { get; set; }
        public int discountDay { get; set; }
        public int feeFroosh { get; set; }
        public int discount { get; set; }
        public int FkfGoods { get; set; }

        /// <summary>
        /// validityDateTime is one string, while validityDate and validitTime are held separately
        /// below; nothing here keeps them consistent.
        /// </summary>
        public string validityDateTime { get; set; }
        /// <summary>
        /// amountforSale1 is a decimal, while the other numeric fields are ints.
        /// </summary>
        public decimal amountforSale1 { get; set; }

        public string unitName1 { get; set; }
        public string memo { get; set; }
        public int FkfProject { get; set; }
        public int FkfStore { get; set; }
        public string goodCode { get; set; }
        public string goodName { get; set; }
        public string projectCode { get; set; }
        public string project { get; set; }

        public string storeCode { get; set; }
        public string storeName { get; set; }
        public string validityDate { get; set; }
        public string validitTime { get; set; }
        public int usance { get; set; }
        public int usanceW { get; set; }

 
    }
}
