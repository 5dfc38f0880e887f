/*
 * Create input for an NtfyCategory; it carries only the title.
 */
namespace CrmWebApi.Application.Features.NtfyCategorys.Commands.Create;

public class NtfyCategoryAddModel
{
    public string? Title { get; set; }
}
