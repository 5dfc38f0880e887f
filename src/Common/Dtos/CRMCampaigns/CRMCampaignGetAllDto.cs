/*
 * Campaign list row that carries each date both as a DateTime and as an optional Fa string. The
 * session count is nullable. No mapping is declared here.
 */
namespace CrmWebApi.Application.Common.Dtos.CRMCampaigns
{
    public class CRMCampaignGetAllDto
    {
        public int PkfCampaign { get; set; }
        public string Title { get; set; }
        public DateTime StartDate { get; set; }
        public string? StartDateFa { get; set; }
        public DateTime EndDate { get; set; }
        public string? EndDateFa { get; set; }
        public string CampaignPurpose { get; set; }
        public string Description { get; set; }
        public string Infrastructure { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Nullable, so a row can leave the session count unset and it will not read as zero.
        /// </summary>
        public int? CRMCampaignSessionCount { get; set; }
    }
}
