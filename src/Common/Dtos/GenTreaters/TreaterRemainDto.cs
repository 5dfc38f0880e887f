/*
 * Positional record that pairs two text values, tashkis and mandeh.
 */
namespace CrmWebApi.Application.Common.Dtos.GenTreaters;

public record TreaterRemainDto(string tashkis, string mandeh);
