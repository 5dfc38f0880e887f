/*
 * Notification provider settings: names, template name and text, server address, user name,
 * password, API key and a DllName string. Every member is nullable, and Mapping maps both ways via
 * ReverseMap.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System.Diagnostics.CodeAnalysis;

namespace CrmWebApi.Application.Common.Dtos.NtfyProviders
{
    public class NtfyProviderDto : IMapFrom<NtfyProvider>
    {
        public int? Id { get; set; }
        public string? EnName { get; set; }
        public string? Title { get; set; }
        public string? TemplateName { get; set; }
        public string? Template { get; set; }
        public string? Description { get; set; }
        public string? ServerAddress { get; set; }
        public string? UserName { get; set; }
        /// <summary>
        /// Password and ApiKey carry no JsonIgnore, so default serialization includes them like any
        /// other property.
        /// </summary>
        public string? Password { get; set; }
        public string? ApiKey { get; set; }
        public string? DllName { get; set; }
        public bool? IsActive { get; set; }

        public void Mapping(Profile profile)
        {
            profile.CreateMap<NtfyProvider, NtfyProviderDto>().ReverseMap();
        }
    }
}
