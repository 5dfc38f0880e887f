/*
 * Update input: the base fields, the key of the attachment to change, and optional new file
 * content.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactAttachments
{
    public class CRMContactAttachmentsUpdateDto : CRMContactAttachments,IMapFrom<CrmWebApi.Domain.Entities.CRMContactAttachments>
    {
        public int PkfAttachment { get; set; }
        public byte[]? FileBody { get; set; } = null;
    }
}
