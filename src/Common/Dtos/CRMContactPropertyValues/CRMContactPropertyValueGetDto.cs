/*
 * Property value result. It adds its own key, a Title, and the nullable add date and adder to the
 * base fields, and maps from CRMContactPropertyValue by name.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactPropertyValues
{
    public class CRMContactPropertyValueGetDto : CRMContactPropertyValueDto,IMapFrom<CRMContactPropertyValue>
    {
        public int PKFPropertyValue { get; set; }
        public string Title { get; set; }
        public DateTime? FldAddDate { get; set; }
        public string? FldAdder { get; set; }
    }
}
