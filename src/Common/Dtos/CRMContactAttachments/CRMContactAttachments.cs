/*
 * Shared attachment fields: contact, attachment group, optional security key, file name and memo.
 * The create, get, list and update DTOs inherit them.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactAttachments
{
    public class CRMContactAttachments
    {
        public int FkfContact { get; set; }
        public int FkfAttachGroup { get; set; }
        public int? FkfSecurity { get; set; }
        public string FileName { get; set; }
        public string? Memo { get; set; }
    }
}
