/*
 * Create input for an NtfyProvider; it carries only the title.
 */
namespace CrmWebApi.Application.Features.NtfyProviders.Commands.Create;

public class NtfyProviderAddModel
{
    public string? Title { get; set; }
}
