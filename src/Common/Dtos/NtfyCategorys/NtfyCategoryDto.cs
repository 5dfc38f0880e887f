/*
 * Id, Title, Description and IsActive of an NtfyCategory, all nullable so partial data fits.
 * Mapping registers maps both ways through ReverseMap.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.NtfyCategorys
{
    public class NtfyCategoryDto : IMapFrom<NtfyCategory>
    {
        public int? Id { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public bool? IsActive { get; set; }

        public void Mapping(Profile profile)
        {
            profile.CreateMap<NtfyCategory, NtfyCategoryDto>().ReverseMap();
        }
    }
}
