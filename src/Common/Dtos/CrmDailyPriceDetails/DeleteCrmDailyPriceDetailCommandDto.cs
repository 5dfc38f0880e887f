/*
 * Holds only the detail key for a delete.
 */
namespace CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails
{
    public class DeleteCrmDailyPriceDetailCommandDto
    {
        public int PkfCRMDailyPriceDetail { get; set; }
    }
}
