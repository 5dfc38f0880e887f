/*
 * Nullable settings of an NtfyGroup: title, provider id, line number text, order, send-try limit,
 * delay in minutes, description and active flag.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System.Diagnostics.CodeAnalysis;

namespace CrmWebApi.Application.Common.Dtos.NtfyGroups
{
    public class NtfyGroupDto : IMapFrom<NtfyGroup>
    {
        public int? Id { get; set; }
        public string? Title { get; set; }
        public int? ProviderId { get; set; }
        public string? LineNumber { get; set; }
        public int? Ordered { get; set; }
        public int? MaxSendTry { get; set; }
        public int? DelaySendMinute { get; set; }
        public string? Description { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// ReverseMap adds the DTO-to-entity map, so the same class serves both reading and
        /// writing.
        /// </summary>
        public void Mapping(Profile profile)
        {
            profile.CreateMap<NtfyGroup, NtfyGroupDto>().ReverseMap();
        }
    }
}
