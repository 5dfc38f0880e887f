/*
 * Carries a minimal treater reference made of its key, its code and its full name.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Dtos.GenStates;
using CrmWebApi.Application.Common.Dtos.GenCities;
namespace CrmWebApi.Application.Common.Dtos.GenTreaters;

public class ProjectDto
{
    public int pkfTreater { get; set; }
    public string treaterCode { get; set; }
    public string fullName { get; set; }
}
