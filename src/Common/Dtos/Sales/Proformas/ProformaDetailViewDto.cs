/*
 * Abstract base for view detail rows. It repeats the ProformaDetailDto fields instead of
 * inheriting them, has no package list, and holds calcBase as a string.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public abstract class ProformaDetailViewDto
    {
        public int? pkfProformaDetail { get; set; }
        public int? FkfProforma { get; set; }
        public int FkfStore { get; set; }
        public int fkfGood { get; set; }
        public string storeName { get; set; }
        public string goodCode { get; set; }
        public string goodName { get; set; }
        public string project { get; set; }
        public int FkfGoods { get; set; }
        public double amount1 { get; set; }
        public double amount2 { get; set; }
        public double fee { get; set; }
        public long discountP { get; set; }
        public string memo { get; set; } = "";
        public double discountPercent { get; set; }
        public double feeAgreement { get; set; }
        /// <summary>
        /// calcBase is text here, while FkfCalcBase holds an int beside it.
        /// </summary>
        public string calcBase { get; set; }
        public int FkfCalcBase { get; set; }

    }
}
