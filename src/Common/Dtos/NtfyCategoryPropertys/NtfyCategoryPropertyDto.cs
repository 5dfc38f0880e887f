/*
 * DTO for NtfyCategoryProperty whose Mapping uses ReverseMap, so the same class maps from the
 * entity and back onto it.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.NtfyCategoryPropertys
{
    public class NtfyCategoryPropertyDto : IMapFrom<NtfyCategoryProperty>
    {
        public int? Id { get; set; }
        public string? Title { get; set; }
        public string? Name { get; set; }
        public int? CategoryId { get; set; }
        /// <summary>
        /// IsCamma is a plain bool, so a missing value binds as false, unlike the nullable members.
        /// </summary>
        public bool IsCamma { get; set; }
        public int? FloatCount { get; set; }
        public string? Description { get; set; }
        public bool? IsActive { get; set; }

        public void Mapping(Profile profile)
        {
            profile.CreateMap<NtfyCategoryProperty, NtfyCategoryPropertyDto>().ReverseMap();
        }
    }
}
