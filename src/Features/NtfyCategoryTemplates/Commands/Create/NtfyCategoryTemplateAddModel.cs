/*
 * Create input for an NtfyCategoryTemplate: its category key and its body.
 */
namespace CrmWebApi.Application.Features.NtfyCategoryTemplates.Commands.Create;

public class NtfyCategoryTemplateAddModel
{
    public int? CategoryId { get; set; }
    public string? Body { get; set; }
}
