/*
 * Flat row naming a good, a store and a project, each by name and by code, with two unit names and
 * two int amounts.
 */
namespace CrmWebApi.Application.Common.Dtos.Reports
{
    /// <summary>
    /// Amounts are ints, so fractional quantities cannot be carried.
    /// </summary>
    public class ReportGoodsFlowDto
    {
        public int amount1 { get; set; }
        public int amountMandehProject { get; set; }
        public string unitName1 { get; set; }
        public string unitName2 { get; set; }
        public string goodName { get; set; }
        public string storeName { get; set; }
        public string project { get; set; }
        public string goodCode { get; set; }
        public string storeCode { get; set; }
        public string projectCode { get; set; }
    }
}
