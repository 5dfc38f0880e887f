/*
 * Daily price list result. It inherits the create user, date and time (held in private fields
 * behind methods) and holds a list of detail DTOs. No mapping is declared here.
 */
using CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails;
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.CRMDailyPrices
{
    public class CRMDailyPriceQueryDto : CreateAuditableDto
    {
        public int PkfCRMDailyPrice { get; set; }
        public int Serial { get; set; }
        public string Version { get; set; } = string.Empty;
        public string ValidityFromDate { get; set; } = string.Empty;
        public string ValidityFromTime { get; set; } = string.Empty;
        /// <summary>
        /// Starts as an empty list, so a new instance never has null Details.
        /// </summary>
        public List<CrmDailyPriceDetailQueryDto> Details { get; set; } = new List<CrmDailyPriceDetailQueryDto>();

        /// <summary>
        /// Null by default, while the From date and time start empty.
        /// </summary>
        public string ValidityToDate { get; set; }

        public string ValidityToTime { get; set; }
        public int AccYear { get; set; }
    }
}
