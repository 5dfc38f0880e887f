/*
 * Positional record with PkfSystem plus editable System, IsActive and FkfParent.
 */
namespace CrmWebApi.Application.Common.Dtos.GenSystems;

public record GenSystemUpdateDto(int PkfSystem, string? System, bool IsActive, int? FkfParent);
