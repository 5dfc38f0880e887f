/*
 * Campaign DTO whose AutoMapper map is set up in both directions with CRMTaskForm. It has no
 * ForMember, so members are paired by name.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.CRMCampaigns
{
    public class CRMCampaignDto : IMapFrom<CRMTaskForm>
    {
        public int PkfCampaign { get; set; }
        public string Title { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string CampaignPurpose { get; set; }
        public string Description { get; set; }
        public string Infrastructure { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// ReverseMap adds the CRMCampaignDto to CRMTaskForm direction, so the same pairing also
        /// works when mapping back.
        /// </summary>
        public void Mapping(Profile profile) =>
            profile.CreateMap<CRMTaskForm, CRMCampaignDto>().ReverseMap();
    }
}
