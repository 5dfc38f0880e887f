/*
 * Carries the fields for updating a campaign, plus its key. As in the create DTO, the DateTime
 * dates are skipped by System.Text.Json, but here the Fa strings are nullable.
 */
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMCampaigns
{
    public class CRMCampaignUpdateDto
    {
        /// <summary>
        /// Key of the campaign to update; create has no such field.
        /// </summary>
        public int PkfCampaign { get; set; }
        public string Title { get; set; }
        [JsonIgnore]
        public DateTime StartDate { get; set; }
        public string? StartDateFa { get; set; }
        [JsonIgnore]
        public DateTime EndDate { get; set; }
        public string? EndDateFa { get; set; }
        public string CampaignPurpose { get; set; }
        public string Description { get; set; }
        public string Infrastructure { get; set; }
        public bool IsActive { get; set; }
    }
}
