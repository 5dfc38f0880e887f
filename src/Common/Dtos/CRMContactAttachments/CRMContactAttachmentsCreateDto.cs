/*
 * Adds an optional FileBody to the base fields. The domain entity is written with its full
 * namespace because this namespace and base class reuse its name.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactAttachments
{
    public class CRMContactAttachmentsCreateDto : CRMContactAttachments,IMapFrom<CrmWebApi.Domain.Entities.CRMContactAttachments>
    {
        public byte[]? FileBody { get; set; } =null;
    }
}
