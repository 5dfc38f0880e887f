/*
 * Pairs one contract detail row, by pkfContractDetail, with an OrderNo string and an integer
 * Point.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class OrderNoPointInContractDetailsDto
    {
        
        public int pkfContractDetail { get; set; }
        public string OrderNo { get; set; }
        public int Point { get; set; }
    }
}
