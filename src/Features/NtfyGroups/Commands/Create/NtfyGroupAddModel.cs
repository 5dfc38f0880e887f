/*
 * Create input for an NtfyGroup; it carries only the title.
 */
namespace CrmWebApi.Application.Features.NtfyGroups.Commands.Create;

public class NtfyGroupAddModel
{
    public string? Title { get; set; }
}
