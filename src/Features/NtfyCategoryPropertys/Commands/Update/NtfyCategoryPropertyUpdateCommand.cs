/*
 * Update input for an NtfyCategoryProperty; it carries only the Id.
 */
namespace CrmWebApi.Application.Features.NtfyCategoryPropertys.Commands.Update;

public class NtfyCategoryPropertyUpdateCommand
{
    public int Id { get; set; }
}
