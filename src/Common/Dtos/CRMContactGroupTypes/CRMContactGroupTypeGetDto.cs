/*
 * Contact group type with its key and title. It maps from CRMContactGroupType by name, since no
 * custom mapping is declared.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.CRMContactGroupTypes
{
    public class CRMContactGroupTypeGetDto : IMapFrom<CRMContactGroupType>
    {
        public int PKFContactGroupType { get; set; }
        public string GroupTitle { get; set; }
    }
}
