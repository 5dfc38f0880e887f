/*
 * Holds only the daily price key for a delete. It is tied to CRMDailyPrice through IMapFrom.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.CRMDailyPrices
{
    public class DeleteCRMDailyPriceCommandDto : IMapFrom<CRMDailyPrice>
    {
        public int PkfCRMDailyPrice { get; set; }
    }
}
