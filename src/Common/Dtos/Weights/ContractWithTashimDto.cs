/*
 * Flat row with a contract key and serial, a FkfTreater id and TreaterName, mandehTashim and
 * totalPriceTashim, two dates as strings, FkfType, pkf and totalprice. It holds no logic.
 */
namespace CrmWebApi.Application.Common.Dtos.Weights
{

    public class ContractWithTashimDto
    {
        public int pkfContract { get; set; }
        public int FkfTreater { get; set; }
        public int serial { get; set; }
        public string TreaterName { get; set; }
        public double mandehTashim { get; set; }
        public double totalPriceTashim { get; set; }
        public string actionDate { get; set; }
        public string payoffDate { get; set; }
        public int FkfType { get; set; }
        public int pkf { get; set; }
        public double totalprice { get; set; }
    }
}
