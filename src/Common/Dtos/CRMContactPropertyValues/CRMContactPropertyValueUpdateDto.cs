/*
 * Update input for a property value. It adds the key of the record to change to the base fields.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactPropertyValues
{
    public class CRMContactPropertyValueUpdateDto : CRMContactPropertyValueDto,IMapFrom<CRMContactPropertyValue>
    {
        public int PKFPropertyValue { get; set; }
    }
}
