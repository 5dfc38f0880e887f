/*
 * Row of seller tashim data with identifiers, totals, dates and descriptive text. totalprice,
 * totalPriceTashim and mandehTashim are long integers, while mandeh, estimate, storeNo and the
 * other descriptive fields are strings.
 */
namespace CrmWebApi.Application.Common.Dtos.Tashims
{
    public class TashimSellerDto
    {
        public string? getType { get; set; }
        public string? serial { get; set; }
        public long totalprice { get; set; }
        public string? actionDate { get; set; }
        public long totalPriceTashim { get; set; }
        public long mandehTashim { get; set; }
        public string? memo { get; set; }
        public int FkfType { get; set; }
        /// <summary>
        /// pkf, FkfType and FkfTreater are non-nullable ints, so a value missing from the source
        /// reads as 0.
        /// </summary>
        public int pkf { get; set; }
        public int FkfTreater { get; set; }
        public string? seller { get; set; }
        public string? payoffDate { get; set; }
        public string? estimate { get; set; }
        public string storeNo { get; set; }
        public string treaterOfficial { get; set; }
        public string tashkis { get; set; }
        public string mandeh { get; set; }
    }
}
