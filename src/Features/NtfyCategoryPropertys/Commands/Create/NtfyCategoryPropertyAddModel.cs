/*
 * Create input for an NtfyCategoryProperty; it carries only the title.
 */
namespace CrmWebApi.Application.Features.NtfyCategoryPropertys.Commands.Create;

public class NtfyCategoryPropertyAddModel
{
    public string? Title { get; set; }
}
