/*
 * Immutable positional record carrying the fields needed to create a form.
 */
namespace CrmWebApi.Application.Common.Dtos.GenForms;

public record GenFormCreateDto(string? FormName, int? FkfSystem, int FkftypeForm, string? SkChar, int? FkfKeyType);
