/*
 * Contact property with its key and title. It maps from CRMContactProperty by member name.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactProperties
{
    public class CRMContactPropertyGetDto : IMapFrom<CRMContactProperty>
    {
        public int PKFProperty { get; set; }
        public string Title { get; set; }
    }
}
