/*
 * Carries a title record with its key, code and two title strings, and is marked as mappable from
 * the GenTitle entity through IMapFrom.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenTitles;

public class GenTitleGetDto : IMapFrom<GenTitle>
{
    public int  PkfTitle { get; set; }
    public string TitleCode { get; set; }
    /// <summary>
    /// Title and TitleEn start out null until a value is assigned.
    /// </summary>
    public string Title { get; set; } = null;
    public string TitleEn { get; set; } = null;
}
