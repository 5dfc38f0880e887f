/*
 * Holds the same scalar fields as GenWebFormConfigGetAllDto but has no nested field list.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenWebFormConfigs
{
    public class GenWebFormConfigGetDto : IMapFrom<GenWebFormConfig>
    {
        public int PkfWebFormConfig { get; set; }
        public string FormName { get; set; }
        public int FkfSystem { get; set; }
    }
}
