/*
 * Abstract base for property value DTOs: customer key, property key, and optional Memo and
 * UserValue, both starting null. Only the subclasses declare IMapFrom.
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactPropertyValues
{
    public abstract class CRMContactPropertyValueDto
    {
        public int FkfCustomer { get; set; }
        public int FkfProperty { get; set; }
        public string? Memo { get; set; }  = null;
        public string? UserValue { get; set; } = null;

    }
}
