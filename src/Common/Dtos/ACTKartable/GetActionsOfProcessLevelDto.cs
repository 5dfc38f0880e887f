/*
 * Immutable record for one action at a process level, holding its id, an optional order and a
 * title.
 */
namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

public record GetActionsOfProcessLevelDto(int PkfLevelAction, int? FldOrder, string ActionTitle);
