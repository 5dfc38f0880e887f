/*
 * Read shape of a state, mappable from GenState; each null! initializer still leaves its string
 * null until set.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenStates;

public class GenStateGetDto : IMapFrom<GenState>
{
    public int PkfState { get; set; }
    public int FkfCountry { get; set; }
    public string? StateCode { get; set; } = null!;
    public string? StateTitle { get; set; } = null!;
    public string? StateTitleEn { get; set; } = null!;

}
