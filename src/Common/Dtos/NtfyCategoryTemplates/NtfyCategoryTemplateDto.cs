/*
 * Notification template data: body, title, category, group, property value, header and footer.
 * Mapping registers maps in both directions through ReverseMap.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System.Diagnostics.CodeAnalysis;

namespace CrmWebApi.Application.Common.Dtos.NtfyCategoryTemplates
{
    public class NtfyCategoryTemplateDto : IMapFrom<NtfyCategoryTemplate>
    {
        public int? Id { get; set; }
        public string? Body { get; set; }
        public string? Title { get; set; }
        public int? CategoryId { get; set; }
        /// <summary>
        /// GroupId is a non-nullable int, so JSON without it binds as 0 rather than null, unlike
        /// CategoryId.
        /// </summary>
        public int GroupId { get; set; }
        public string? PropertyValue { get; set; }
        public bool? IsActive { get; set; }
        public string HeaderData { get; set; }
        public string FooterData { get; set; }

        public void Mapping(Profile profile)
        {
            profile.CreateMap<NtfyCategoryTemplate, NtfyCategoryTemplateDto>().ReverseMap();
        }
    }
}
