/*
 * Single-campaign DTO mapped from CRMCampaign. Members are copied by name, except
 * CRMCampaignSessionCount, which the mapping derives from the entity's session collection.
 */
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.CRMCampaigns
{
    public class CRMCampaignGetByIdDto : IMapFrom<CRMCampaign>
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
        public int? CRMCampaignSessionCount { get; set; }

        /// <summary>
        /// The count is the number of items in CRMCampaignSessions; for example, a campaign with 3
        /// session records gives CRMCampaignSessionCount = 3. All other members use AutoMapper's
        /// name matching.
        /// </summary>
        public void Mapping(Profile profile) =>
            profile.CreateMap<CRMCampaign, CRMCampaignGetByIdDto>()
                .ForMember(d => d.CRMCampaignSessionCount, o => o.MapFrom(s => s.CRMCampaignSessions.Count));
    }
}
