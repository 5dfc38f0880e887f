/*
 * Update input for an NtfyCategoryTemplate; it carries only the Id.
 */
namespace CrmWebApi.Application.Features.NtfyCategoryTemplates.Commands.Update;

public class NtfyCategoryTemplateUpdateCommand
{
    public int Id { get; set; }
}
