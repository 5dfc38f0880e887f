/*
 * Carries the fields for creating a campaign. Its dates arrive as the StartDateFa and EndDateFa
 * strings, because System.Text.Json skips the StartDate and EndDate DateTime pair.
 */
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMCampaigns
{
    public class CRMCampaignCreateDto
    {
        public string Title { get; set; }
        /// <summary>
        /// Because of JsonIgnore this stays at default(DateTime) after deserialization, unless code
        /// sets it from StartDateFa; the same holds for EndDate.
        /// </summary>
        [JsonIgnore]
        public DateTime StartDate { get; set; }
        public string StartDateFa { get; set; }
        [JsonIgnore]
        public DateTime EndDate { get; set; }
        public string EndDateFa { get; set; }
        public string CampaignPurpose { get; set; }
        public string Description { get; set; }
        public string Infrastructure { get; set; }
        public bool IsActive { get; set; }
    }
}
