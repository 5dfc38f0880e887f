/*
 * Create input for an NtfyMessage; it carries only the body.
 */
namespace CrmWebApi.Application.Features.NtfyMessages.Commands.Create;

public class NtfyMessageAddModel
{
    public string? Body { get; set; }
}
