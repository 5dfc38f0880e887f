/*
 * Immutable positional record; instances with equal values compare as equal.
 */
namespace CrmWebApi.Application.Common.Dtos.Menus;

public record GenviwUserAccessDto(int pkfUserAccess, int FkfForm, string formName, int FkfFormAccess, string accessName, bool access, int FkfUser, int FkfSystem);
