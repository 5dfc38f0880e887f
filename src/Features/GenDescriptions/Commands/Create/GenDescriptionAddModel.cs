/*
 * Create input for a description; it carries only the title.
 */
namespace CrmWebApi.Application.Features.GenDescriptions.Commands.Create;

public class GenDescriptionAddModel
{
    public string? Title { get; set; }
}
