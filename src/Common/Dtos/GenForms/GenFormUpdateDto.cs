/*
 * Positional record like the create record, plus PkfForm first.
 */
namespace CrmWebApi.Application.Common.Dtos.GenForms;

public record GenFormUpdateDto(int PkfForm, string? FormName, int? FkfSystem, int FkftypeForm, string? SkChar, int? FkfKeyType);
