/*
 * Adds nothing to the abstract base. It is the concrete type that carries the base fields and the
 * CRMContactPropertyValue mapping.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactPropertyValues
{
    public class CRMContactPropertyValueCreateDto : CRMContactPropertyValueDto,IMapFrom<CRMContactPropertyValue>
    {
    }
}
