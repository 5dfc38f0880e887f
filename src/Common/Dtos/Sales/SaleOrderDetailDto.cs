/*
 * One line of a sale order: store, goods with a nested goodsDto, two amounts, fee and commisinFee,
 * status and porterage ids, and an ErrorTypeDto slot for a per-row error.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class SaleOrderDetailDto
    {
        /// <summary>
        /// Nullable, so a row may carry no pkfSaleOrderDetail.
        /// </summary>
        public int? pkfSaleOrderDetail { get; set; }
        public int FkfStore { get; set; }

        public double amount1 { get; set; }
        public double amount2 { get; set; }

        public double fee { get; set; }
        public double commisinFee { get; set; }
        public int calcBase { get; set; }
        public string memo { get; set; }
        public int fkfGood { get; set; }
        public int rowId { get; set; }
        public goodsDto goods { get; set; }
        public ErrorTypeDto ErrorType { get; set; }
        /// <summary>
        /// isDeleted is a nullable bool with three states: null, false and true.
        /// </summary>
        public bool? isDeleted { get; set; }
        public int FkfOrderStatus { get; set; }
        public int FkfPorterage { get; set; }
        public double amount1Re { get; set; }
        public double amount1Export { get; set; }
    }
}
