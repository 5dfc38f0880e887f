/*
 * Carries the fields for creating a system entry, including an optional parent id.
 */
namespace CrmWebApi.Application.Common.Dtos.GenSystems;

public record GenSystemCreateDto(string System, bool IsActive, int? FkfParent);
