/*
 * Update input for an NtfyCategory; it carries only the Id.
 */
namespace CrmWebApi.Application.Features.NtfyCategorys.Commands.Update;

public class NtfyCategoryUpdateCommand
{
    public int Id { get; set; }
}
