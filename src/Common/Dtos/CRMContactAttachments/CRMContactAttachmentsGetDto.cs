/*
 * Single-attachment result. It adds the attachment key, nullable add and edit audit fields, and
 * the file content to the base fields.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactAttachments
{
    public class CRMContactAttachmentsGetDto : CRMContactAttachments,IMapFrom<CrmWebApi.Domain.Entities.CRMContactAttachments>
    {
        public int PkfAttachment { get; set; }

        public DateTime? FldAddDate { get; set; }

        public string? FldAdder { get; set; }

        public DateTime? FldEditDate { get; set; }

        public string? FldEditor { get; set; }
        /// <summary>
        /// Starts null, so a result with no file content loaded serializes FileBody as null.
        /// </summary>
        public byte[]? FileBody { get; set; } = null;
    }
}
