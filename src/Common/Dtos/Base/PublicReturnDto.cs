/*
 * Gives several lookup entities one shared Id/Title shape through AutoMapper. Mapping registers
 * each entity pairing on the supplied profile. For most of the entities, only the entity-to-DTO
 * direction names its source columns, and the DTO-to-entity direction relies on member names that
 * match.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.Base;

public class PublicReturnDto : IMapFrom<GenBank>, IMapFrom<GenCity>, IMapFrom<GenCategory>, IMapFrom<Part>, IMapFrom<GenTitle>, IMapFrom<GenTreaterLrtype>, IMapFrom<PayTblBaseInfo>
{
    public int Id { get; set; }
    public string Title { get; set; }

    public void Mapping(Profile profile)
    {
        // ReverseMap inverts the Id-to-PkfTitle rule, so entity-to-DTO fills Id from PkfTitle, and
        // Title matches by name in both directions.
        profile.CreateMap<PublicReturnDto, GenTitle>()
            .ForMember(d => d.PkfTitle, opt => opt.MapFrom(s => s.Id))
            .ReverseMap();

        // The reverse Title rule is also stated explicitly, so TreaterLrtype and Title are paired
        // in both directions.
        profile.CreateMap<PublicReturnDto, GenTreaterLrtype>()
            .ForMember(d => d.PkfTreaterLrtype, opt => opt.MapFrom(s => s.Id))
            .ForMember(d => d.TreaterLrtype, opt => opt.MapFrom(s => s.Title))
            .ReverseMap()
            .ForMember(d => d.Title, opt => opt.MapFrom(s => s.TreaterLrtype));

        profile.CreateMap<PublicReturnDto, GenBank>()
            .ReverseMap()
            .ForMember(d => d.Title, opt => opt.MapFrom(s => s.Bank))
            .ForMember(d => d.Id, opt => opt.MapFrom(s => s.PkfBank));

        profile.CreateMap<PublicReturnDto, GenCity>()
            .ReverseMap()
            .ForMember(d => d.Title, opt => opt.MapFrom(s => s.TitleCity))
            .ForMember(d => d.Id, opt => opt.MapFrom(s => s.PkfCity));

        profile.CreateMap<PublicReturnDto, GenCategory>()
            .ReverseMap()
            .ForMember(d => d.Title, opt => opt.MapFrom(s => s.Category))
            .ForMember(d => d.Id, opt => opt.MapFrom(s => s.PkfCategory));

        profile.CreateMap<PublicReturnDto, PayTblBaseInfo>()
            .ReverseMap()
            .ForMember(d => d.Title, opt => opt.MapFrom(s => s.FldTitle))
            .ForMember(d => d.Id, opt => opt.MapFrom(s => s.Pkid));

        profile.CreateMap<PublicReturnDto, Part>()
            .ReverseMap()
            .ForMember(d => d.Title, opt => opt.MapFrom(s => s.PartTitle))
            .ForMember(d => d.Id, opt => opt.MapFrom(s => s.PartID));

        // Title joins the code and the name with " - ": porterageCode "12" and porterage "Box"
        // give "12 - Box".
        profile.CreateMap<PublicReturnDto, SalPorterage>()
            .ReverseMap()
            .ForMember(d => d.Title,
                opt => opt.MapFrom(s => s.porterageCode + " - " + s.porterage))
            .ForMember(d => d.Id, opt => opt.MapFrom(s => s.pkfPorterage));
    }
}
