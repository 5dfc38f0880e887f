/*
 * One notification message: body, tracking code, group, receive address, create, send and cancel
 * times, try count and provider response text. Mapping sets up maps both ways with ReverseMap.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System.Diagnostics.CodeAnalysis;

namespace CrmWebApi.Application.Common.Dtos.NtfyMessages
{
    public class NtfyMessageDto : IMapFrom<NtfyMessage>
    {
        public int? Id { get; set; }
        /// <summary>
        /// Body is the only member declared without ?; every other member here allows null.
        /// </summary>
        public string Body { get; set; }
        public long? TrackingCode { get; set; }
        public int? GroupId { get; set; }
        public string? ReceiveAddress { get; set; }
        public DateTime? CreateDateTime { get; set; }
        public int? SendTryCount { get; set; }
        public DateTime? SendDateTime { get; set; }
        public DateTime? CancelDateTime { get; set; }
        public string? ProviderResponce { get; set; }

        public void Mapping(Profile profile)
        {
            profile.CreateMap<NtfyMessage, NtfyMessageDto>().ReverseMap();
        }
    }
}
