/*
 * List row for attachments. It has the key and audit fields but no FileBody, and it adds the group
 * title and security title for display.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactAttachments
{
    public class CRMContactAttachmentsGetListDto : CRMContactAttachments, IMapFrom<CrmWebApi.Domain.Entities.CRMContactAttachments>
    {
        public int PkfAttachment { get; set; }

        public DateTime? FldAddDate { get; set; }

        public string? FldAdder { get; set; }

        public DateTime? FldEditDate { get; set; }

        public string? FldEditor { get; set; }

        public string AttachGroupTitle { get; set; }

        /// <summary>
        /// Nullable, which matches the optional FkfSecurity in the base.
        /// </summary>
        public string? SecurityTitle { get; set; }
    }
}
