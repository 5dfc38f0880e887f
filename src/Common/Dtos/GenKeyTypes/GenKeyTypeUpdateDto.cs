/*
 * Positional record pairing PkfKeys with the new KeyType value.
 */
namespace CrmWebApi.Application.Common.Dtos.GenKeyTypes;

public record GenKeyTypeUpdateDto(int PkfKeys, string? KeyType);
