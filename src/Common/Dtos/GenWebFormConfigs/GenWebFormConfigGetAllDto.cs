/*
 * Returns one web form config with its field configs nested as a list of
 * GenWebFormFieldConfigGetAllDto items.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Dtos.GenWebFormFieldConfigs;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenWebFormConfigs;

public class GenWebFormConfigGetAllDto : IMapFrom<GenWebFormConfig>
{
    public int PkfWebFormConfig { get; set; }
    public string FormName { get; set; }
    public int FkfSystem { get; set; }
    public List<GenWebFormFieldConfigGetAllDto> GenWebFormFieldConfig { get; set; }

    /// <summary>
    /// The source collection GenWebFormFieldConfigs is plural and this member is singular, so
    /// AutoMapper cannot match them by name and ForMember links them. Each item is converted
    /// through the element map.
    /// </summary>
    public void Mapping(Profile profile)
        => profile.CreateMap<GenWebFormConfig, GenWebFormConfigGetAllDto>()
            .ForMember(d => d.GenWebFormFieldConfig, o => o.MapFrom(s => s.GenWebFormFieldConfigs));
}
