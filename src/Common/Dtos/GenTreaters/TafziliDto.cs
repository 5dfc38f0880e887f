/*
 * A record with settable properties that holds a treater's key, code, name and famile. Instances
 * with equal property values compare equal.
 */
using CleanArchitecture.Application.Common.Mappings;

namespace CrmWebApi.Application.Common.Dtos.GenTreaters;

public record TafziliDto
{
    public int pkfTreater { get; set; }
    public string treaterCode { get; set; }
    public string name { get; set; }
    public string famile { get; set; }
}
