/*
 * Positional record holding the single KeyType value for creation.
 */
namespace CrmWebApi.Application.Common.Dtos.GenKeyTypes;

public record GenKeyTypeCreateDto(string? KeyType);
